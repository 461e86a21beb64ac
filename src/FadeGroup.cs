/*
 * Fades a CanvasGroup in or out by stepping alpha by speed once per frame; starting either fade
 * stops the running one, so the latest call wins.
 */
using UnityEngine;
using System.Collections;
 
public class FadeGroup : MonoBehaviour {
	public CanvasGroup canvasGroup;
	
	void Awake()
	{
		canvasGroup = GetComponent<CanvasGroup>();
	}
 
	public void UnFade(float speed = 0.02f)
	{
		StopAllCoroutines();
		StartCoroutine(IUnFade(speed));
	}
 
	public void Fade(float speed = 0.02f)
	{
		StopAllCoroutines();
		StartCoroutine(IFade(speed));
	}
 
	IEnumerator IUnFade(float speed)
	{
		// Raycasts are blocked as soon as the fade-in starts, but input is enabled only at full
		// alpha; the default speed 0.02 takes about 50 frames.
		canvasGroup.blocksRaycasts = true;
 
		for(float i = 0; i < 1; i += speed)
		{
			canvasGroup.alpha = i;
			yield return null;
		}
 
		canvasGroup.alpha = 1;
		canvasGroup.interactable = true;
	}
 
	IEnumerator IFade(float speed)
	{
		canvasGroup.interactable = false;
 
		for(float i = 1; i > 0; i -= speed)
		{
			canvasGroup.alpha = i;
			yield return null;
		}
 
		canvasGroup.alpha = 0;
		canvasGroup.blocksRaycasts = false;
	}
}

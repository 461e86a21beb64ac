/*
 * Controls a loading overlay through a static instance; Show and Hide play Animator states one
 * frame later, and flags can trigger either when the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
public class Loading : MonoBehaviour {
	public static Loading instance;
	[SerializeField] bool autoHide; // что бы при запуске сцен гас лоадинг
	[SerializeField] bool autoShow;
	RawImage image;
	[SerializeField] float speed = 0.2f;
	Animator anim;
 
	void Awake()
	{
		anim = GetComponent<Animator>();
		image = GetComponentInChildren<RawImage>();
 
		instance = this;
 
		if(autoShow)
		{
			// Invoke with no delay defers the call until after Awake.
			Invoke("Show", 0);
		}
 
		if(autoHide)
		{
			Invoke("Hide", 0);
		}
	}
 
	public void Show()
	{
		// Stopping running coroutines cancels a pending Show or Hide, so only the latest request
		// plays.
		StopAllCoroutines();
		StartCoroutine(IShow());
	}
 
	public void Hide()
	{
		StopAllCoroutines();
		StartCoroutine(IHide());
	}
 
	IEnumerator IShow()
	{
		yield return null;
		anim.Play("Show");
	}
 
	IEnumerator IHide()
	{
		yield return null;
		anim.Play("Hide");
	}
}

/*
 * Switches a UI Image between a copy of its starting material and a default sprite material,
 * following GameSettings.Instance.blur, whenever the object is enabled or the settings event
 * fires.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class BlurSprite : MonoBehaviour {
	private Image spriteImage;
	private Material blurMat;
	private Material simpleMat;
 
	void UpdateSettings()
	{
		// Runs PreStart on first use, which caches the Image, builds both materials and subscribes
		// to the settings event.
		if(simpleMat == null || blurMat == null)
		{
			PreStart();
		}
 
		if(GameSettings.Instance.blur)
		{
			spriteImage.material = blurMat;
		}
		else
		{
			spriteImage.material = simpleMat;
		}
	}
 
	void OnEnable()
	{
		UpdateSettings();	
	}
 
	void PreStart()
	{
		spriteImage = GetComponent<Image>();
		GameSettings.Instance.updateSettings.AddListener(UpdateSettings);
		blurMat = new Material(spriteImage.material);
		simpleMat = new Material(Shader.Find("Sprites/Default"));
	}
}

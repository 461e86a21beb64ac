/*
 * Cycles a SpriteRenderer's colour, or an Image's if there is no SpriteRenderer, through fully
 * saturated hues.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class HSVColor : MonoBehaviour {
	SpriteRenderer sprite;
	Image image;
	bool usingImage = false;
 
	void Awake()
	{
		sprite = GetComponent<SpriteRenderer>();
 
		if(sprite == null)
		{
			usingImage = true;
			image = GetComponent<Image>();
		}
	}
 
	void Update()
	{
		if(!usingImage)
		{
			// PingPong sweeps the hue from 0 to 1 over one second and back again.
			sprite.color = Color.HSVToRGB(Mathf.PingPong(Time.time, 1), 1f, 1f);
		}
		else
		{
			image.color = Color.HSVToRGB(Mathf.PingPong(Time.time, 1), 1f, 1f);
		}
	}
}

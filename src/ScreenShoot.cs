/*
 * Renders the main camera into a Texture2D, which can also be saved as a PNG file; pressing G
 * saves a full screenshot with a random number in its name.
 */
using UnityEngine;
 
public class ScreenShoot : MonoBehaviour {
	public static Texture2D TakeScreenShot()
	{
		 return Screenshot ();
	}
 
	static Texture2D Screenshot() {
		int width = Camera.main.pixelWidth;
		int height = Camera.main.pixelHeight;
 
		Camera myCamera = Camera.main;
		// The camera draws into a temporary target of its own pixel size; the pixels are read back
		// while that target is active, then both links are cleared and the target is destroyed.
		RenderTexture rt = new RenderTexture(width, height, 32 );
		myCamera.targetTexture = rt;
		Texture2D screenShot = new Texture2D(width, height, TextureFormat.ARGB32, false);
		myCamera.Render();
		RenderTexture.active = rt;
		screenShot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		screenShot.Apply();
		myCamera.targetTexture = null;
		RenderTexture.active = null;
		Destroy(rt);
		return screenShot;
	}
 
	public static Texture2D SaveScreenshotToFile(string fileName)
	{
		Texture2D screenShot = ScreenShoot.Screenshot();
		byte[] bytes = screenShot.EncodeToPNG();
		System.IO.File.WriteAllBytes(fileName, bytes);
	 
		return screenShot;
	}
 
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.G))
        {
            // A scale of 1 captures at the current screen resolution.
            ScreenCapture.CaptureScreenshot("Test"+Random.Range(0, 1000000) +".png", 1);
        }
    }
 
}

using UnityEngine.Events;

/// <summary>
/// The player's settings for the whole game. updateSettings is raised whenever one changes.
/// </summary>
public class GameSettings {
	public static readonly GameSettings Instance = new GameSettings();
	public UnityEvent updateSettings = new UnityEvent();

	// On by default: the images carry the blur material.
	bool blurOn = true;

	public bool blur
	{
		get { return blurOn; }
		set
		{
			blurOn = value;
			updateSettings.Invoke();
		}
	}
}

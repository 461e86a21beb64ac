/*
 * Loads the level whose scene name equals this button object's name when the button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class LevelButton : MonoBehaviour {
	private Button button;
 
	void Awake()
	{
		button = GetComponent<Button>();
 
		button.onClick.AddListener(OnClick);
	}
 
	void OnClick()
	{
		GameController.instance.LoadLevel(name);
	}
}

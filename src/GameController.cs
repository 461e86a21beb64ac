using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// One in every scene: counts the round's time, ends the round when a fighter falls out of the
/// arena, and loads scenes behind the loading screen.
/// </summary>
public class GameController : MonoBehaviour {
	public static GameController instance;

	public float gameTime;
	public string winName;

	[SerializeField] float fallHeight = -10;
	[SerializeField] GameEndUI gameEndUI;

	bool roundOver;

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		if(roundOver)
			return;

		gameTime += Time.deltaTime;

		GameObject[] fighters = GameObject.FindGameObjectsWithTag("Player");
		GameObject fallen = fighters.FirstOrDefault(x => x.transform.position.y < fallHeight);
		if(fallen == null)
			return;

		roundOver = true;
		CharacterController winner = fighters.First(x => x != fallen).GetComponent<CharacterController>();
		winName = winner.isAI ? winner.name : PlayerPrefs.GetString("Nickname");
		if(!winner.isAI)
			OpenNextLevel();

		gameEndUI.ShowPanel();
	}

	/// <summary>
	/// A win in the scene PREFIX + "Level" + N opens level N+1 of that group in the chooser. The
	/// groups have ten levels, so a win in the tenth opens nothing more.
	/// </summary>
	void OpenNextLevel()
	{
		string scene = SceneManager.GetActiveScene().name;
		int at = scene.IndexOf("Level");
		string key = scene.Substring(0, at) + "OpenedLevels";
		int level = int.Parse(scene.Substring(at + "Level".Length));

		if(level < 10 && PlayerPrefs.GetInt(key) < level)
			PlayerPrefs.SetInt(key, level);
	}

	public void LoadLevel(string name)
	{
		StartCoroutine(ILoadLevel(name));
	}

	IEnumerator ILoadLevel(string name)
	{
		Loading.instance.Show();
		// Waits for the loading animation, as the menu does.
		yield return new WaitForSeconds(1.2f);
		SceneManager.LoadScene(name);
	}

	public void RestartLevel()
	{
		LoadLevel(SceneManager.GetActiveScene().name);
	}
}

/*
 * Picks the UI language from the system language (Russian gets ru-RU, anything else en), resets
 * the saved level and ad flags, loads MainMenu, then starts Google Play Games and signs the user
 * in.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using SmartLocalization;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
 
public class Preloader : MonoBehaviour {
	void Start () 
	{	
		LanguageManager.SetDontDestroyOnLoad();
		switch (LanguageManager.Instance.GetSystemLanguageEnglishName())
        {
            case "Russian":
                LanguageManager.Instance.ChangeLanguage("ru-RU");
                break;
            case "English":
                LanguageManager.Instance.ChangeLanguage("en");
                break;
            default:
                LanguageManager.Instance.ChangeLanguage("en");
                break;
        }
 
		// Resetting CurrentLevel on every launch makes each session start from Level1.
		PlayerPrefs.SetInt("CurrentLevel", 1);
		PlayerPrefs.SetInt("AD", 0);
		PlayerPrefs.SetInt("Banner", 0);
 
		// LoadScene finishes after this frame, so the Play Games setup below still runs inside
		// this Start.
		SceneManager.LoadScene("MainMenu");
 
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
	    PlayGamesPlatform.InitializeInstance(config);
	    PlayGamesPlatform.Activate();
		Social.localUser.Authenticate((bool success) => {
            Debug.Log("Auth complete");
        });
    }
}

/*
 * Sets up the main menu and switches its panels. Start resets the time scale, fills the nickname
 * and coin texts from PlayerPrefs and hides the banner ad. ChangePanel plays Hide on the current
 * panel and Show on the target, waits one second, then deactivates the old panel, and a flag
 * blocks new switches until then. The wardrobe cross-fades through FadeGroup instead, and loading
 * a scene first shows the banner and the Loading overlay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
 
public class MainMenu : MonoBehaviour {
	public enum MainMenuPanels
	{
		Main,
		Arena,
		Settings,
		Exit,
		Levels
	}
 
	public MainMenuPanels currentPanel;
 
	GameObject currentActivedPanel;
 
	[SerializeField, Header("Panels:")] GameObject mainPanel;
	[SerializeField] GameObject exitPanel;
	[SerializeField] GameObject levelsPanel;
	[SerializeField] GameObject garderobePanel;
 
	[SerializeField] InputField inputField;
	[SerializeField] Text coins;
	[SerializeField] Text rounds;
 
	FadeGroup mainMenuFade;
	FadeGroup garderobeFade;
 
	void Start()
	{
		currentActivedPanel = mainPanel;
		// WaitForSeconds in the panel and loading coroutines runs on scaled time, so a time scale
		// of zero would stall them.
		Time.timeScale = 1;
 
		inputField.text = PlayerPrefs.GetString("Nickname");
		coins.text = PlayerPrefs.GetInt("Money") + "";
 
		mainMenuFade = mainPanel.GetComponent<FadeGroup>();
		garderobeFade = garderobePanel.GetComponent<FadeGroup>();
		garlavio.ad.AdsMaster.HideBanner();
 
	}

    /// <summary>
    /// Cleared when a switch starts and set again after its one-second wait, so clicks during a
    /// transition are dropped, not queued.
    /// </summary>
    bool allowChangePanel = true;

	public void ChangePanel(MainMenuPanels panel)
	{
        if (allowChangePanel)
        {
            StartCoroutine(IChangePanel(panel));
        }
	}
 
	IEnumerator IChangePanel(MainMenuPanels panel)
    {
        allowChangePanel = false;
 
        // Hide and Show start in the same frame, so the two animations overlap.
        currentActivedPanel.GetComponent<Animator>().Play("Hide");
 
        GameObject nextPanel = GetPanel(panel);
 
        nextPanel.SetActive(true);
        nextPanel.GetComponent<Animator>().Play("Show");
 
        yield return new WaitForSeconds(1);
 
        // A target that is the current panel itself (Settings has none of its own) stays shown.
        if (nextPanel != currentActivedPanel)
            currentActivedPanel.SetActive(false);
        currentActivedPanel = nextPanel;
 
        allowChangePanel = true;
    }
 
	GameObject GetPanel(MainMenuPanels panel)
	{
        switch (panel)
        {
            case MainMenuPanels.Main: return mainPanel;
            case MainMenuPanels.Arena: return exitPanel;
            case MainMenuPanels.Levels: return levelsPanel;
            case MainMenuPanels.Exit: return exitPanel;

            default: return mainPanel;
        }
	}
 
	public void OpenSettings()
	{
		ChangePanel(MainMenuPanels.Settings);
	}
	public void OpenGarderobe()
	{
		// The panel is activated first because a coroutine cannot start on an inactive object;
		// closing leaves it active and relies on the fade-out to stop its raycasts.
		garderobePanel.SetActive(true);
		mainMenuFade.Fade();
		garderobeFade.UnFade();
	}
	public void CloseGarderobe()
	{
		mainMenuFade.UnFade();
		garderobeFade.Fade();
	}
 
 
 
	public void OpenMainMenu()
	{
		ChangePanel(MainMenuPanels.Main);
	}
	public void OpenExit()
	{
		ChangePanel(MainMenuPanels.Exit);
	}
	public void OpenLevels()
	{
		ChangePanel(MainMenuPanels.Levels);
	}
	public void ConfirmExit()
	{
		Application.Quit();
	}
 
	public void LoadArena()
	{
		StartCoroutine(ILoadArena());
	}

    IEnumerator IStartMultiplayer()
    {
        garlavio.ad.AdsMaster.ShowBanner(null);
        Loading.instance.Show();
        // The 1.2-second wait lets the Loading Show animation play before the scene changes.
        yield return new WaitForSeconds(1.2f);
        SceneManager.LoadScene("MPMenu");
    }

    public IEnumerator ILoadArena()
    {
		garlavio.ad.AdsMaster.ShowBanner(null);
        Loading.instance.Show();
        yield return new WaitForSeconds(1.2f);
		// The scene name is "Level" plus the stored number, so 4 loads "Level4"; Preloader resets
		// it to 1 at launch.
		SceneManager.LoadScene("Level" + PlayerPrefs.GetInt("CurrentLevel"));
    }
 
	public void SaveNickName(string nick)
	{
		// Stores the input field's current text, not the nick argument.
		PlayerPrefs.SetString("Nickname", inputField.text);
	}
 
	public void OpenLeaderboard()
	{
		Social.ShowLeaderboardUI();
 
	}
	public void OpenAchivements()
	{
		Social.ShowAchievementsUI();
 
	}
 
}

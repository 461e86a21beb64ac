/*
 * Fills the end-of-game panel: it fades the panel in, shows the game time and winner from
 * GameController, adds a random coin award to PlayerPrefs "Money", and offers next level, restart,
 * menu and a rewarded ad that triples the award.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class GameEndUI : MonoBehaviour {
	FadeGroup fadeGroup;
 
	[SerializeField, Header("UI")] Text gameTime;
	[SerializeField] Text score;
	[SerializeField] Text whoWin;
 
	int money;
 
	void Awake()
	{
		fadeGroup = GetComponent<FadeGroup>();
	}
 
	public void ShowPanel()
	{
		fadeGroup.UnFade();
 
		float gameTimeFloat = GameController.instance.gameTime;
 
		// Whole seconds split into minutes and zero-padded seconds, so 125.7 shows as "2:05".
		gameTime.text = string.Format("{0}:{1:00}", (int)gameTimeFloat / 60, (int)gameTimeFloat % 60);
		whoWin.text = GameController.instance.winName;
 
        // Integer Random.Range excludes its upper bound, so the award is 4 to 19.
        money = Random.Range(4, 20);
        score.text = money + "";
 
		PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + money);
 
	}
 
    public void LoadNextLevel()
    {
        int l = PlayerPrefs.GetInt("CurrentLevel");

        // Levels cycle from 1 to 10: after 10 comes Level1, otherwise 3 becomes Level4.
        if (l >= 10)
        {
            l = 1;
        }
        else
        {
            l += 1;
        }

        PlayerPrefs.SetInt("CurrentLevel", l);
        GameController.instance.LoadLevel("Level" + l);
    }
 
	public void RestartLevel()
	{
		GameController.instance.RestartLevel();
	}
 
	public void MainMenu()
	{
		GameController.instance.LoadLevel("MainMenu");
	}
 
	public void MultMoney()
	{
		Debug.Log("Mult money");
		garlavio.ad.AdsMaster.ShowReward((success) =>
        {
            if (success)
            {
                // The first award is taken back before the tripled one is added, so 10 coins
                // become 30 in total, not 40.
                PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - money);
 
                money *= 3;
 
                score.text = money + "";
 
                PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + money);
            }
        });
	}
}

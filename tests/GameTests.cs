/*
 * xUnit tests that drive the whole game through Host, much as a player would. Start wipes
 * PlayerPrefs, saves the given keys and boots the game. Play sends text commands to Host: wait,
 * click, type, press, move and key. The tests then check the active scene, PlayerPrefs, UI
 * components found by object name, and the captured console log. Because the engine, PlayerPrefs
 * and the singletons are static, every test rebuilds its state through Start or Fight rather than
 * relying on an earlier test.
 */
using System.Globalization;
using GooglePlayGames;
using SmartLocalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine keeps static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game through example/ and plays it by the commands a player types.
public class GameTests
{
	/// <summary>
	/// Console output, including Debug.Log lines such as the ad stub's, lands here so tests can
	/// search it. xUnit builds a new instance for each test, so each test gets a fresh log.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	public GameTests() => Console.SetOut(log);

	// Starts with only these keys saved, and waits for the main menu.
	static void Start(params object[] keys)
	{
		// PlayerPrefs persist between tests, so saves left by an earlier test are cleared first.
		PlayerPrefs.DeleteAll();
		// Keys come in name/value pairs: Start("Nickname", "Ann", "Money", 12) saves the string
		// "Ann" and the int 12. An odd count fails at keys[i + 1], and a value that is neither int
		// nor string fails the cast.
		for (int i = 0; i < keys.Length; i += 2)
		{
			if (keys[i + 1] is int number)
				PlayerPrefs.SetInt((string)keys[i], number);
			else
				PlayerPrefs.SetString((string)keys[i], (string)keys[i + 1]);
		}
		Host.Start();
		Play("wait 0.1");
	}

	// Starts and plays from the menu into the current level.
	static void Fight(params object[] keys)
	{
		Start(keys);
		// The LoadArena button stays locked for 0.5 s, so an earlier click would be lost. The 1.3
		// s wait covers the loading screen before the level scene is active.
		Play("wait 0.5", "click LoadArena", "wait 1.3");
	}

	static void Play(params string[] commands)
	{
		foreach (string command in commands)
			Host.Command(command);
	}

	/// <summary>
	/// Get assumes the object exists; use Shown when it may be absent.
	/// </summary>
	static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
	static string Text(string name) => Get<Text>(name).text;
	static bool Shown(string name) => GameObject.Find(name) != null;
	static string Scene => SceneManager.GetActiveScene().name;

	[Fact]
	public void StartResetsTheRunAndSignsIn()
	{
		// Start overwrites these saved values. CurrentLevel goes back to 1, and AD and Banner go
		// back to 0.
		Start("CurrentLevel", 4, "AD", 1, "Banner", 1);
		Assert.Equal("MainMenu", Scene);
		Assert.Equal(new[] { 1, 0, 0 }, new[] { "CurrentLevel", "AD", "Banner" }.Select(PlayerPrefs.GetInt));
		Assert.Equal("en", LanguageManager.Instance.CurrentlyLoadedCulture.languageCode);
		Assert.IsType<PlayGamesPlatform>(Social.Active);
		Assert.Contains("Auth complete", log.ToString());
		CultureInfo culture = CultureInfo.CurrentUICulture;
		// The language comes from the UI culture at start. The culture is restored before
		// asserting so later tests run in the original one.
		CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
		Start();
		CultureInfo.CurrentUICulture = culture;
		Assert.Equal("ru-RU", LanguageManager.Instance.CurrentlyLoadedCulture.languageCode);
	}

	[Fact]
	public void MainMenuShowsNicknameAndCoins()
	{
		// A slowed timeScale left by a level must be reset to 1 by the menu.
		Time.timeScale = 0.5f;
		Start("Nickname", "Ann", "Money", 12);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Ann", Get<InputField>("Nickname").text);
		Assert.Equal("12", Text("Coins"));
		Assert.Contains("banner hidden", log.ToString());
	}

	[Fact]
	public void NicknameIsSaved()
	{
		Start();
		Play("type Nickname Bob");
		Assert.Equal("Bob", PlayerPrefs.GetString("Nickname"));
	}

	[Fact]
	public void PanelsChangeOnceASecond()
	{
		Start();
		// The second click falls within a second of the first, so it is ignored. The menu moves to
		// the exit panel, and the levels panel never opens.
		Play("click OpenExit", "click OpenLevels");
		Assert.Equal("Hide", Get<Animator>("MainPanel").state);
		Assert.Equal("Show", Get<Animator>("ExitPanel").state);
		Play("wait 1");
		Assert.False(Shown("MainPanel") || Shown("LevelsPanel"));
		Play("click OpenMainMenu", "wait 1", "click OpenSettings", "wait 1");
		Assert.True(Shown("MainPanel") && !Shown("ExitPanel"));
		bool quit = false;
		Application.quitting += () => quit = true;
		Play("click OpenExit", "wait 1", "click ConfirmExit");
		Assert.True(quit);
	}

	[Fact]
	public void WardrobeStepsStopsAndSaves()
	{
		Start("G_Mask", 1, "Nickname", "Ann");
		Play("click OpenGarderobe", "wait 1.1");
		Assert.Equal(0, Get<CanvasGroup>("MainPanel").alpha);
		Assert.Equal("Ann", Text("GarderobeNickname"));
		Assert.True(Shown("Mask1") && Shown("Body0") && !Shown("Mask0"));
		// From Mask 1, two NextMask clicks give 2. PrevBody at 0 stays at 0 instead of wrapping.
		// NextPants gives 1. Randomize comes after the save, so it changes only what is shown, not
		// the saved {2, 0, 1}.
		Play("click NextMask", "click NextMask", "click PrevBody", "click NextPants", "click SaveGarderobe", "click Randomize");
		Assert.Equal(new[] { 2, 0, 1 }, new[] { "G_Mask", "G_Body", "G_Pant" }.Select(PlayerPrefs.GetInt));
		// After Randomize, exactly one of the three variants (0 to 2) of each kind is visible.
		Assert.Equal(3, new[] { "Mask", "Body", "Pants" }.Count(kind => Enumerable.Range(0, 3).Count(i => Shown(kind + i)) == 1));
		Play("click CloseGarderobe", "wait 1.1");
		Assert.Equal(1, Get<CanvasGroup>("MainPanel").alpha);
		// Restarting without Start keeps PlayerPrefs, so the saved outfit reappears rather than
		// the randomized one.
		Host.Start();
		Play("wait 0.1", "click OpenGarderobe");
		Assert.True(Shown("Mask2") && Shown("Pants1"));
	}

	[Fact]
	public void LevelChooserOpensTheWonLevels()
	{
		Start("OpenedLevels", 2, "HOpenedLevels", 0);
		Play("click OpenLevels", "wait 1");
		// With OpenedLevels = 2, Level1 to Level3 are unlocked and Level4 is not: one more than
		// the saved count. HOpenedLevels = 0 unlocks only HLevel1.
		Assert.Equal(new[] { true, true, true, false }, Enumerable.Range(1, 4).Select(i => Get<Button>("Level" + i).interactable));
		Assert.Equal(new[] { true, false }, Enumerable.Range(1, 2).Select(i => Get<Button>("HLevel" + i).interactable));
		Play("click Level3", "wait 1.3");
		Assert.Equal("Level3", Scene);
	}

	[Fact]
	public void PlayLoadsTheCurrentLevelAfterTheLoadingScreen()
	{
		Start();
		// Set after Start, because Start resets CurrentLevel to 1.
		PlayerPrefs.SetInt("CurrentLevel", 4);
		Play("wait 0.5", "click LoadArena", "wait 1.1");
		Assert.Contains("banner shown", log.ToString());
		Assert.Equal("Show", Get<Animator>("Loading").state);
		Play("wait 0.1");
		Assert.Equal("Level4", Scene);
	}

	[Fact]
	public void LeaderboardAndAchievementsGoToPlayGames()
	{
		Start();
		Play("click OpenLeaderboard", "click OpenAchivements");
		// (.|\n)* lets the match span lines. The leaderboard message must come before the
		// achievements one.
		Assert.Matches("leaderboard needs a signed-in player(.|\n)*achievements need", log.ToString());
	}

	[Fact]
	public void JumpAndPushMoveTheRightFighters()
	{
		Fight();
		// Jump must lift only the Player, leaving the Bot's vertical velocity at 0.
		Play("press Jump", "wait 0.2");
		Assert.True(Get<Rigidbody2D>("Player").velocity.y > 0);
		Assert.Equal(0, Get<Rigidbody2D>("Bot").velocity.y);
		Play("press Push");
		float pushed = Get<Rigidbody2D>("Bot").velocity.x;
		Assert.True(pushed > 0);
		// A second Push a second later leaves the Bot with exactly the same x velocity as the
		// first.
		Play("wait 1", "press Push");
		Assert.Equal(pushed, Get<Rigidbody2D>("Bot").velocity.x);
		Assert.InRange(Get<Image>("Fill").fillAmount, 0.45f, 0.5f);
	}

	[Fact]
	public void RoundEndShowsTimeWinnerAndReward()
	{
		Fight("Nickname", "Ann", "Money", 5);
		// 125.7 s shows as "2:05": 2 minutes and 5 whole seconds, with the fraction dropped.
		// Dropping the Bot to y = -7 ends the round with the Player, named Ann, winning.
		GameController.instance.gameTime = 125.7f;
		Play("move Bot 2 -7", "wait 1.1");
		Assert.Equal((1, "2:05", "Ann"), (Get<CanvasGroup>("EndPanel").alpha, Text("Time"), Text("Winner")));
		Assert.InRange(int.Parse(Text("Score")), 4, 19);
		// The reward is added to the 5 coins already saved. Winning Level1 raises OpenedLevels
		// from the default 0 to 1.
		Assert.Equal(5 + int.Parse(Text("Score")), PlayerPrefs.GetInt("Money"));
		Assert.Equal(1, PlayerPrefs.GetInt("OpenedLevels"));
	}

	[Theory]
	[InlineData("HLevel2", "Player", "HOpenedLevels", 0, 2)]
	[InlineData("Level2", "Player", "OpenedLevels", 5, 5)]
	[InlineData("Level10", "Player", "OpenedLevels", 8, 8)]
	[InlineData("Level3", "Bot", "OpenedLevels", 1, 1)]
	public void OnlyAPlayersWinOpensTheNextLevelOfItsGroup(string level, string winner, string key, int opened, int expected)
	{
		Start(key, opened, "Nickname", "Ann");
		SceneManager.LoadScene(level);
		// The loser is the one moved to y = -7.
		Play("wait 0.1", "move " + (winner == "Bot" ? "Player" : "Bot") + " 0 -7");
		Assert.Equal(winner == "Bot" ? "Bot" : "Ann", Text("Winner"));
		Assert.Equal(expected, PlayerPrefs.GetInt(key));
	}

	[Fact]
	public void EndPanelButtons()
	{
		Fight();
		// The Bot wins here, yet a reward is still shown.
		Play("move Player 0 -7", "wait 1.1");
		int reward = int.Parse(Text("Score"));
		Play("click MultMoney");
		Assert.Equal(3 * reward, int.Parse(Text("Score")));
		// Money starts at 0 after Start. It holds the reward after the round and 3 × reward after
		// MultMoney.
		Assert.Equal(3 * reward, PlayerPrefs.GetInt("Money"));
		Play("click RestartLevel", "wait 1.3");
		Assert.Equal(("Level1", 0), (Scene, Get<CanvasGroup>("EndPanel").alpha));
		PlayerPrefs.SetInt("CurrentLevel", 10);
		// From CurrentLevel 10, the next level wraps to Level1 and saves 1.
		Play("move Bot 0 -7", "wait 1.1", "click LoadNextLevel", "wait 1.3");
		Assert.Equal(("Level1", 1), (Scene, PlayerPrefs.GetInt("CurrentLevel")));
		Play("move Bot 0 -7", "wait 1.1", "click MainMenu", "wait 1.3");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void LoadingPlaysAFrameLater()
	{
		Fight();
		Assert.Equal("Hide", Get<Animator>("Loading").state);
		// Show does not change the animator at once. It only appears after the next tick of about
		// 0.02 s.
		Loading.instance.Show();
		Assert.Equal("Hide", Get<Animator>("Loading").state);
		Play("wait 0.02");
		Assert.Equal("Show", Get<Animator>("Loading").state);
	}

	[Fact]
	public void FadesLockInputUntilDoneAndCancelEachOther()
	{
		Start();
		Play("click OpenGarderobe");
		CanvasGroup group = Get<CanvasGroup>("GarderobePanel");
		// While fading in, the panel blocks raycasts but stays non-interactable. The same holds
		// during the fade-out started by CloseGarderobe.
		Assert.True(group.blocksRaycasts && !group.interactable && group.alpha < 1);
		Play("wait 1.1", "click CloseGarderobe");
		Assert.True(group.blocksRaycasts && !group.interactable);
		Play("wait 1.1");
		Assert.Equal((0, false), (group.alpha, group.blocksRaycasts));
		Play("click OpenGarderobe", "wait 0.3");
		// Fade called 0.3 s into the fade-in reverses it, so the panel ends hidden.
		Get<FadeGroup>("GarderobePanel").Fade();
		Play("wait 1.1");
		Assert.Equal((0, false), (group.alpha, group.interactable));
	}

	[Fact]
	public void DelayedButtonAppearsAndUnlocks()
	{
		Start();
		// LoadArena starts hidden and locked, and unlocks at 0.5 s.
		Assert.Equal(("Hide", false), (Get<Animator>("LoadArena").state, Get<Button>("LoadArena").interactable));
		Play("wait 0.5");
		Assert.Equal(("Show", true), (Get<Animator>("LoadArena").state, Get<Button>("LoadArena").interactable));
	}

	[Fact]
	public void BlurFollowsTheSetting()
	{
		Start();
		Image background = Get<Image>("Background");
		Assert.Equal("UI/Blur", background.material.shader.name);
		// Changing the setting swaps the background shader straight away, with no wait.
		GameSettings.Instance.blur = false;
		Assert.Equal("Sprites/Default", background.material.shader.name);
		GameSettings.Instance.blur = true;
		Assert.Equal("UI/Blur", background.material.shader.name);
	}

	[Fact]
	public void HelpersCycleColourAndSpin()
	{
		Start();
		float angle = GameObject.Find("Gear").transform.eulerAngles.z;
		Play("wait 0.02");
		// The gear turns 5 degrees per 0.02 s step. The % 360 matches eulerAngles, which stay in
		// [0, 360).
		Assert.Equal((angle + 5) % 360, GameObject.Find("Gear").transform.eulerAngles.z);
		// The logo's hue ping-pongs between 0 and 1 with time, at full saturation and value.
		Assert.Equal(Color.HSVToRGB(Mathf.PingPong(Time.time, 1), 1, 1), Get<Image>("Logo").color);
	}

	[Fact]
	public void OutlineIsOnWhileEnabled()
	{
		Fight();
		MaterialPropertyBlock block = new MaterialPropertyBlock();
		SpriteRenderer body = Get<SpriteRenderer>("PlayerBody");
		body.GetPropertyBlock(block);
		Assert.Equal((1, Color.white), (block.GetFloat("_Outline"), block.GetColor("_OutlineColor")));
		GameObject.Find("PlayerBody").SetActive(false);
		body.GetPropertyBlock(block);
		// Deactivating the body sets _Outline back to 0.
		Assert.Equal(0, block.GetFloat("_Outline"));
	}

	[Fact]
	public void PartsGetRoundCapsThatIgnoreTheirOwnFighter()
	{
		Fight();
		Transform arm = GameObject.Find("PlayerArm").transform;
		Transform[] caps = { arm.GetChild(0), arm.GetChild(1) };
		Assert.Equal(90, arm.eulerAngles.z);
		// With the arm at 90 degrees, its two caps sit at x = -1.75 and x = -1.25. Rounding to 3
		// places absorbs float error.
		Assert.Equal(new[] { -1.75f, -1.25f }, caps.Select(cap => MathF.Round(cap.position.x, 3)));
		Assert.All(caps, cap => Assert.Equal((0.5f, 0.25f, 0.25f), (cap.position.y, cap.localScale.x, cap.localScale.y)));
		Assert.All(caps, cap => Assert.Equal(arm.GetComponent<SpriteRenderer>().color, cap.GetComponent<SpriteRenderer>().color));
		// Only the first cap keeps its collider enabled.
		Assert.Equal(new[] { true, false }, caps.Select(cap => cap.GetComponent<Collider2D>().enabled));
		Collider2D[] colliders = GameObject.Find("Player").transform.GetComponentsInChildren<Collider2D>();
		Assert.Equal(6, colliders.Length);
		// All six colliders of the Player ignore each other, checked for every pair, including a
		// collider with itself.
		Assert.All(colliders, a => Assert.All(colliders, b => Assert.True(Physics2D.GetIgnoreCollision(a, b))));
	}

	[Fact]
	public void ScreenshotsHaveTheCamerasSize()
	{
		Fight();
		Texture2D shot = ScreenShoot.SaveScreenshotToFile("shot.png");
		byte[] png = File.ReadAllBytes("shot.png");
		Assert.Equal((640, 360), (shot.width, shot.height));
		Assert.Equal(new byte[] { 137, 80, 78, 71, 0, 0, 2, 128, 0, 0, 1, 104 }, png.Take(4).Concat(png.Skip(16).Take(8)));
		// Old Test*.png files are removed so Single proves that key G writes exactly one new
		// screenshot.
		Directory.GetFiles(".", "Test*.png").ToList().ForEach(File.Delete);
		Play("key G");
		Assert.Single(Directory.GetFiles(".", "Test*.png"));
	}

	[Fact]
	public void TitleFollowsTheLanguageUntilDestroyed()
	{
		Start();
		Text title = Get<Text>("Title");
		Assert.Equal("Fight!", title.text);
		LanguageManager.Instance.ChangeLanguage("ru-RU");
		Assert.Equal("Бой!", title.text);
		// A language with no translation of its own leaves the English text.
		LanguageManager.Instance.ChangeLanguage("de");
		Assert.Equal("Fight!", title.text);
		Object.Destroy(title.gameObject);
		// Once destroyed, the title no longer follows language changes and keeps "Fight!".
		LanguageManager.Instance.ChangeLanguage("ru-RU");
		Assert.Equal("Fight!", title.text);
	}
}

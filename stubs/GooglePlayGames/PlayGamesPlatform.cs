// Plain stand-in for Play Games sign-in: there is no Google account here, so no player signs in.
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		static PlayGamesPlatform instance;

		public ILocalUser localUser => this;

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) => instance = new PlayGamesPlatform();

		public static void Activate() => Social.Active = instance;

		/// <summary>
		/// Fails at once; the real platform first tries to sign the player in.
		/// </summary>
		public void Authenticate(Action<bool> callback) => callback(false);

		public void ShowLeaderboardUI() => Debug.Log("Play Games: the leaderboard needs a signed-in player");

		public void ShowAchievementsUI() => Debug.Log("Play Games: the achievements need a signed-in player");
	}
}

// Replacement for the Smart Localization package's LanguageManager (not served by a registry here):
// it takes the system's language and keeps the one chosen.
using System.Globalization;

namespace SmartLocalization
{
	public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

	public class SmartCultureInfo
	{
		public string languageCode;
	}

	public class LanguageManager
	{
		static LanguageManager instance;
		public static LanguageManager Instance => instance ??= new LanguageManager();
		public static bool HasInstance => instance != null;
		public SmartCultureInfo CurrentlyLoadedCulture { get; } = new SmartCultureInfo { languageCode = "en" };
		public event ChangeLanguageEventHandler OnChangeLanguage;

		// The manager is kept for the whole run, outside every scene.
		public static void SetDontDestroyOnLoad() => _ = Instance;

		public string GetSystemLanguageEnglishName()
		{
			CultureInfo culture = CultureInfo.CurrentUICulture;
			return (culture.IsNeutralCulture || culture.Parent.Name == "" ? culture : culture.Parent).EnglishName;
		}

		public void ChangeLanguage(string languageCode)
		{
			CurrentlyLoadedCulture.languageCode = languageCode;
			OnChangeLanguage?.Invoke(this);
		}
	}
}

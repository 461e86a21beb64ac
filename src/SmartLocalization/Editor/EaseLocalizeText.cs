using UnityEngine;
using UnityEngine.UI;
 
namespace SmartLocalization.Editor
{
    /// <summary>
    /// 
    /// Attach to any game object containing a Text component.
    /// 
    /// </summary>
    [RequireComponent(typeof(Text))]
    public class EaseLocalizeText : MonoBehaviour
    {
        private Text textObject;
        
        [Multiline]
        public string rus = string.Empty;
        [Multiline]
        public string eng = string.Empty;
 
        /// <summary>
        /// The text is set in Start, so values assigned to rus or eng at runtime show only after
        /// the next language change.
        /// </summary>
        void Start()
        {
            // Cached before subscribing, because OnChangeLanguage writes to it.
            textObject = GetComponent<Text>(); 
 
            // Get Smart Localization Language Manager instance.
            LanguageManager languageManager = LanguageManager.Instance;
 
            // Register change language event so that the texts are updated when the language is changed.
            languageManager.OnChangeLanguage += OnChangeLanguage;
 
            // Force text update by simulating a language change.
            OnChangeLanguage(languageManager);
        }
 
        void OnDestroy()
        {
            // Must cleanup before being destroyed so that stale references 
            // are not called.
            if (LanguageManager.HasInstance)
            {
                LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
            }
        }
 
        /// <summary>
        /// This is being called when the language is changed and updates 
        /// the localizable text component accordingly.
        /// </summary>
        void OnChangeLanguage(LanguageManager languageManager)
        {
            Debug.Log(LanguageManager.Instance.CurrentlyLoadedCulture.languageCode);
            // Only "ru-RU" selects the Russian text; every other language code falls back to
            // English.
            switch (LanguageManager.Instance.CurrentlyLoadedCulture.languageCode)
            {
                case "en":
                    textObject.text = eng;
                    break;
 
                case "ru-RU":
                    textObject.text = rus;
                    break;
 
                default:
                    textObject.text = eng;
                break;
            }
        }
    }
}

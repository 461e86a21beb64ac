// Stand-in for the Unity engine (a host that cannot be had here): UI, events and the social platform.
using UnityEngine.Events;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}

	public static class Social
	{
		public static ISocialPlatform Active { get; set; }
		/// <summary>
		/// With no platform set this throws, whereas Unity's Social.Active falls back to a default
		/// platform.
		/// </summary>
		public static ILocalUser localUser => Active.localUser;

		public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();

		public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ShowLeaderboardUI();
		void ShowAchievementsUI();
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		UnityAction calls;

		public void AddListener(UnityAction call) => calls += call;
		public void Invoke() => calls?.Invoke();
	}

	public class UnityEvent<T0>
	{
		UnityAction<T0> calls;

		public void AddListener(UnityAction<T0> call) => calls += call;
		public void Invoke(T0 arg0) => calls?.Invoke(arg0);
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public Material material;
	}

	public class Image : Graphic
	{
		public float fillAmount = 1;
	}

	public class RawImage : Graphic { }

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent();
	}

	public class InputField : Behaviour
	{
		public string text = "";
		public UnityEvent<string> onEndEdit = new UnityEvent<string>();
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public class EventTrigger : MonoBehaviour
	{
		/// <summary>
		/// Empty here; in Unity this runs the entries registered for the PointerDown event.
		/// </summary>
		public virtual void OnPointerDown(PointerEventData eventData)
		{
		}
	}
}

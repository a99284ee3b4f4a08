// Stand-in for the Unity engine's UI, events and scene-management namespaces (not Unity's code):
// Text, Image, Slider, Toggle, UnityEvent; no drawing.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;

		// Moves the alpha to the target over duration seconds.
		public void CrossFadeAlpha (float alpha, float duration, bool ignoreTimeScale)
		{
			StartCoroutine (Fade (alpha, duration, ignoreTimeScale));
		}

		IEnumerator Fade (float alpha, float duration, bool ignoreTimeScale)
		{
			float from = color.a;
			for (float t = 0f; t < duration;) {
				yield return null;
				t += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
				color.a = from + (alpha - from) * Mathf.Clamp01 (t / duration);
			}
			color.a = alpha;
		}
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
	}

	public class Slider : Behaviour
	{
		float current;
		public Events.UnityEvent<float> onValueChanged = new Events.UnityEvent<float> ();

		public float value {
			get { return current; }
			set {
				if (current == value)
					return;
				current = value;
				onValueChanged.Invoke (value);
			}
		}

		internal override Component Clone ()
		{
			Slider copy = (Slider)base.Clone ();
			copy.onValueChanged = new Events.UnityEvent<float> ();
			return copy;
		}
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0> (T0 arg0);

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>> ();

		public void AddListener (UnityAction<T0> call) { calls.Add (call); }
		public void RemoveListener (UnityAction<T0> call) { calls.Remove (call); }

		public void Invoke (T0 arg0)
		{
			foreach (UnityAction<T0> call in calls.ToArray ())
				call (arg0);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	// src/ only has `using` this namespace; one type lets it exist.
	public static class SceneManager
	{
	}
}

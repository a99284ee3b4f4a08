// Stand-in for the Unity engine (not Unity's code): Time, Input, PlayerPrefs (in memory),
// Application, Debug, coroutine yields, WWW (a form posted with HttpClient) and JsonUtility.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();

		public static Vector3 acceleration { get; internal set; }

		/// <summary>
		/// This is true for as long as the key is in the set. Unity reports a key only on the frame
		/// it went down.
		/// </summary>
		public static bool GetKeyDown (KeyCode key)
		{
			return keys.Contains (key);
		}

		public static float GetAxisRaw (string axisName)
		{
			float value;
			return axes.TryGetValue (axisName, out value) ? value : 0f;
		}
	}

	/// <summary>
	/// Values live only in memory for the life of the process. Unity writes them to storage, so
	/// they survive a restart.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static bool HasKey (string key) { return prefs.ContainsKey (key); }
		public static int GetInt (string key) { object v; return prefs.TryGetValue (key, out v) && v is int i ? i : 0; }
		public static float GetFloat (string key) { object v; return prefs.TryGetValue (key, out v) && v is float f ? f : 0f; }
		public static string GetString (string key) { object v; return prefs.TryGetValue (key, out v) && v is string s ? s : ""; }
		public static void SetInt (string key, int value) { prefs [key] = value; }
		public static void SetFloat (string key, float value) { prefs [key] = value; }
		public static void SetString (string key, string value) { prefs [key] = value; }
		public static void DeleteAll () { prefs.Clear (); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";

		// Loads at the end of the frame, as the engine does.
		public static void LoadLevel (string name)
		{
			Host.pendingLevel = name;
		}

		public static void Quit ()
		{
			Host.QuitRequested = true;
		}

		public static void OpenURL (string url)
		{
			Host.OpenedUrl = url;
			Debug.Log ("OpenURL " + url);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>> ();

		public void AddField (string fieldName, string value)
		{
			fields.Add (new KeyValuePair<string, string> (fieldName, value));
		}
	}

	// Posts the form as application/x-www-form-urlencoded; HttpClient honours http_proxy.
	public class WWW
	{
		readonly Task request;

		public string text { get; private set; } = "";
		public string error { get; private set; }
		public bool isDone { get { return request.IsCompleted; } }

		public WWW (string url, WWWForm form)
		{
			request = Task.Run (() => Post (url, form));
		}

		async Task Post (string url, WWWForm form)
		{
			try {
				using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds (10) })
				using (HttpResponseMessage response = await client.PostAsync (url, new FormUrlEncodedContent (form.fields))) {
					text = await response.Content.ReadAsStringAsync ();
					if (!response.IsSuccessStatusCode)
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			} catch (Exception e) {
				error = e.Message;
			}
		}

		internal void Wait ()
		{
			request.Wait ();
		}
	}

	public static class JsonUtility
	{
		// Public fields by name; a missing key leaves the default and unknown keys are ignored.
		public static T FromJson<T> (string json)
		{
			T result = (T)Activator.CreateInstance (typeof(T), true);
			using (JsonDocument document = JsonDocument.Parse (json)) {
				foreach (FieldInfo field in typeof(T).GetFields (BindingFlags.Instance | BindingFlags.Public)) {
					JsonElement value;
					if (document.RootElement.TryGetProperty (field.Name, out value))
						field.SetValue (result, JsonSerializer.Deserialize (value.GetRawText (), field.FieldType));
				}
			}
			return result;
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public readonly float min, max;

		public RangeAttribute (float min, float max)
		{
			this.min = min;
			this.max = max;
		}
	}
}

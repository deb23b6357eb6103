/*
 * Stand-in for the Unity engine's player services (not the engine): Input, Application, Screen,
 * PlayerPrefs, RemoteSettings, Debug, WWW, WaitForSeconds and SceneManager. What they print goes
 * to Host.Log; what the host's caller sets (settings, reachability, orientation) is read back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public enum KeyCode { Escape }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
	public enum ScreenOrientation { Portrait, LandscapeLeft }

	public static class Input
	{
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
	}

	public static class Application
	{
		public static string identifier { get; set; }
		public static NetworkReachability internetReachability { get; set; }
		public static int loadedLevel { get; set; }

		public static void LoadLevel(int index) { loadedLevel = index; Host.LoadScene(index); }
		/// <summary>
		/// Does not change loadedLevel, unlike Unity, where loading by name also sets it to that
		/// scene's index.
		/// </summary>
		public static void LoadLevel(string name) => Host.LoadScene(name);
		public static void OpenURL(string url) => Host.Print("OpenURL " + url);
		public static void Quit() => Host.Print("Quit");
	}

	public static class Screen
	{
		public static ScreenOrientation orientation { get; set; }
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public static class RemoteSettings
	{
		public static int GetInt(string key, int defaultValue) => Host.Remote.TryGetValue(key, out int v) ? v : defaultValue;
		public static bool GetBool(string key) => GetInt(key, 0) != 0;
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Print(message?.ToString());
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Fetches at once: http and https for real, file:// from disk, after Host.UrlMap.</summary>
	public class WWW : IDisposable
	{
		readonly byte[] data = new byte[0];

		/// <summary>
		/// Fetches synchronously in the constructor, so the data is ready at once, unlike Unity,
		/// where the download runs in the background until the request is done.
		/// </summary>
		public WWW(string url)
		{
			foreach (KeyValuePair<string, string> m in Host.UrlMap)
				if (url.StartsWith(m.Key)) url = m.Value + url.Substring(m.Key.Length);
			Host.Print("WWW " + url);
			try
			{
				data = url.StartsWith("file://") ? File.ReadAllBytes(new Uri(url).LocalPath) : new HttpClient().GetByteArrayAsync(url).Result;
			}
			catch (Exception e)
			{
				Host.Print("WWW error " + e.Message);
			}
		}

		public string text => Encoding.UTF8.GetString(data);
		public Texture2D texture => new Texture2D(data);
		public void Dispose() { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) => Application.LoadLevel(sceneBuildIndex);
		public static void LoadScene(string sceneName) => Host.LoadScene(sceneName);
	}
}

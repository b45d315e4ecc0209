// Stand-in for the rest of Unity 3's runtime API that the game calls: Application, Time, Debug,
// PlayerPrefs (a file in the user's config folder), Screen, Camera, Input, GUI, textures, resources
// (text files shipped in the game's Resources folder), audio (kept as state: nothing is heard).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
	public enum SystemLanguage { English, Russian, German, Spanish, French, Italian, Dutch, Unknown }
	public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, IPhonePlayer, Android }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum CameraClearFlags { Skybox, SolidColor, Depth, Nothing }

	public class HideInInspector : Attribute { }

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Application
	{
		static readonly string[] Languages = { "en", "ru", "de", "es", "fr", "it", "nl" };

		public static int targetFrameRate = -1;
		public static NetworkReachability internetReachability = NetworkInterface.GetIsNetworkAvailable()
			? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

		public static int loadedLevel { get; internal set; }
		public static bool isEditor { get { return false; } }
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

		public static RuntimePlatform platform
		{
			get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer; }
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				// Any language outside the seven codes gives Unknown; Unity names many more.
				int index = Array.IndexOf(Languages, CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
				return index < 0 ? SystemLanguage.Unknown : (SystemLanguage)index;
			}
		}

		public static void LoadLevel(int index) { Engine.LoadLevel(index); }
		public static void LoadLevel(string name) { Engine.LoadLevel(Engine.SceneIndex(name)); }
		public static void Quit() { Engine.Quit(); }
		/// <summary>
		/// Only prints the address, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> _Values;

		static string FileName
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d", "DalvetraEntertainment", "LostHead", "prefs"); }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (_Values == null)
				{
					_Values = File.Exists(FileName)
						? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1])
						: new Dictionary<string, string>();
				}
				return _Values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue) { return HasKey(key) ? int.Parse(Values[key]) : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { return HasKey(key) ? float.Parse(Values[key], CultureInfo.InvariantCulture) : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FileName));
			File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		// The desktop's mode; the host sets it
		public static Resolution currentResolution = new Resolution { width = 1920, height = 1080 };
		public static int width = 1024, height = 768;
		public static bool fullScreen;

		public static void SetResolution(int w, int h, bool full)
		{
			// Only records the values; no window is resized, as it would be in Unity.
			width = w;
			height = h;
			fullScreen = full;
		}
	}

	// An orthographic camera centred on its position, one world unit a pixel at 768 pixels high
	public class Camera : Behaviour
	{
		public CameraClearFlags clearFlags;
		public Rect pixelRect = new Rect(0, 0, 1024, 768);

		public static Camera mainCamera
		{
			get { return Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); }
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float scale = 768 / pixelRect.height;
			Vector3 fromCentre = new Vector3(position.x - pixelRect.x - pixelRect.width / 2, position.y - pixelRect.y - pixelRect.height / 2);
			Vector3 origin = transform.position + fromCentre * scale;
			return new Ray(origin, new Vector3(0, 0, 1));
		}
	}

	// This frame's input; the host presses and types before it runs the frame
	public static class Input
	{
		static bool _Pressed;

		public static string inputString { get; private set; } = "";
		public static Vector3 mousePosition { get; private set; }

		public static bool GetMouseButton(int button) { return button == 0 && _Pressed; }
		/// <summary>
		/// True all frame after a Press, as GetMouseButton is, since presses last one frame here;
		/// in Unity it is true only on the frame the button goes down.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return GetMouseButton(button); }

		public static void Press(Vector3 position)
		{
			mousePosition = position;
			_Pressed = true;
		}

		public static void Type(char c) { inputString += c; }

		internal static void EndFrame()
		{
			_Pressed = false;
			inputString = "";
		}
	}

	public class GUISkin : Object { }

	// Immediate-mode GUI: only the focused text field, which takes the frame's typed characters
	public static class GUI
	{
		static string _NextName, _Focused;

		public static Matrix4x4 matrix;
		public static GUISkin skin;

		public static void SetNextControlName(string name) { _NextName = name; }
		public static void FocusControl(string name) { _Focused = name; }

		public static string TextField(Rect position, string text, int maxLength)
		{
			bool focused = _NextName != null && _NextName == _Focused;
			_NextName = null;
			foreach (char c in focused ? Input.inputString : "")
			{
				if (c == '\b')
				{
					text = text.Length > 0 ? text.Substring(0, text.Length - 1) : text;
				}
				else if (c != '\n' && c != '\r' && text.Length < maxLength)
				{
					text += c;
				}
			}
			return text;
		}
	}

	public class Texture2D : Object
	{
		public int width, height;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		// Takes the size from a PNG's header
		public bool LoadImage(byte[] data)
		{
			// Non-PNG data gives false, and no pixels are kept; Unity also reads JPG and decodes
			// the image.
			if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}

	public class GUITexture : Behaviour
	{
		public Color color;
		public Texture2D texture;
		public Rect pixelInset;
	}

	public class TextAsset : Object
	{
		public byte[] bytes;
	}

	public static class Resources
	{
		// "X/Y": the file X/Y.* in the game's Resources folder
		public static Object Load(string path)
		{
			string folder = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			// Each file comes back as a TextAsset of raw bytes, whatever its kind, where Unity
			// returns the matching asset type.
			return file == null ? null : new TextAsset { name = path, bytes = File.ReadAllBytes(file) };
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public AudioClip clip;
		public AudioClip lastOneShot;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip oneShot) { lastOneShot = oneShot; }
	}

	// Editor drawing: nothing is drawn in a player
	public static class Gizmos
	{
		public static Color color;

		public static void DrawSphere(Vector3 center, float radius) { }
	}
}

// Stand-in for Unity's rendering and animation types (not Unity's code, and no renderer): materials
// keep colours and floats by name, renderers hand out their own material instances, the camera
// turns screen points into rays, screenshots are blank PNGs, and an Animator only keeps a state's
// name and normalized time (every clip lasts one second), following its controller's exit
// transitions.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Material : Object
	{
		public Shader shader;
		internal Dictionary<string, Color> colors = new Dictionary<string, Color>();
		internal Dictionary<string, float> floats = new Dictionary<string, float>();

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader == null ? "" : shader.name;
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string property, Color value) { colors[property] = value; }
		public Color GetColor(string property) { Color c; return colors.TryGetValue(property, out c) ? c : Color.white; }
		public void SetFloat(string property, float value) { floats[property] = value; }
		/// <summary>
		/// An id that PropertyToID never returned throws here, because NameOf indexes the name list
		/// directly.
		/// </summary>
		public void SetFloat(int id, float value) { floats[Shader.NameOf(id)] = value; }
		public float GetFloat(string property) { float f; return floats.TryGetValue(property, out f) ? f : 0f; }
		public float GetFloat(int id) { return GetFloat(Shader.NameOf(id)); }
	}

	public sealed class Shader : Object
	{
		static readonly string[] builtIn = { "Standard", "Unlit/Color", "Unlit/Texture", "UI/Default", "Sprites/Default", "Skybox/Procedural" };
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
		static readonly List<string> names = new List<string>();
		static readonly Dictionary<string, Color> globalColors = new Dictionary<string, Color>();

		internal static void Reset()
		{
			shaders.Clear();
			globalColors.Clear();
			foreach (string n in builtIn) Add(n);
		}

		static Shader() { Reset(); }

		internal static void Add(string name) { if (!shaders.ContainsKey(name)) shaders[name] = new Shader { name = name }; }

		public static Shader Find(string name) { Shader s; return shaders.TryGetValue(name, out s) ? s : null; }

		public static int PropertyToID(string name)
		{
			int id;
			if (!ids.TryGetValue(name, out id))
			{
				id = names.Count;
				ids[name] = id;
				names.Add(name);
			}
			return id;
		}

		internal static string NameOf(int id) { return names[id]; }
		public static void SetGlobalColor(string name, Color value) { globalColors[name] = value; }
		public static Color GetGlobalColor(string name) { Color c; return globalColors.TryGetValue(name, out c) ? c : default(Color); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		internal Material[] mats = new Material[0];
		readonly HashSet<Material> owned = new HashSet<Material>();
		public UnityEngine.Rendering.ShadowCastingMode shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		public bool receiveShadows = true;

		public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = (Material[])value.Clone(); } }
		public Material sharedMaterial { get { return mats.Length > 0 ? mats[0] : null; } set { mats = new Material[] { value }; } }

		public Material[] materials
		{
			get
			{
				for (int i = 0; i < mats.Length; i++)
					if (mats[i] != null && !owned.Contains(mats[i]))
					{
						mats[i] = new Material(mats[i]);
						owned.Add(mats[i]);
					}
				return (Material[])mats.Clone();
			}
			set { mats = (Material[])value.Clone(); }
		}

		public Material material
		{
			get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
			set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
		}
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public bool updateWhenOffscreen;
	}

	public class MeshRenderer : Renderer { }

	public static class RenderSettings
	{
		public static bool fog;
		public static Material skybox;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				Camera any = null;
				foreach (Camera cam in Engine.ActiveComponents<Camera>())
					if (cam.enabled)
					{
						if (cam.tag == "MainCamera") return cam;
						if (any == null) any = cam;
					}
				// With no enabled camera tagged MainCamera, the first enabled camera is returned
				// here, unlike Unity, which gives null.
				return any;
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 p)
		{
			float nx = p.x / Screen.width * 2f - 1f, ny = p.y / Screen.height * 2f - 1f;
			Transform t = transform;
			if (orthographic)
				return new Ray(t.position + t.right * (nx * orthographicSize * aspect) + t.up * (ny * orthographicSize), t.forward);
			float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			return new Ray(t.position, t.forward + t.right * (nx * tan * aspect) + t.up * (ny * tan));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float nx, ny;
			if (orthographic)
			{
				nx = d.x / (orthographicSize * aspect);
				ny = d.y / orthographicSize;
			}
			else
			{
				float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
				nx = d.x / (d.z * tan * aspect);
				ny = d.y / (d.z * tan);
			}
			return new Vector3((nx + 1f) / 2f * Screen.width, (ny + 1f) / 2f * Screen.height, d.z);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed sizes, changed only by internal code, unlike Unity, which reports the actual
		/// window or display size.
		/// </summary>
		public static int width { get; internal set; } = 720;
		public static int height { get; internal set; } = 1280;
		public static bool fullScreen = true;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class ScreenCapture
	{
		/// <summary>Writes a blank PNG of the screen's size times superSize; a relative name goes to the persistent data folder.</summary>
		public static void CaptureScreenshot(string filename, int superSize = 1)
		{
			string path = Path.IsPathRooted(filename) ? filename : Path.Combine(Application.persistentDataPath, filename);
			// The file is written at once here, unlike Unity, which captures the rendered frame at
			// the end of the frame and writes it later.
			File.WriteAllBytes(path, Png.Blank(Screen.width * superSize, Screen.height * superSize));
		}
	}

	static class Png
	{
		static readonly uint[] table = MakeTable();

		static uint[] MakeTable()
		{
			uint[] t = new uint[256];
			for (uint n = 0; n < 256; n++)
			{
				uint c = n;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
				t[n] = c;
			}
			return t;
		}

		internal static byte[] Blank(int width, int height)
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] header = new byte[13];
			Put(header, 0, width);
			Put(header, 4, height);
			header[8] = 8;
			Chunk(png, "IHDR", header);
			MemoryStream pixels = new MemoryStream();
			using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Fastest, true))
			{
				byte[] row = new byte[width + 1];
				for (int y = 0; y < height; y++) z.Write(row);
			}
			Chunk(png, "IDAT", pixels.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Put(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			Put(head, 0, data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			uint crc = 0xFFFFFFFFu;
			for (int i = 4; i < 8; i++) crc = table[(crc ^ head[i]) & 0xFF] ^ (crc >> 8);
			foreach (byte b in data) crc = table[(crc ^ b) & 0xFF] ^ (crc >> 8);
			byte[] tail = new byte[4];
			Put(tail, 0, (int)~crc);
			s.Write(head);
			s.Write(data);
			s.Write(tail);
		}
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>Reads a PNG's size from its header; the pixels are not kept.</summary>
		public bool LoadImage(byte[] data)
		{
			// Only PNG data is accepted here, so JPG data gives false, unlike Unity, which loads
			// JPG as well.
			if (data == null || data.Length < 24 || data[0] != 137 || data[1] != 80) return false;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}

	public class Sprite : Object { }

	public class TextAsset : Object
	{
		public TextAsset() : this("") { }
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public class AsyncOperation : YieldInstruction { }

	public static class Resources
	{
		/// <summary>
		/// Nothing is unloaded, and the returned operation carries no progress.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	/// <summary>A controller asset: the host lists each state's exit transition, taken when the state's normalized time reaches 1.</summary>
	public class RuntimeAnimatorController : Object
	{
		public readonly Dictionary<string, string> exitTransitions = new Dictionary<string, string>();
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController;
		internal string state = "";
		internal float time;

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			if (!float.IsNegativeInfinity(normalizedTime)) time = normalizedTime;
			else if (stateName != state) time = 0f;
			state = stateName;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state, time); }

		internal void Advance(float deltaTime)
		{
			time += speed * deltaTime;
			string next;
			if (time >= 1f && runtimeAnimatorController != null && runtimeAnimatorController.exitTransitions.TryGetValue(state, out next))
			{
				state = next;
				time -= 1f;
			}
		}

		/// <summary>
		/// Empty here, unlike Unity, which leaves the recorder's playback mode.
		/// </summary>
		public void StopPlayback() { }
	}

	public struct AnimatorStateInfo
	{
		readonly string name;
		readonly float time;
		internal AnimatorStateInfo(string name, float time)
		{
			this.name = name;
			this.time = time;
		}
		public float normalizedTime { get { return time; } }
		/// <summary>
		/// Only the bare state name matches here, unlike Unity, which also accepts the name with
		/// its layer in front.
		/// </summary>
		public bool IsName(string stateName) { return name == stateName; }
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

// Stand-in for UnityEngine's animation, audio, rendering, Android bridge and WWW (not Unity's
// code). The art is missing: clips, materials and textures only hold their values.
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string m_Name;
		public float normalizedTime;
		public bool IsName(string name) { return m_Name == name || (m_Name != null && m_Name.EndsWith("." + name)); }
	}

	// Play and CrossFade set the current state; every clip lasts 1 s.
	public class Animator : Behaviour
	{
		[NonSerialized] string m_State;
		[NonSerialized] float m_Since;
		public float speed = 1f;

		public void Play(string stateName) { Play(stateName, -1, 0f); }
		public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
		public void Play(string stateName, int layer, float normalizedTime) { m_State = stateName; m_Since = Time.time - normalizedTime; }
		public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
		public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName); }
		public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Play(stateName, layer, normalizedTime); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { m_Name = m_State, normalizedTime = (Time.time - m_Since) * speed };
		}
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool mute;
		[NonSerialized] float m_Until = -1f;

		public bool isPlaying { get { return clip != null && (loop ? m_Until >= 0f : Time.realtimeSinceStartup < m_Until); } }
		public void Play() { m_Until = Time.realtimeSinceStartup + (clip == null ? 0f : clip.length); }
		public void Stop() { m_Until = -1f; }
		/// <summary>
		/// Here Pause is the same as Stop; in Unity, Pause keeps the position and UnPause goes on
		/// from it.
		/// </summary>
		public void Pause() { Stop(); }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			// Unlike Unity, a one-shot fills clip when none is set, so isPlaying reports it.
			// volumeScale is ignored.
			if (this.clip == null) this.clip = clip;
			m_Until = Math.Max(m_Until, Time.realtimeSinceStartup + clip.length);
		}
	}

	public class Texture : Object { }
	public class Texture2D : Texture
	{
		/// <summary>
		/// The size is dropped here, while a Unity texture keeps its width and height.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public int renderQueue = 2000;
		public Texture mainTexture;
		internal Material() { }
		public Material(Material source) { color = source.color; renderQueue = source.renderQueue; mainTexture = source.mainTexture; }
		/// <summary>
		/// The property name is ignored here and every texture goes to mainTexture; Unity sets only
		/// the named property.
		/// </summary>
		public void SetTexture(string propertyName, Texture texture) { mainTexture = texture; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		[NonSerialized] bool m_Playing;
		public bool isPlaying { get { return m_Playing; } }
		public void Play() { m_Playing = true; }
		public void Stop() { m_Playing = false; }
	}

	// The Android activity and its billing SDK: a call is printed and nothing more; no payment
	// is ever reported.
	public class AndroidJavaObject : IDisposable
	{
		internal string m_ClassName;
		public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }
		public void Call(string methodName, params object[] args)
		{
			Host.Print("[AndroidJavaObject.Call] " + m_ClassName + "." + methodName + "(" + string.Join(", ", args.Select(a => a == null ? "null" : a.ToString())) + ")");
		}
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
		public FieldType GetStatic<FieldType>(string fieldName)
		{
			if (typeof(FieldType) == typeof(AndroidJavaObject)) return (FieldType)(object)new AndroidJavaObject(m_ClassName + "." + fieldName);
			return default(FieldType);
		}
	}

	// A real HTTP GET of its URL; a coroutine that yields it waits until it is done.
	public class WWW : IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<string> m_Task;
		public readonly string url;

		public WWW(string url)
		{
			this.url = url;
			m_Task = Task.Run(async () =>
			{
				using (HttpResponseMessage r = await s_Client.GetAsync(url))
				{
					r.EnsureSuccessStatusCode();
					return await r.Content.ReadAsStringAsync();
				}
			});
		}

		public bool isDone { get { return m_Task.IsCompleted; } }
		// The host steps frames faster than the network answers: a waiting coroutine blocks on it.
		internal void WaitDone() { try { m_Task.Wait(); } catch (AggregateException) { } }
		public string text { get { return m_Task.IsCompletedSuccessfully ? m_Task.Result : ""; } }
		public string error
		{
			get
			{
				if (!m_Task.IsCompleted || m_Task.IsCompletedSuccessfully) return null;
				Exception e = m_Task.Exception == null ? null : m_Task.Exception.GetBaseException();
				return e == null ? "canceled" : e.Message;
			}
		}
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
		public void Dispose() { }
	}
}

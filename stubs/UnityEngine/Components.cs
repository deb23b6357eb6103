/*
 * Stand-in for the Unity engine's built-in components and assets (not the engine): BoxCollider,
 * MeshRenderer, AudioSource, AudioClip, Animator, Camera, RectTransform, Texture2D, Sprite and the
 * inspector attributes, with only the members src/ calls.
 */
using System;
using System.Linq;

namespace UnityEngine
{
	public class BoxCollider : Component
	{
		public bool enabled = true;
		public Vector3 size = Vector3.one;
		public Vector3 center;
		public Bounds bounds
		{
			get
			{
				Vector3 s = Vector3.Scale(size, transform.lossyScale);
				return new Bounds(transform.position + center, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public class MeshRenderer : Component
	{
		public bool enabled = true;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public bool mute;
		public AudioClip clip;
		public void Play() => Host.Print("Play " + name);
		public void PlayOneShot(AudioClip sound) => Host.Print("PlayOneShot " + sound?.name);
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Host.Print("PlayClipAtPoint " + clip?.name);
	}

	public class Animator : Behaviour
	{
		/// <summary>The state last asked for by Play.</summary>
		public string state;
		/// <summary>
		/// Only records the state name and ignores the layer and normalized time, unlike Unity,
		/// which uses them.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
		/// <summary>
		/// Returns the point unchanged in this stub, unlike Unity, which projects it through the
		/// camera.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position) => position;
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
	}

	public class RectTransform : Component
	{
		public Vector2 anchoredPosition;
	}

	public class Texture2D : Object
	{
		public readonly byte[] bytes;
		internal Texture2D(byte[] bytes) { this.bytes = bytes; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
	public class HideInInspector : Attribute { }
}

// Stand-in for the Unity engine (UnityEngine), a host that is not rebuilt here: devices, renderers and
// the immediate-mode GUI keep plain values, and the attributes the scripts carry.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		public int nameHash;
		public float normalizedTime;
	}

	public class Animator : Behaviour
	{
		readonly HashSet<string> triggers = new HashSet<string>();
		AnimatorStateInfo _current;

		public float speed = 1;

		// A stable hash (FNV-1a).
		public static int StringToHash(string name)
		{
			uint hash = 2166136261;
			foreach (char c in name) hash = (hash ^ c) * 16777619;
			return (int)hash;
		}

		// The state becomes current at once.
		public void CrossFade(int stateNameHash, float transitionDuration, int layer = -1, float normalizedTime = 0)
		{
			_current = new AnimatorStateInfo { nameHash = stateNameHash, normalizedTime = normalizedTime };
		}

		/// <summary>
		/// normalizedTime stays at the value CrossFade was given, because nothing advances it in
		/// this stub, unlike Unity, where it grows as the state plays.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return _current; }
		public void SetTrigger(string name) { triggers.Add(name); }
		public void ResetTrigger(string name) { triggers.Remove(name); }
		public bool GetBool(string name) { return triggers.Contains(name); }
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public static Texture2D whiteTexture { get; } = new Texture2D { width = 4, height = 4 };
	}

	// After Play it delivers frames of the size asked for.
	public class WebCamTexture : Texture
	{
		int _playFrame = -1;

		public WebCamTexture(int requestedWidth, int requestedHeight, int requestedFPS)
		{
			width = requestedWidth;
			height = requestedHeight;
		}

		public bool isPlaying { get { return _playFrame >= 0; } }
		public bool didUpdateThisFrame { get { return isPlaying && Time.frameCount > _playFrame; } }
		public void Play() { _playFrame = Time.frameCount; }
		public void Stop() { _playFrame = -1; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Matrix4x4> matrices = new Dictionary<string, Matrix4x4>();

		public int renderQueue { get; set; } = 2000;
		public Texture mainTexture { get; set; }

		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 v; offsets.TryGetValue(propertyName, out v); return v; }
		public void SetMatrix(string propertyName, Matrix4x4 matrix) { matrices[propertyName] = matrix; }
		public Matrix4x4 GetMatrix(string propertyName) { Matrix4x4 m; matrices.TryGetValue(propertyName, out m); return m; }
	}

	public class Renderer : Behaviour
	{
		public Material[] sharedMaterials { get; set; } = { new Material() };
		public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
		public Material sharedMaterial { get { return sharedMaterials[0]; } set { sharedMaterials[0] = value; } }
		/// <summary>
		/// In this stub, reading material gives the shared material itself, unlike Unity, which
		/// first makes a copy for this renderer, so here a change reaches every renderer that
		/// shares it.
		/// </summary>
		public Material material { get { return sharedMaterials[0]; } set { sharedMaterials[0] = value; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
	}

	public class Collider : Behaviour { }
	public class BoxCollider : Collider { }

	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60;
		public Matrix4x4 projectionMatrix { get; set; }

		// The first enabled camera.
		public static Camera main
		{
			// No tag is checked in this stub, unlike Unity, which takes only a camera tagged
			// MainCamera.
			get
			{
				return Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components)
					.OfType<Camera>().FirstOrDefault(c => c.enabled);
			}
		}

		public static Camera mainCamera { get { return main; } }
	}

	/// <summary>What OnGUI drew in the frame, for the host to read.</summary>
	public struct GUIDrawing
	{
		public Rect position;
		public Color color;
	}

	public static class GUI
	{
		public static readonly List<GUIDrawing> drawn = new List<GUIDrawing>();

		public static Color color { get; set; } = Color.white;
		public static int depth { get; set; }

		public static void DrawTexture(Rect position, Texture image) { drawn.Add(new GUIDrawing { position = position, color = color }); }
	}

	/// <summary>Button(text) is true in the frame when the host clicks that text.</summary>
	public static class GUILayout
	{
		public static readonly List<string> labels = new List<string>();

		public static string clicked { get; set; }

		public static bool Button(string text) { labels.Add(text); return text == clicked; }
		public static void Label(string text) { labels.Add(text); }
		public static Vector2 BeginScrollView(Vector2 scrollPosition) { return scrollPosition; }
		public static void EndScrollView() { }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		/// <summary>
		/// This stub drops min and max, unlike Unity's attribute, which keeps them as fields.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}

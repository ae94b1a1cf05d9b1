// Stand-in for the Unity engine's media, GUI (with UnityEngine.UI's Text), camera and terrain: nothing is drawn or played; each
// keeps its state so that a run can read it. Only the members the scripts and the host's part call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		/// <summary>A blank clip of lengthSamples at frequency, as the placeholders are.</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
			=> new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float pitch = 1;

		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;

		public void Stop() => isPlaying = false;

		public void PlayOneShot(AudioClip oneShot) { }
	}

	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		string playing;

		public bool Play(string animation)
		{
			playing = animation;
			return true;
		}

		public bool IsPlaying(string animation) => playing == animation;
	}

	public enum WrapMode { Default, Once }

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) => bools[name] = value;

		public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;

		public void Stop() => isPlaying = false;

		public void Clear() { }
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Vector2 mainTextureOffset;

		public void SetTextureOffset(string name, Vector2 offset) => offsets[name] = offset;

		public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out var v) ? v : default;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		readonly Vector3[] positions = new Vector3[2];
		public float startWidth, endWidth;

		public void SetPosition(int index, Vector3 position) => positions[index] = position;

		public Vector3 GetPosition(int index) => positions[index];

		public void SetWidth(float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static void DrawTexture(Rect position, Texture image) => Engine.Drawn.Add((position, image, matrix.rotation));
	}

	public static class GUIUtility
	{
		/// <summary>Turns the GUI matrix by angle degrees about the pivot.</summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			var pivot = new Vector3(pivotPoint.x, pivotPoint.y);
			var turn = Quaternion.Euler(0, 0, angle);
			GUI.matrix = Matrix4x4.TRS(pivot - turn * pivot, turn, Vector3.one) * GUI.matrix;
		}
	}

	public static class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture texture) => GUI.DrawTexture(screenRect, texture);
	}

	public class Event
	{
		public EventType type;

		/// <summary>OnGUI is called once a frame, for the Repaint event.</summary>
		public static Event current { get; } = new Event { type = EventType.Repaint };
	}

	public enum EventType { Repaint }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public int pixelWidth => 800;
		public int pixelHeight => 600;

		/// <summary>A perspective projection from the camera's transform: x and y from 0 to 1 across the view, z the distance ahead.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			var p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			var h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * p.z;
			var w = h * pixelWidth / pixelHeight;
			return new Vector3(0.5f + p.x / w / 2, 0.5f + p.y / h / 2, p.z);
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public int[] triangles;
		public Vector2[] uv;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData;

		public void Flush() { }
	}

	/// <summary>A square heightmap of heights from 0 to 1, scaled by size.</summary>
	public class TerrainData : Object
	{
		float[,] heights = new float[1, 1];
		public Vector3 size = Vector3.one;

		public int heightmapResolution
		{
			get => heights.GetLength(0);
			set => heights = new float[value, value];
		}

		/// <summary>Heights are indexed [y, x], from the point (xBase, yBase).</summary>
		public void SetHeights(int xBase, int yBase, float[,] values)
		{
			for (int y = 0; y < values.GetLength(0); y++)
				for (int x = 0; x < values.GetLength(1); x++) heights[yBase + y, xBase + x] = values[y, x];
		}

		public float GetHeight(int x, int y) => heights[y, x] * size.y;

		/// <summary>The height at (x, y) given from 0 to 1 across the terrain, between the four samples around it.</summary>
		public float GetInterpolatedHeight(float x, float y)
		{
			var last = heightmapResolution - 1;
			var fx = Mathf.Clamp(x, 0, 1) * last;
			var fy = Mathf.Clamp(y, 0, 1) * last;
			int x0 = Math.Min((int)fx, last - 1), y0 = Math.Min((int)fy, last - 1);
			if (last == 0) return GetHeight(0, 0);
			var bottom = Mathf.Lerp(GetHeight(x0, y0), GetHeight(x0 + 1, y0), fx - x0);
			var top = Mathf.Lerp(GetHeight(x0, y0 + 1), GetHeight(x0 + 1, y0 + 1), fx - x0);
			return Mathf.Lerp(bottom, top, fy - y0);
		}

		public Vector3 GetInterpolatedNormal(float x, float y)
		{
			var e = 1f / Math.Max(1, heightmapResolution - 1);
			var dx = (GetInterpolatedHeight(x + e, y) - GetInterpolatedHeight(x - e, y)) / (2 * e * size.x);
			var dz = (GetInterpolatedHeight(x, y + e) - GetInterpolatedHeight(x, y - e)) / (2 * e * size.z);
			return new Vector3(-dx, 1, -dz).normalized;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}
}

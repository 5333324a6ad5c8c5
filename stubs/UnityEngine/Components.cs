// Stand-in for the Unity engine's built-in components (camera, animator, renderers, sprites,
// 2D physics, particles) and for Resources. Nothing is drawn: each keeps what it was told, so
// that it can be read back.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public int cullingMask = -1;

		public static Camera main {
			get {
				foreach (GameObject go in Player.objects)
					if (go.GetComponent<Camera>() is Camera cam && cam.Live) return cam;
				return null;
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 at = transform.position;
			return new Vector3(at.x + (position.x - Screen.width / 2f) * unit, at.y + (position.y - Screen.height / 2f) * unit, position.z);
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		// The state last played.
		public string state;

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0; }
		public void Play(string stateName, int layer = -1, float normalizedTime = 0) { state = stateName; }
	}

	public class Renderer : Component
	{
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public virtual Bounds bounds { get { return new Bounds(transform.position, new Vector3(0, 0, 0)); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;

		public override Bounds bounds {
			get {
				Vector3 size = sprite ? sprite.bounds.size : new Vector3(0, 0, 0);
				Vector3 scale = transform.localScale;
				return new Bounds(transform.position, new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), Math.Abs(size.z * scale.z)));
			}
		}
	}

	public class Sprite : Object
	{
		public Bounds bounds;

		// An image of that many pixels, at 100 pixels a unit.
		public Sprite(string name, int width, int height)
		{
			this.name = name;
			bounds = new Bounds(new Vector3(0, 0, 0), new Vector3(width / 100f, height / 100f, 0));
		}
	}

	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[2];
		public float startWidth, endWidth;

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public class BoxCollider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public struct RaycastHit2D
	{
		public Transform transform;
		public static implicit operator bool(RaycastHit2D hit) { return hit.transform; }
	}

	public static class Physics2D
	{
		// The first enabled collider whose box, at its object's position and scale, holds the point.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			foreach (GameObject go in Player.objects)
				foreach (Component c in go.components)
					if (c is BoxCollider2D box && box.Live) {
						Transform t = box.transform;
						if (Math.Abs(origin.x - t.position.x) <= Math.Abs(box.size.x * t.localScale.x) / 2 && Math.Abs(origin.y - t.position.y) <= Math.Abs(box.size.y * t.localScale.y) / 2)
							return new RaycastHit2D { transform = t };
					}
			return new RaycastHit2D();
		}
	}

	public class ParticleSystem : Component
	{
		public float duration = 1;
		float startTime;

		void OnEnable() { startTime = Time.time; }

		// Alive for its duration from when its object was made or enabled.
		public bool IsAlive(bool withChildren) { return Time.time - startTime < duration; }
	}

	public static class Resources
	{
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// Host hook: a prefab handed in under a path; it leaves the running scene.
		public static void Add(string path, GameObject prefab)
		{
			assets[path] = prefab;
			Leave(prefab);
		}

		static void Leave(GameObject go)
		{
			Player.objects.Remove(go);
			foreach (Transform child in go.transform.children) Leave(child.gameObject);
		}

		public static Object Load(string path)
		{
			return assets.TryGetValue(path, out Object asset) ? asset : null;
		}

		// A sprite from Resources/<path>.png beside the program, sized from the PNG header.
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (assets.TryGetValue(path, out Object asset)) return asset;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			if (systemTypeInstance != typeof(Sprite) || !File.Exists(file)) return null;
			byte[] head = new byte[24];
			using (FileStream stream = File.OpenRead(file)) stream.ReadExactly(head, 0, 24);
			Sprite sprite = new Sprite(Path.GetFileName(path), head[16] << 24 | head[17] << 16 | head[18] << 8 | head[19], head[20] << 24 | head[21] << 16 | head[22] << 8 | head[23]);
			assets[path] = sprite;
			return sprite;
		}
	}
}

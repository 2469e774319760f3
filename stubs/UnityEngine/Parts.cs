// Engine stand-in: renderers, meshes, materials, sprites, textures, lights and sound. Nothing is
// drawn or heard; each holds its values, a playing sound's time advances, a sprite has a size.
using System.Collections.Generic;

namespace UnityEngine {

	public class Texture : Object { }

	public class Sprite : Object {
		public Vector2 size;
		public Sprite (string name, float width, float height) { this.name = name; size = new Vector2 (width, height); }
	}

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public Color[] colors = new Color[0];
	}

	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
		public int renderQueue = 2000;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public int sortingOrder;
		public Material material;

		/// <summary>A world box around what it draws: a sprite's size through its transform.</summary>
		public Bounds bounds {
			get {
				Vector2 size = this is SpriteRenderer s && s.sprite != null ? s.sprite.size : new Vector2 (0, 0);
				Vector3[] corners = new Vector3[4];
				for (int i = 0; i < 4; i++)
					corners[i] = transform.TransformPoint (new Vector3 (((i & 1) - 0.5f) * size.x, ((i >> 1) - 0.5f) * size.y, 0));
				return Bounds.Around (corners);
			}
		}
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	public class Light : Behaviour {
		public float intensity = 1f;
	}

	public class AudioClip : Object {
		public float length;
		public AudioClip (string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour {
		static readonly List<AudioSource> playing = new List<AudioSource> ();

		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		/// <summary>Seconds into the clip; advances while playing.</summary>
		public float time;
		public bool isPlaying;

		public void Play () {
			if (isPlaying) time = 0;
			isPlaying = clip != null;
			if (isPlaying && !playing.Contains (this)) playing.Add (this);
		}

		public void Stop () {
			isPlaying = false;
			time = 0;
			playing.Remove (this);
		}

		public void PlayOneShot (AudioClip clip, float volumeScale) { }

		internal static void Advance (float dt) {
			foreach (AudioSource s in playing.ToArray ()) {
				if (s.destroyed || !s.isPlaying) { playing.Remove (s); continue; }
				s.time += dt * s.pitch;
				if (s.time >= s.clip.length) s.Stop ();
			}
		}
	}
}

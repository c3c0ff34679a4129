// Stands in for the Unity engine (part 9): renderers, colliders, camera, particles, audio and assets, holders of their values.
namespace UnityEngine
{
	/// <summary>
	/// Draws an object (nothing is drawn here). Its bounds are a box of <see cref="size"/> around the position.
	/// </summary>
	public class Renderer : Component
	{
		/// <summary>Whether it would draw.</summary>
		public bool enabled { get; set; } = true;

		/// <summary>Stand-in extra: the box size the bounds use (default 1,1,1).</summary>
		public Vector3 size = new Vector3(1, 1, 1);

		/// <summary>Box of <see cref="size"/> centred on the world position.</summary>
		public Bounds bounds { get { return new Bounds(transform.position, size); } }

		/// <summary>Draw order.</summary>
		public int sortingOrder { get; set; }
	}

	/// <summary>
	/// Draws a sprite with a tint.
	/// </summary>
	public sealed class SpriteRenderer : Renderer
	{
		/// <summary>The sprite shown.</summary>
		public Sprite sprite { get; set; }

		/// <summary>Tint (white by default).</summary>
		public Color color { get; set; } = new Color(1, 1, 1, 1);
	}

	/// <summary>
	/// A 3D collider box: what scene taps hit.
	/// </summary>
	public class Collider : Component
	{
		/// <summary>Whether ray tests see it.</summary>
		public bool enabled { get; set; } = true;

		/// <summary>Stand-in extra: box size around the position (default 1,1,1).</summary>
		public Vector3 size = new Vector3(1, 1, 1);
	}

	/// <summary>
	/// A 2D collider box (the UI's); enabled comes from Behaviour.
	/// </summary>
	public class Collider2D : Behaviour
	{
		/// <summary>Stand-in extra: box size around the position (default 1,1,1).</summary>
		public Vector3 size = new Vector3(1, 1, 1);
	}

	/// <summary>
	/// The camera. Screen and world map one to one.
	/// </summary>
	public class Camera : Behaviour
	{
		/// <summary>The first enabled camera active in the hierarchy on an object tagged "MainCamera", else null.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject g in EngineLoop.objects)
				{
					if (g.tag != "MainCamera" || !g.activeInHierarchy) continue;
					if (g.FindComponent(typeof(Camera)) is Camera cam && cam.enabled) return cam;
				}
				return null;
			}
		}

		/// <summary>The same point (z kept).</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }

		/// <summary>The same point (z kept).</summary>
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }

		/// <summary>A ray at that screen x and y.</summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(position); }
	}

	/// <summary>
	/// A particle effect (nothing is drawn). Needs a Renderer, as Unity's comes with one.
	/// </summary>
	[RequireComponent(typeof(Renderer))]
	public class ParticleSystem : Component
	{
		/// <summary>Colour of new particles.</summary>
		public Color startColor { get; set; } = new Color(1, 1, 1, 1);

		/// <summary>Life of a particle in seconds (Unity's default 5).</summary>
		public float startLifetime { get; set; } = 5f;

		/// <summary>Would start emitting; nothing happens.</summary>
		public void Play() { }
	}

	/// <summary>
	/// Plays an audio clip (nothing is heard): keeps the clip, loop, volume and playing state.
	/// </summary>
	public class AudioSource : Behaviour
	{
		/// <summary>The clip.</summary>
		public AudioClip clip { get; set; }

		/// <summary>Repeat the clip.</summary>
		public bool loop { get; set; }

		/// <summary>Volume 0..1.</summary>
		public float volume { get; set; } = 1f;

		/// <summary>True between Play and Stop or Pause.</summary>
		public bool isPlaying { get; private set; }

		/// <summary>Starts playing.</summary>
		public void Play() { isPlaying = true; }

		/// <summary>Stops playing.</summary>
		public void Stop() { isPlaying = false; }

		/// <summary>Pauses.</summary>
		public void Pause() { isPlaying = false; }
	}

	/// <summary>
	/// A sound asset (name only).
	/// </summary>
	public class AudioClip : Object
	{
	}

	/// <summary>
	/// A picture asset (name only).
	/// </summary>
	public class Sprite : Object
	{
	}
}

// Stands in for the Unity engine (part 7): Input, Touch, Time and Screen, fed by EngineLoop.
namespace UnityEngine
{
	/// <summary>
	/// The pointer as the host set it for this frame (EngineLoop.SetPointer): one touch and the mouse.
	/// </summary>
	public static class Input
	{
		/// <summary>1 while the host's pointer is set for this frame, else 0.</summary>
		public static int touchCount { get { return EngineLoop.pointerSet ? 1 : 0; } }

		/// <summary>The frame's touch (position and phase).</summary>
		public static Touch GetTouch(int index)
		{
			return new Touch(new Vector2(EngineLoop.pointerPos.x, EngineLoop.pointerPos.y), EngineLoop.pointerPhase);
		}

		/// <summary>The pointer position (the last one set stays after its frame).</summary>
		public static Vector3 mousePosition { get { return EngineLoop.pointerPos; } }

		/// <summary>True in the frame the pointer goes down (phase Began), button 0 only.</summary>
		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && EngineLoop.pointerSet && EngineLoop.pointerPhase == TouchPhase.Began;
		}
	}

	/// <summary>
	/// One finger on the screen.
	/// </summary>
	public struct Touch
	{
		internal Touch(Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }

		/// <summary>Screen position.</summary>
		public Vector2 position { get; }

		/// <summary>Phase of the touch in this frame.</summary>
		public TouchPhase phase { get; }
	}

	/// <summary>
	/// Phase of a touch.
	/// </summary>
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled,
	}

	/// <summary>
	/// The simulated clock.
	/// </summary>
	public static class Time
	{
		/// <summary>Seconds per frame (EngineLoop.FrameStep).</summary>
		public static float deltaTime { get { return EngineLoop.FrameStep; } }

		/// <summary>Simulated seconds since the start (or the last EngineLoop.Reset).</summary>
		public static float time { get { return (float)EngineLoop.clock; } }
	}

	/// <summary>
	/// Screen size in pixels; the host may set it.
	/// </summary>
	public static class Screen
	{
		/// <summary>Width in pixels (default 640).</summary>
		public static int width { get; set; } = 640;

		/// <summary>Height in pixels (default 1136).</summary>
		public static int height { get; set; } = 1136;
	}
}

// Stands in for the Unity engine (part 4): MonoBehaviour, coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Base of scripts. The engine finds Awake, Start, Update, FixedUpdate, OnDestroy and the mouse
	/// messages by reflection (private ones too), so none is declared here.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		/// <summary>Awake has run.</summary>
		[NonSerialized] internal bool awoken;
		/// <summary>Start has run.</summary>
		[NonSerialized] internal bool started;

		/// <summary>Starts a coroutine; it runs at once up to its first yield. On an inactive object it logs an error and returns null.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartRoutine(this, routine, null); }

		/// <summary>Starts the coroutine method of that name (StopCoroutine(name) can stop it).</summary>
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		/// <summary>Starts the coroutine method of that name with one argument.</summary>
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = EngineLoop.FindMessage(GetType(), methodName, value);
			if (m is null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			if (!go.activeInHierarchy) return EngineLoop.StartRoutine(this, null, methodName);
			IEnumerator routine;
			try { routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value }); }
			catch (TargetInvocationException e) { EngineLoop.LogException(e.InnerException); return null; }
			return EngineLoop.StartRoutine(this, routine, methodName);
		}

		/// <summary>Stops this behaviour's coroutines that were started by that method name.</summary>
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in EngineLoop.routines)
				if (ReferenceEquals(c.owner, this) && c.methodName == methodName) c.done = true;
		}

		/// <summary>Calls the method of that name after <paramref name="time"/> seconds (at the earliest next frame).</summary>
		public void Invoke(string methodName, float time) { EngineLoop.QueueInvoke(this, methodName, time); }
	}

	/// <summary>
	/// Base of the values a coroutine yields.
	/// </summary>
	public class YieldInstruction
	{
	}

	/// <summary>
	/// Waits that many seconds of the simulated clock.
	/// </summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		/// <summary>The wait in seconds.</summary>
		internal readonly float seconds;

		/// <summary>A wait of that many seconds.</summary>
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// A running coroutine: a stack of enumerators (nested ones on top) and what it waits for.
	/// Yielding it waits until it ends.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		/// <summary>What the last yield gave (null, WaitForSeconds, WWW, ...).</summary>
		internal object waitFor;
		/// <summary>True while it waits for another coroutine (which resumes it when it ends).</summary>
		internal bool waitingOnRoutine;
		/// <summary>Clock time at which a WaitForSeconds ends.</summary>
		internal double wakeAt;
		/// <summary>Frame of the last yield; the coroutine resumes in a later frame.</summary>
		internal int yieldFrame;
		/// <summary>Ended or stopped.</summary>
		internal bool done;
		/// <summary>Coroutines that yielded this one.</summary>
		internal readonly List<Coroutine> waiters = new List<Coroutine>();

		internal Coroutine() { }
	}
}

// Stand-in for ActTransmission's DataTransmission (sends logs to the game's log server).
// Nothing is sent: the coroutine prints what would be sent and ends.
using System;
using System.Collections;

namespace ActTransmission
{
	/// <summary>Log sending. Prints "[log-server] name value" instead of sending.</summary>
	public static class DataTransmission
	{
		/// <summary>Coroutine that would send the value; prints it and ends at once.</summary>
		public static IEnumerator LogToServer(bool isdebug, PostData data)
		{
			Console.WriteLine(string.Format("[log-server] {0} {1}", data.name, data.value));
			yield break;
		}
	}
}

// Stand-in for ActTransmission's PostData (one name/value pair for the game's log server).

namespace ActTransmission
{
	/// <summary>One value to log: a name and a number.</summary>
	public class PostData
	{
		/// <summary>Name of the value.</summary>
		internal readonly string name;
		/// <summary>The value.</summary>
		internal readonly int value;

		/// <summary>A value to log under that name.</summary>
		public PostData(string name, int value)
		{
			this.name = name;
			this.value = value;
		}
	}
}

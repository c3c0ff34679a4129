// Stand-in for PublicMethod (the maker's shared helpers); only StringBuild is used.
using System.Text;

/// <summary>Shared helpers.</summary>
public static class PublicMethod
{
	/// <summary>Joins the arguments' texts in order (null adds nothing).</summary>
	public static string StringBuild(params object[] args)
	{
		StringBuilder sb = new StringBuilder();
		if (args != null) {
			foreach (object arg in args) {
				sb.Append(arg);
			}
		}
		return sb.ToString();
	}
}

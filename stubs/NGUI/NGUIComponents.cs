// Helper of the NGUI stand-in (no NGUI counterpart): finds a component already on an object
// without the engine stand-in adding a blank one to a placeholder.
using UnityEngine;

/// <summary>Component look-up that never adds: a tween drives only what its object already has.</summary>
internal static class NGUIComponents
{
	/// <summary>The first T on go, or null (GetComponents never adds to a placeholder).</summary>
	public static T Existing<T>(GameObject go) where T : Component
	{
		T[] found = go.GetComponents<T>();
		return found.Length > 0 ? found[0] : null;
	}
}

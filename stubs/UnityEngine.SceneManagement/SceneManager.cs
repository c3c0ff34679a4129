// Stands in for the Unity engine (part 15): UnityEngine.SceneManagement.SceneManager.
namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Scene loading.
	/// </summary>
	public static class SceneManager
	{
		/// <summary>Loads the scene at the end of the frame (see EngineLoop.SceneLoader).</summary>
		public static void LoadScene(string sceneName) { EngineLoop.LoadScene(sceneName); }
	}
}

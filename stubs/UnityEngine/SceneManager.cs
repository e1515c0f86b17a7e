// Stand-in for UnityEngine.SceneManagement: scenes are built by the host's registered builders
// (Engine.RegisterScene); LoadScene switches at the end of the frame, as in Unity.

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// An unknown name throws at once, naming the scene.
		public static void LoadScene(string sceneName)
		{
			Engine.CheckScene(sceneName);
			Engine.s_pendingScene = sceneName;
		}
	}
}

// Stand-in for UnityEngine.SceneManagement: scenes are built by the host's registered builders
// (Engine.RegisterScene); LoadScene switches at the end of the frame, as in Unity.

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get { return -1; } }
		public bool isLoaded { get { return true; } }
		public bool IsValid() { return true; }
		public GameObject[] GetRootGameObjects() { return Engine.Roots().FindAll(g => !g.m_ddol).ToArray(); }
	}

	public static class SceneManager
	{
		// An unknown name throws at once, naming the scene.
		public static void LoadScene(string sceneName)
		{
			Engine.CheckScene(sceneName);
			Engine.s_pendingScene = sceneName;
		}
		public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadScene(sceneName); }
		public static Scene GetActiveScene() { return new Scene { name = Engine.s_sceneName }; }
		public static int sceneCount { get { return 1; } }
	}
}

using UnityEngine;
using UnityEngine.SceneManagement;

// 9_SnLoading: CGameMgr.NextSceneName 씬으로 넘어간다.
public class CLoadingScene : MonoBehaviour
{
	void Start()
	{
		// NextSceneName must be set before this scene is loaded.
		SceneManager.LoadScene( CSingletonObj<CGameMgr>.Inst.NextSceneName );
	}
}

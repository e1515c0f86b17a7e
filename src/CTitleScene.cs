/*
 * Title screen that initializes the asset and game managers if they are not yet installed, then
 * loads the 2_SnMain scene when the enter button is clicked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CTitleScene : MonoBehaviour
{
	[SerializeField] Transform	m_BtnEnter;	

	void Awake () 
	{
		if( CSingletonObj<CAssMgr>.Inst.IsInstalled == false )
		{
			CSingletonObj<CAssMgr>.Inst.Initialize();
		}

		if( CSingletonObj<CGameMgr>.Inst.IsInstalled == false )
		{
			CSingletonObj<CGameMgr>.Inst.Initialize();
		}

		_DEF.SetBtnListener( m_BtnEnter.gameObject, ClickStart );
	}
	
	void ClickStart( GameObject go )
	{
		SceneManager.LoadScene( "2_SnMain" );
	}

}

using UnityEngine;
using UnityEngine.SceneManagement;

public class CLogoScene : MonoBehaviour
{
	public UISprite _Logo;
	public UISprite m_sprThaiLogo;
	float _fAlpha = 1.0f;

	void Awake()
	{
		CSingleton<CMasterControl>.Inst.Initialize();
		
		m_sprThaiLogo.gameObject.SetActive( false) ;
		_Logo.gameObject.SetActive( false );
		_Logo.gameObject.SetActive( true );
		m_sprThaiLogo.gameObject.SetActive( false );
		
		// Invoke finds DorraRaLogo by name, so renaming that method silently stops the title
		// scene from loading 1.5 seconds after the logo shows.
		this.Invoke( "DorraRaLogo", 1.5f);
	}
	
	void ThaiLogo()
	{
		m_sprThaiLogo.gameObject.SetActive( false );
		_Logo.gameObject.SetActive( true );
		this.Invoke( "DorraRaLogo", 1.5f);
	}
	
	void DorraRaLogo()
	{
		SceneManager.LoadScene( "1_SnTitle" );
	}

	public string GetLocaleCode()
	{
		string code = Application.systemLanguage.ToString();
		return code;
	}
}

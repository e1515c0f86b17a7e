// Stand-in for Google Play Games' PlayGamesPlatform: Activate makes it Social.Active, and its
// sign-in is the stand-in sign-in of UnityEngine's Social (the player named by PLAY_GAMES_USER).
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform s_Instance;
		ISocialPlatform m_SignIn;

		public static PlayGamesPlatform Activate()
		{
			if (s_Instance == null) s_Instance = new PlayGamesPlatform { m_SignIn = Social.Active };
			Social.Active = s_Instance;
			return s_Instance;
		}

		public ILocalUser localUser { get { return m_SignIn.localUser; } }
	}
}

// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms. The sign-in stand-in signs in
// as the player named by PLAY_GAMES_USER (id and name), and fails when that is empty or unset.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active { get; set; } = new LocalPlatform();
		public static ILocalUser localUser { get { return Active.localUser; } }

		sealed class LocalPlatform : ISocialPlatform
		{
			readonly LocalUser m_user = new LocalUser();
			public ILocalUser localUser { get { return m_user; } }
		}

		sealed class LocalUser : ILocalUser
		{
			public string userName { get; private set; } = "";
			public string id { get; private set; } = "";
			public bool authenticated { get; private set; }
			public void Authenticate(Action<bool> callback)
			{
				string user = Environment.GetEnvironmentVariable("PLAY_GAMES_USER");
				authenticated = !string.IsNullOrEmpty(user);
				id = userName = authenticated ? user : "";
				if (callback != null) callback(authenticated);
			}
		}
	}
}

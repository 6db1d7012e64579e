// Stand-in for Unity's UnityEngine.Social with the Play Games platform behind it: the player is never signed in.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		// Achievement ids reported, in order (a test can check that an id reached the platform).
		public static readonly List<string> Reported = new List<string>();

		public static ILocalUser localUser { get; } = new LocalUser();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Reported.Add(achievementID);
			callback?.Invoke(localUser.authenticated);
		}

		sealed class LocalUser : ILocalUser
		{
			public bool authenticated => false;
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
	}
}

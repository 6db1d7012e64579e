using System.Reflection;
using UnityEngine;

/// <summary>
/// Reports achievements to the game service. Achieve rows 700..749 come in ten groups of five, and
/// row 700 + 5*(N-1) + (M-1) is GPGSIds.achievementN_M.
/// </summary>
public class GameServiceManager : Singleton<GameServiceManager>
{
	public void UnlockAchievement(int num)
	{
		int n = num - 700;
		FieldInfo field = n < 0 ? null : typeof(GPGSIds).GetField(string.Format("achievement{0}_{1}", n / 5 + 1, n % 5 + 1));
		if (field == null)
			return;
		Social.ReportProgress((string)field.GetValue(null), 100.0, (bool success) => { });
	}
}

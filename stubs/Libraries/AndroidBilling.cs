// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaClass/AndroidJavaObject) with the game's payment plugin behind it: every payment stays unpaid.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string name;
		internal AndroidJavaObject(string name) { this.name = name; }

		public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(name + "." + fieldName); }

		// Records the call (e.g. callStartPayment); no store answers, so nothing is paid or granted.
		public void Call(string methodName, params object[] args)
		{
			BillingStandIn.Calls.Add(name + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

// The payment calls the game made (a test can check that a purchase was asked for). Nothing here marks one paid.
public static class BillingStandIn
{
	public static readonly List<string> Calls = new List<string>();
}

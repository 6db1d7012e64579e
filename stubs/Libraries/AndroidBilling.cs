// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaClass/AndroidJavaObject) with the game's payment plugin behind it: every payment stays unpaid.
using System.Collections.Generic;
using System.Net.Http;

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

// For tests only: the one way a purchase becomes paid. It tells the game server stand-in, so the game's
// own payment_restore request picks it up.
public static class BillingStandIn
{
	public static readonly List<string> Calls = new List<string>();

	public static void RecordPaid(string serverUrl, string userId, string productId)
	{
		using var http = new HttpClient();
		var form = new FormUrlEncodedContent(new Dictionary<string, string> { ["cmd"] = "payment_record", ["userid"] = userId, ["product_id"] = productId });
		http.PostAsync(serverUrl, form).GetAwaiter().GetResult().EnsureSuccessStatusCode();
	}
}

// Stand-in for Unity's WWW and WWWForm (engine not available here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(30) };
		volatile bool done;
		byte[] data = new byte[0];

		readonly string url;
		public bool isDone => done;
		public string error { get; private set; }
		public byte[] bytes => done ? data : new byte[0];
		public string text => Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
		public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();
		public override bool keepWaiting => !done;

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			if (url.StartsWith("file://")) { ReadFile(); return; }
			var hs = headers == null ? null : new Dictionary<string, string>(headers);
			Task.Run(() => Send(postData, hs));
		}

		void ReadFile()
		{
			try { data = File.ReadAllBytes(new Uri(url).LocalPath); }
			catch (Exception e) { error = e.Message; }
			done = true;
		}

		async Task Send(byte[] postData, Dictionary<string, string> headers)
		{
			HttpRequestMessage req = null;
			try
			{
				req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (postData != null)
				{
					req.Content = new ByteArrayContent(postData);
					req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				if (headers != null)
					foreach (var h in headers)
					{
						if (req.Content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
						{ req.Content.Headers.Remove(h.Key); req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value); }
						else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				using var res = await client.SendAsync(req);
				data = await res.Content.ReadAsByteArrayAsync();
				responseHeaders["STATUS"] = $"HTTP/{res.Version} {(int)res.StatusCode} {res.ReasonPhrase}";
				foreach (var h in res.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
				foreach (var h in res.Content.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
				if (!res.IsSuccessStatusCode) error = $"{(int)res.StatusCode} {res.ReasonPhrase}";
			}
			catch (Exception e) { error = e.Message; data = new byte[0]; }
			finally { req?.Dispose(); done = true; }
		}

		/// <summary>
		/// This does nothing here, so a request in flight still runs to completion, while Unity's
		/// Dispose aborts it.
		/// </summary>
		public void Dispose() { }
	}

	public class WWWForm
	{
		readonly StringBuilder body = new StringBuilder();
		public byte[] data => Encoding.UTF8.GetBytes(body.ToString());
		public void AddField(string name, string value)
		{
			if (body.Length > 0) body.Append('&');
			body.Append(Uri.EscapeDataString(name)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
		}
	}
}

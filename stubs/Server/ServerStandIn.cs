// Stand-in for the game's web server (clock sync, tunable values, purchase restore, cloud save), on 127.0.0.1 only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace GameServer
{
	public static class ServerStandIn
	{
		static readonly object gate = new object();
		static string baseUrl;
		static readonly Dictionary<string, List<string>> unrestored = new Dictionary<string, List<string>>();
		static readonly Dictionary<string, string> saves = new Dictionary<string, string>();

		public static string Start()
		{
			lock (gate)
			{
				if (baseUrl != null) return baseUrl;
				var listener = new TcpListener(IPAddress.Loopback, 0);
				listener.Start();
				baseUrl = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
				Task.Run(async () =>
				{
					while (true)
					{
						TcpClient client = await listener.AcceptTcpClientAsync();
						_ = Task.Run(() => Serve(client));
					}
				});
				return baseUrl;
			}
		}

		static void Serve(TcpClient client)
		{
			using (client)
			using (NetworkStream stream = client.GetStream())
			{
				try
				{
					var head = new List<byte>();
					while (head.Count < 4 || head[head.Count - 4] != '\r' || head[head.Count - 3] != '\n' || head[head.Count - 2] != '\r' || head[head.Count - 1] != '\n')
					{
						int b = stream.ReadByte();
						if (b < 0) return;
						head.Add((byte)b);
					}
					string[] lines = Encoding.ASCII.GetString(head.ToArray()).Split("\r\n");
					string method = lines[0].Split(' ')[0];
					int length = 0;
					foreach (string line in lines)
						if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
							length = int.Parse(line.Substring(15).Trim());
					byte[] body = new byte[length];
					for (int read = 0; read < length;)
					{
						int n = stream.Read(body, read, length - read);
						if (n <= 0) return;
						read += n;
					}
					string reply = method == "POST" ? Handle(ParseForm(Encoding.UTF8.GetString(body))) : "ok";
					byte[] data = Encoding.UTF8.GetBytes(reply);
					string header = "HTTP/1.1 200 OK\r\nDate: " + DateTime.UtcNow.ToString("r") + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
						+ data.Length + "\r\nConnection: close\r\n\r\n";
					stream.Write(Encoding.ASCII.GetBytes(header));
					stream.Write(data);
				}
				catch (IOException) { }
			}
		}

		static Dictionary<string, string> ParseForm(string body)
		{
			var form = new Dictionary<string, string>();
			foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = pair.IndexOf('=');
				string key = eq < 0 ? pair : pair.Substring(0, eq);
				string value = eq < 0 ? "" : pair.Substring(eq + 1);
				form[Uri.UnescapeDataString(key.Replace('+', ' '))] = Uri.UnescapeDataString(value.Replace('+', ' '));
			}
			return form;
		}

		static string Handle(Dictionary<string, string> form)
		{
			form.TryGetValue("cmd", out string cmd);
			form.TryGetValue("userid", out string user);
			form.TryGetValue("uid", out string uid);
			lock (gate)
			{
				switch (cmd)
				{
					case "public_argument_china":
						return File.ReadAllText(ArgumentFile());
					case "payment_restore":
						var items = new List<Dictionary<string, string>>();
						if (unrestored.Remove(user ?? "", out List<string> paid))
							foreach (string id in paid) items.Add(new Dictionary<string, string> { ["product_id"] = id });
						return JsonSerializer.Serialize(items);
					case "data_save":
						saves[uid ?? ""] = form.TryGetValue("data", out string data) ? data : "";
						return "{\"rollback\":0}";
					case "data_load":
						return saves.TryGetValue(uid ?? "", out string kept) ? JsonSerializer.Serialize(new Dictionary<string, string> { ["data"] = kept }) : "{}";
				}
			}
			return "{}";
		}

		// For tests only (internal, visible to the test project alone): the one way a purchase becomes paid, picked up
		// by the game's own payment_restore request.
		internal static void RecordPaid(string userId, string productId)
		{
			lock (gate)
			{
				if (!unrestored.TryGetValue(userId, out List<string> list)) unrestored[userId] = list = new List<string>();
				list.Add(productId);
			}
		}

		static string ArgumentFile()
		{
			const string name = "public_argument.json";
			string dir = Environment.GetEnvironmentVariable("GAME_SERVER_DATA");
			if (!string.IsNullOrEmpty(dir) && File.Exists(Path.Combine(dir, name))) return Path.Combine(dir, name);
			if (File.Exists(Path.Combine(AppContext.BaseDirectory, name))) return Path.Combine(AppContext.BaseDirectory, name);
			for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
			{
				string path = Path.Combine(d.FullName, "stubs", "Server", name);
				if (File.Exists(path)) return path;
			}
			throw new FileNotFoundException(name);
		}
	}
}

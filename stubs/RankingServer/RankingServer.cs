// Stand-in for the game's ranking server (the Yudora_*.php calls of WebApi): keeps the players in
// memory and answers in the formats WebApi reads: form fields in; idCreate gives a plain id,
// postRanking "rank/max" (rank -1 for an unknown id), getRanking the top 30 and getRankingMy the 30
// around the player as JSON arrays of objects whose values are strings; TestRanking adds three dummy
// players, named and scored from their number. Ranked by score, then id.
// Listens on 127.0.0.1 only:  dotnet run --project stubs/RankingServer -- --port 8080
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

public class RankingServer : IDisposable
{
	static readonly string[] ListFields = { "Id", "Name", "Party", "Score", "BattlePower" };
	readonly HttpListener listener = new HttpListener();
	readonly List<Dictionary<string, string>> players = new List<Dictionary<string, string>>();

	public string Url { get; }

	public RankingServer(int port)
	{
		Url = "http://127.0.0.1:" + port;
		listener.Prefixes.Add(Url + "/");
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public static void Main(string[] args)
	{
		int i = Array.IndexOf(args, "--port");
		using (RankingServer server = new RankingServer(i >= 0 ? int.Parse(args[i + 1]) : 8080)) {
			Console.WriteLine("ranking server on " + server.Url);
			Thread.Sleep(Timeout.Infinite);
		}
	}

	public static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	void Serve()
	{
		while (listener.IsListening) {
			HttpListenerContext context;
			try { context = listener.GetContext(); } catch (Exception) { return; }
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			string answer;
			lock (players) {
				answer = Answer(Path.GetFileName(context.Request.Url.AbsolutePath), HttpUtility.ParseQueryString(body));
			}
			byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "no such call");
			context.Response.StatusCode = answer == null ? 404 : 200;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}

	string Answer(string call, NameValueCollection form)
	{
		Dictionary<string, string> me = players.Find(p => p["Id"] == (form["Id"] ?? form["id"]));
		if (call == "Yudora_idCreate.php") {
			me = new Dictionary<string, string>();
			players.Add(me);
			Keep(me, form, players.Count.ToString());
			return me["Id"];
		}
		if (call == "Yudora_TestRanking.php") {
			for (int i = 0; i < 3; i++) {
				int n = players.Count + 1;
				players.Add(new Dictionary<string, string> {
					{ "Id", n.ToString() }, { "Name", "Dummy" + n }, { "Party", "012" },
					{ "Score", (n * 100).ToString() }, { "BattlePower", (n * 10).ToString() },
				});
			}
			return "OK";
		}
		if (call == "Yudora_postRanking.php" && me != null) {
			Keep(me, form, me["Id"]);
		}
		List<Dictionary<string, string>> ranked = players.OrderByDescending(p => long.Parse(p["Score"])).ThenBy(p => int.Parse(p["Id"])).ToList();
		switch (call) {
			case "Yudora_postRanking.php":
				return (me == null ? -1 : ranked.IndexOf(me) + 1) + "/" + players.Count;
			case "Yudora_getRanking.php":
				return List(ranked.Take(30));
			case "Yudora_getRankingMy.php":
				return List(ranked.Skip(Math.Max(0, ranked.IndexOf(me) - 15)).Take(30));
		}
		return null;
	}

	static void Keep(Dictionary<string, string> player, NameValueCollection form, string id)
	{
		foreach (string key in form.AllKeys) {
			player[key] = form[key];
		}
		player["Id"] = id;
	}

	static string List(IEnumerable<Dictionary<string, string>> list)
	{
		return JsonSerializer.Serialize(list.Select(p => ListFields.ToDictionary(f => f, f => p.TryGetValue(f, out string v) ? v : "")));
	}

	public void Dispose()
	{
		listener.Close();
	}
}

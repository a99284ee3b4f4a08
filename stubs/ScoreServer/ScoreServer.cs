// Stand-in for the game's score server (not its code): a small HTTP server on 127.0.0.1 that
// answers POSTs to the two paths in src/ from what was posted to it, kept in memory. It accepts
// absolute-form request targets, so http_proxy=http://127.0.0.1:PORT sends the game's requests here.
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
using System.Threading.Tasks;
using System.Web;

public class ScoreServer
{
	class Entry
	{
		public string fbid, score;
	}

	readonly TcpListener listener;
	readonly object gate = new object ();
	readonly List<Entry>[] boards = Enumerable.Range (0, 7).Select (g => new List<Entry> ()).ToArray ();
	readonly Dictionary<string, string> names = new Dictionary<string, string> ();
	readonly Dictionary<string, int[]> wins = new Dictionary<string, int[]> ();

	public ScoreServer (int port)
	{
		listener = new TcpListener (IPAddress.Loopback, port);
	}

	public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

	public static void Main (string[] args)
	{
		ScoreServer server = new ScoreServer (args.Length > 0 ? int.Parse (args [0]) : 8085);
		server.Start ();
		Console.WriteLine ("Score server stand-in listening on 127.0.0.1:" + server.Port);
		Thread.Sleep (Timeout.Infinite);
	}

	public void Start ()
	{
		listener.Start ();
		Task.Run (Accept);
	}

	public void Stop ()
	{
		listener.Stop ();
	}

	async Task Accept ()
	{
		while (true) {
			TcpClient client;
			try {
				client = await listener.AcceptTcpClientAsync ();
			} catch (Exception) {
				return;
			}
			_ = Task.Run (() => Serve (client));
		}
	}

	void Serve (TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream ()) {
			StreamReader reader = new StreamReader (stream, Encoding.ASCII);
			string[] request = (reader.ReadLine () ?? "").Split (' ');
			int length = 0;
			for (string line = reader.ReadLine (); !string.IsNullOrEmpty (line); line = reader.ReadLine ())
				if (line.StartsWith ("Content-Length:", StringComparison.OrdinalIgnoreCase))
					length = int.Parse (line.Substring (15).Trim ());
			char[] body = new char[length];
			for (int read = 0; read < length;)
				read += reader.Read (body, read, length - read);

			string target = request.Length > 1 ? request [1] : "/";
			string path = target.StartsWith ("http://") ? new Uri (target).AbsolutePath : target;
			NameValueCollection form = HttpUtility.ParseQueryString (new string (body));
			string json = null;
			if (request [0] == "POST" && path == "/myapplocation/unity/uploadresult_gettop10.php")
				json = Upload (form);
			else if (request [0] == "POST" && path == "/myapplocation/unity/getglobalstandings.php")
				json = GlobalStandings ();
			Console.WriteLine (request [0] + " " + path + (json == null ? " -> 404" : " -> " + json));

			byte[] payload = Encoding.UTF8.GetBytes (json ?? "");
			byte[] head = Encoding.ASCII.GetBytes ("HTTP/1.1 " + (json == null ? "404 Not Found" : "200 OK") +
				"\r\nContent-Type: application/json\r\nContent-Length: " + payload.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write (head, 0, head.Length);
			stream.Write (payload, 0, payload.Length);
		}
	}

	// Keeps the poster's best time for the posted game (game 3: the longer, the others: the
	// shorter) and counts a WIN; answers that game's ten best, the poster's zero-based rank and
	// the poster's wins per game.
	string Upload (NameValueCollection form)
	{
		int game;
		if (!int.TryParse (form ["game"], out game) || game < 1 || game > 6)
			return null;
		string fbid = form ["fbid"] ?? "";
		string score = form ["game" + game + "score"] ?? "";
		Dictionary<string, string> answer = new Dictionary<string, string> ();
		lock (gate) {
			names [fbid] = form ["fbname"] ?? "";
			Entry entry = boards [game].Find (e => e.fbid == fbid);
			if (entry == null)
				boards [game].Add (new Entry { fbid = fbid, score = score });
			else if (game == 3 ? string.CompareOrdinal (score, entry.score) > 0 : string.CompareOrdinal (score, entry.score) < 0)
				entry.score = score;
			if (!wins.ContainsKey (fbid))
				wins [fbid] = new int[6];
			if (form ["gamestatus"] == "WIN")
				wins [fbid] [game - 1]++;

			List<Entry> ranked = (game == 3 ? boards [game].OrderByDescending (e => e.score, StringComparer.Ordinal) : boards [game].OrderBy (e => e.score, StringComparer.Ordinal)).ToList ();
			for (int i = 0; i < 10; i++) {
				answer ["standing" + i] = i < ranked.Count ? names [ranked [i].fbid] : "";
				answer ["standingscore" + i] = i < ranked.Count ? ranked [i].score : "000000";
			}
			answer ["rank"] = ranked.FindIndex (e => e.fbid == fbid).ToString ();
			for (int g = 1; g <= 6; g++)
				answer ["win" + g] = wins [fbid] [g - 1].ToString ();
		}
		return JsonSerializer.Serialize (answer);
	}

	// The ten players with the most WIN uploads, with those counts.
	string GlobalStandings ()
	{
		Dictionary<string, string> answer = new Dictionary<string, string> ();
		lock (gate) {
			List<KeyValuePair<string, int>> leaders = wins.Select (w => new KeyValuePair<string, int> (w.Key, w.Value.Sum ()))
				.Where (w => w.Value > 0).OrderByDescending (w => w.Value).Take (10).ToList ();
			for (int i = 0; i < 10; i++) {
				answer ["standing" + i] = i < leaders.Count ? names [leaders [i].Key] : "";
				answer ["standingscore" + i] = i < leaders.Count ? leaders [i].Value.ToString () : "";
			}
		}
		return JsonSerializer.Serialize (answer);
	}
}

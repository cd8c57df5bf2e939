// Stand-in for the game's servers: one HttpListener on 127.0.0.1 that answers each request with a file of www/
// (the URL path, or the path plus .json for API calls; a call naming its action and sub_action in the query
// answers from path/action/sub_action.json, one naming an item_id from path.item_id.json where that file
// exists, else the query is ignored; GET and POST alike; 404 when no file).
// A folder is answered as a zip of its files: that is an asset bundle in the engine stand-in.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
	public sealed class Server : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		readonly string root;
		public readonly int Port;

		public Server(string wwwFolder, int port)
		{
			root = Path.GetFullPath(wwwFolder);
			Port = port > 0 ? port : FreePort();
			listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
			listener.Prefixes.Add("http://localhost:" + Port + "/");
			listener.Start();
			new Thread(Serve) { IsBackground = true, Name = "GameServer" }.Start();
		}

		public static string DefaultWww
		{
			get { return Path.Combine(AppContext.BaseDirectory, "www"); }
		}

		static int FreePort()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try
				{
					ctx = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(_ => Answer(ctx));
			}
		}

		// The file for a request path: the path itself, else the path plus .json.
		public string FileFor(string path)
		{
			string rel = Uri.UnescapeDataString(path).TrimStart('/');
			string full = Path.GetFullPath(Path.Combine(root, rel));
			if (!full.StartsWith(root))
				return null;
			if (File.Exists(full) || Directory.Exists(full))
				return full;
			if (File.Exists(full + ".json"))
				return full + ".json";
			return null;
		}

		// A call that names its action (and sub_action) in the query answers with path/action/sub_action.json;
		// one that names an item_id, with path.item_id.json where there is one.
		string FileForAction(HttpListenerRequest request)
		{
			string item = request.QueryString["item_id"];
			string itemFile = item != null ? FileFor(request.Url.AbsolutePath + "." + item) : null;
			if (itemFile != null)
				return itemFile;
			string action = request.QueryString["action"];
			if (action == null)
				return null;
			string sub = request.QueryString["sub_action"];
			return FileFor(request.Url.AbsolutePath.TrimEnd('/') + "/" + action + (sub == null ? "" : "/" + sub) + ".json");
		}

		void Answer(HttpListenerContext ctx)
		{
			try
			{
				// No connection outlives its answer: closing the listener would answer an idle one empty.
				ctx.Response.KeepAlive = false;
				using (Stream body = ctx.Request.InputStream)
					body.CopyTo(Stream.Null);
				string file = FileForAction(ctx.Request) ?? FileFor(ctx.Request.Url.AbsolutePath);
				if (file == null)
				{
					ctx.Response.StatusCode = 404;
					ctx.Response.Close();
					return;
				}
				byte[] data = Directory.Exists(file) ? Zip(file) : File.ReadAllBytes(file);
				ctx.Response.StatusCode = 200;
				ctx.Response.ContentLength64 = data.Length;
				ctx.Response.OutputStream.Write(data, 0, data.Length);
				ctx.Response.Close();
			}
			catch (Exception)
			{
				ctx.Response.Abort();
			}
		}

		static byte[] Zip(string folder)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
					foreach (string f in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
						zip.CreateEntryFromFile(f, Path.GetRelativePath(folder, f).Replace('\\', '/'));
				return ms.ToArray();
			}
		}

		public void Dispose()
		{
			listener.Close();
		}
	}
}

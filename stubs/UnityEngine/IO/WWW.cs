// Stand-in for Unity's WWW: a real HTTP GET or POST through HttpClient, or a file:// read, run as a task the frame loop waits for.
using System;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : YieldInstruction, IWaitable, IDisposable
	{
		static readonly HttpClient client = new HttpClient();

		string requestUrl;
		CancellationTokenSource cancel = new CancellationTokenSource();
		byte[] result = new byte[0];
		string failure;
		volatile bool done;
		AssetBundle bundle;

		/// <summary>
		/// Stored but never read in this stub, whereas in Unity it sets the priority of the asset
		/// bundle decompression thread.
		/// </summary>
		public ThreadPriority threadPriority { get; set; } = ThreadPriority.Normal;

		public WWW(string url)
		{
			requestUrl = url;
			Begin(token => Fetch(url, null, token));
		}

		public WWW(string url, WWWForm form)
		{
			requestUrl = url;
			Begin(token => Fetch(url, form, token));
		}

		WWW(string url, int version)
		{
			requestUrl = url;
			Begin(token => FetchCached(url, version, token));
		}

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			return new WWW(url, version);
		}

		public string url
		{
			get { return requestUrl; }
		}

		public bool isDone
		{
			get { return done; }
		}

		public bool keepWaiting
		{
			get { return !done; }
		}

		/// <summary>
		/// Jumps from 0 to 1 when the request ends, whereas Unity's WWW reports fractional progress
		/// during the download.
		/// </summary>
		public float progress
		{
			get { return done ? 1f : 0f; }
		}

		public string error
		{
			get { return done ? failure : null; }
		}

		public byte[] bytes
		{
			get { return done ? result : new byte[0]; }
		}

		public string text
		{
			get { return DecodeText(bytes); }
		}

		// A new texture on each read, as in Unity; data that is no image gives the 8x8 placeholder.
		public Texture2D texture
		{
			get
			{
				var tex = new Texture2D(2, 2);
				if (!tex.LoadImage(bytes))
					tex = new Texture2D(8, 8);
				return tex;
			}
		}

		public void LoadImageIntoTexture(Texture2D tex)
		{
			if (tex != null)
				tex.LoadImage(bytes);
		}

		public AssetBundle assetBundle
		{
			get
			{
				if (bundle == null && done)
					bundle = AssetBundle.FromBytes(requestUrl, result);
				return bundle;
			}
		}

		public void Dispose()
		{
			if (!done)
				cancel.Cancel();
		}

		public static string EscapeURL(string s)
		{
			if (s == null)
				return null;
			var sb = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(s))
			{
				char c = (char)b;
				if (c == ' ')
					sb.Append('+');
				else if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || "-_.~()*".IndexOf(c) >= 0)
					sb.Append(c);
				else
					sb.Append('%').Append(b.ToString("x2"));
			}
			return sb.ToString();
		}

		public static string UnEscapeURL(string s)
		{
			if (s == null)
				return null;
			var buffer = new MemoryStream();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				int hex;
				if (c == '+')
					buffer.WriteByte((byte)' ');
				else if (c == '%' && i + 2 < s.Length && int.TryParse(s.Substring(i + 1, 2), System.Globalization.NumberStyles.HexNumber, null, out hex))
				{
					buffer.WriteByte((byte)hex);
					i += 2;
				}
				else
				{
					byte[] raw = Encoding.UTF8.GetBytes(c.ToString());
					buffer.Write(raw, 0, raw.Length);
				}
			}
			return Encoding.UTF8.GetString(buffer.ToArray());
		}

		internal static string DecodeText(byte[] data)
		{
			if (data == null || data.Length == 0)
				return string.Empty;
			int start = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
			return Encoding.UTF8.GetString(data, start, data.Length - start);
		}

		void Begin(Func<CancellationToken, Task> request)
		{
			CancellationToken token = cancel.Token;
			Task work = Task.Run(async () =>
			{
				try
				{
					await request(token);
				}
				catch (OperationCanceledException) when (token.IsCancellationRequested)
				{
					failure = "aborted";
				}
				catch (Exception e)
				{
					failure = Message(e);
				}
				done = true;
			});
			Host.PendingWork.Add(work);
		}

		static string Message(Exception e)
		{
			while (e.InnerException != null && (e is HttpRequestException || e is AggregateException))
				e = e.InnerException;
			return e.Message;
		}

		async Task Fetch(string address, WWWForm form, CancellationToken token)
		{
			string path = LocalPath(address);
			if (path != null)
			{
				result = ReadLocal(address, path);
				return;
			}
			// The server stand-in on this machine speaks plain HTTP: a secure request to it goes as http.
			if (address.StartsWith("https://localhost:") || address.StartsWith("https://127.0.0.1:"))
				address = "http" + address.Substring(5);
			using (HttpResponseMessage response = form == null
				? await client.GetAsync(address, token)
				: await client.PostAsync(address, form.CreateContent(), token))
			{
				result = await response.Content.ReadAsByteArrayAsync(token);
				if (!response.IsSuccessStatusCode)
					failure = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
		}

		async Task FetchCached(string address, int version, CancellationToken token)
		{
			string cached = Caching.PathFor(address, version);
			if (cached != null && File.Exists(cached))
			{
				result = await File.ReadAllBytesAsync(cached, token);
				return;
			}
			await Fetch(address, null, token);
			if (failure == null && cached != null)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(cached));
				await File.WriteAllBytesAsync(cached, result, token);
			}
		}

		// file://PATH, or jar:file://ARCHIVE!/ENTRY (the archive read as a zip, or as a folder).
		static string LocalPath(string address)
		{
			if (address.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				return address.Substring("file://".Length);
			if (address.StartsWith("jar:file://", StringComparison.OrdinalIgnoreCase))
				return address.Substring("jar:file://".Length);
			return null;
		}

		static byte[] ReadLocal(string address, string path)
		{
			int bang = address.StartsWith("jar:", StringComparison.OrdinalIgnoreCase) ? path.IndexOf("!/", StringComparison.Ordinal) : -1;
			if (bang >= 0)
			{
				string archive = path.Substring(0, bang);
				string entry = path.Substring(bang + 2);
				if (Directory.Exists(archive))
					path = Path.Combine(archive, entry);
				else if (File.Exists(archive))
				{
					using (ZipArchive zip = ZipFile.OpenRead(archive))
					{
						ZipArchiveEntry found = zip.GetEntry(entry);
						if (found != null)
						{
							using (Stream s = found.Open())
							using (var copy = new MemoryStream())
							{
								s.CopyTo(copy);
								return copy.ToArray();
							}
						}
					}
				}
			}
			if (!File.Exists(path))
				throw new IOException("Couldn't open file " + path);
			return File.ReadAllBytes(path);
		}
	}
}

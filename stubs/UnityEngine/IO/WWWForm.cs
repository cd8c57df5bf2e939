// Stand-in for Unity's WWWForm: the fields and files of a POST, sent url-encoded, or as multipart when it holds files.
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		class Part
		{
			public string name;
			public string text;
			public byte[] data;
			public string fileName;
		}

		List<Part> parts = new List<Part>();
		bool hasBinary;

		public void AddField(string fieldName, string value)
		{
			parts.Add(new Part { name = fieldName, text = value ?? string.Empty });
		}

		public void AddBinaryData(string fieldName, byte[] contents, string fileName = "file.dat")
		{
			parts.Add(new Part { name = fieldName, data = contents ?? new byte[0], fileName = fileName ?? "file.dat" });
			hasBinary = true;
		}

		internal HttpContent CreateContent()
		{
			if (!hasBinary)
			{
				var pairs = new List<KeyValuePair<string, string>>();
				foreach (Part p in parts)
					pairs.Add(new KeyValuePair<string, string>(p.name, p.text));
				return new FormUrlEncodedContent(pairs);
			}
			var multipart = new MultipartFormDataContent();
			foreach (Part p in parts)
			{
				if (p.data == null)
				{
					multipart.Add(new StringContent(p.text, Encoding.UTF8), p.name);
					continue;
				}
				var file = new ByteArrayContent(p.data);
				// Always application/octet-stream here, since this stub's AddBinaryData has no
				// mime type argument as Unity's does.
				file.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
				multipart.Add(file, p.name, p.fileName);
			}
			return multipart;
		}
	}
}

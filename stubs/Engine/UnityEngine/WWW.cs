// Stand-in for the Unity engine's WWW and WWWForm, over HttpClient (the engine is not available here).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace UnityEngine
{
	/// <summary>A request made synchronously in the constructor: GET, or POST with a form. With env
	/// GAME_SERVER_URL set, http(s) URLs go to that server, keeping path and query.</summary>
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient(new SocketsHttpHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };

		/// <summary>Coroutines waiting on a WWW (the host settles on it).</summary>
		public static int Pending { get; internal set; }

		/// <summary>Optional: called with (url, form summary) for each request.</summary>
		public static Action<string, string> Log;

		byte[] m_Bytes = new byte[0];

		public bool isDone { get; private set; }

		/// <summary>Null on success (2xx), else a message.</summary>
		public string error { get; private set; }

		public byte[] bytes { get { return m_Bytes; } }
		public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }

		/// <summary>A new texture holding the downloaded image.</summary>
		public Texture2D texture
		{
			get
			{
				Texture2D tex = new Texture2D(2, 2);
				tex.LoadImage(m_Bytes);
				return tex;
			}
		}

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			if (Log != null) Log(url, form == null ? "" : form.Summary());
			try
			{
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) ReadFile(url.Substring(7));
				else Send(Target(url), form);
			}
			catch (Exception ex)
			{
				error = ex.Message;
				m_Bytes = new byte[0];
			}
			isDone = true;
		}

		static string Target(string url)
		{
			string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			int scheme = url.IndexOf("://", StringComparison.Ordinal);
			if (string.IsNullOrEmpty(server) || scheme < 0) return url;
			string s = url.Substring(0, scheme).ToLowerInvariant();
			if (s != "http" && s != "https") return url;
			string rest = url.Substring(scheme + 3);
			int cut = rest.IndexOfAny(new[] { '/', '?' });
			string pathAndQuery = cut < 0 ? "/" : rest.Substring(cut);
			if (pathAndQuery.StartsWith("?")) pathAndQuery = "/" + pathAndQuery;
			return server.TrimEnd('/') + pathAndQuery;
		}

		void ReadFile(string path)
		{
			if (!File.Exists(path))
			{
				error = "Couldn't open file " + path;
				return;
			}
			m_Bytes = File.ReadAllBytes(path);
		}

		void Send(string url, WWWForm form)
		{
			HttpRequestMessage req = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (form != null) req.Content = form.Content();
			using (HttpResponseMessage resp = s_Client.Send(req))
			using (MemoryStream ms = new MemoryStream())
			{
				resp.Content.ReadAsStream().CopyTo(ms);
				m_Bytes = ms.ToArray();
				if (!resp.IsSuccessStatusCode) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
			}
		}

		public void Dispose() { }
	}

	/// <summary>Form fields and files for a POST: urlencoded, or multipart when binary data was added.</summary>
	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
		readonly List<(string field, byte[] data, string file)> m_Files = new List<(string, byte[], string)>();

		public WWWForm() { }

		public void AddField(string fieldName, string value)
		{
			m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString(CultureInfo.InvariantCulture));
		}

		public void AddBinaryData(string fieldName, byte[] contents, string fileName)
		{
			m_Files.Add((fieldName, contents ?? new byte[0], fileName));
		}

		internal HttpContent Content()
		{
			if (m_Files.Count == 0) return new FormUrlEncodedContent(m_Fields);
			MultipartFormDataContent mp = new MultipartFormDataContent();
			foreach (KeyValuePair<string, string> f in m_Fields) mp.Add(new StringContent(f.Value), f.Key);
			foreach ((string field, byte[] data, string file) in m_Files)
			{
				ByteArrayContent part = new ByteArrayContent(data);
				part.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
				mp.Add(part, field, string.IsNullOrEmpty(file) ? "file.dat" : file);
			}
			return mp;
		}

		// "a=1&b=2&pic=<1234 bytes pic.jpg>"
		internal string Summary()
		{
			List<string> parts = new List<string>();
			foreach (KeyValuePair<string, string> f in m_Fields) parts.Add(f.Key + "=" + f.Value);
			foreach ((string field, byte[] data, string file) in m_Files) parts.Add(field + "=<" + data.Length + " bytes " + file + ">");
			return string.Join("&", parts);
		}
	}
}

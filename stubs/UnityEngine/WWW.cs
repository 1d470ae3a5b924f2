// Stand-in for Unity's engine (UnityEngine): WWW and WWWForm. Requests really go out through
// HttpClient (http/https) or read the file (file://), on a task started at construction; isDone
// turns true when the answer is in, and reading the results waits for it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
public class WWWForm
{
	internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

	public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	public byte[] data { get { return new FormUrlEncodedContent(fields).ReadAsByteArrayAsync().Result; } }
}

public class WWW : IDisposable
{
	static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

	readonly Task task;
	byte[] body;
	string err;
	Texture2D tex;

	public WWW(string url) : this(url, (HttpContent)null, null) { }
	public WWW(string url, WWWForm form) : this(url, new FormUrlEncodedContent(form.fields), null) { }
	public WWW(string url, byte[] postData) : this(url, new ByteArrayContent(postData), null) { }
	public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, new ByteArrayContent(postData), headers) { }

	WWW(string url, HttpContent content, Dictionary<string, string> headers)
	{
		this.url = url;
		task = Task.Run(() => Fetch(content, headers));
	}

	async Task Fetch(HttpContent content, Dictionary<string, string> headers)
	{
		try
		{
			Uri uri = new Uri(url);
			if (uri.IsFile) { body = File.ReadAllBytes(uri.LocalPath); return; }
			HttpRequestMessage req = new HttpRequestMessage(content == null ? HttpMethod.Get : HttpMethod.Post, uri) { Content = content };
			if (headers != null)
				foreach (KeyValuePair<string, string> h in headers)
					if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && content != null)
						content.Headers.TryAddWithoutValidation(h.Key, h.Value);
			using (HttpResponseMessage res = await client.SendAsync(req))
			{
				body = await res.Content.ReadAsByteArrayAsync();
				if (!res.IsSuccessStatusCode) err = (int)res.StatusCode + " " + res.ReasonPhrase;
			}
		}
		catch (Exception e)
		{
			err = e.GetBaseException().Message;
			body = new byte[0];
		}
	}

	void Wait() { task.Wait(); }

	public string url { get; private set; }
	public bool isDone { get { return task.IsCompleted; } }
	public string error { get { Wait(); return err; } }
	public string text { get { Wait(); return Encoding.UTF8.GetString(body); } }
	public Texture2D texture
	{
		get
		{
			Wait();
			if (tex == null) { tex = new Texture2D(2, 2); tex.LoadImage(body); }
			return tex;
		}
	}

	/// <summary>
	/// Does nothing here, so a running request goes on, while Unity's Dispose aborts it.
	/// </summary>
	public void Dispose() { }
}
}

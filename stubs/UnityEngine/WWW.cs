// Stands in for UnityEngine.WWW: a real HTTP GET in the background (.NET HttpClient, which takes the proxy from
// http_proxy / https_proxy / no_proxy). The simulated clock waits for downloads in flight, so a download always
// finishes within a frame of simulated time and runs the same every time.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = true, Proxy = HttpClient.DefaultProxy }) { Timeout = TimeSpan.FromSeconds(20) };
		static readonly List<WWW> inFlight = new List<WWW>();
		readonly Task task;
		byte[] data;
		string err;

		public WWW(string url)
		{
			this.url = url;
			task = Fetch();
			lock (inFlight) inFlight.Add(this);
		}

		async Task Fetch()
		{
			try
			{
				using var r = await client.GetAsync(url);
				data = await r.Content.ReadAsByteArrayAsync();
				if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception ex) { err = ex.InnerException?.Message ?? ex.Message; data = new byte[0]; }
		}

		// Called at the start of every frame.
		internal static void AwaitAll()
		{
			WWW[] all;
			lock (inFlight) { all = inFlight.ToArray(); inFlight.Clear(); }
			foreach (var w in all) w.task.Wait();
		}

		public string url { get; }
		public bool isDone => task.IsCompleted;
		public float progress => isDone ? 1 : 0;
		public string error => isDone ? err : null;
		public byte[] bytes => isDone ? data : null;
		public string text => isDone && data != null ? Encoding.UTF8.GetString(data) : "";
	}
}

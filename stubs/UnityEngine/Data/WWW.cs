// Stand-in for UnityEngine.WWW and UnityEngine.WWWForm (Unity 4 engine API): a real HTTP GET/POST,
// done at once. Hosts reach this machine only through the host map (WWW_HOSTS=host=127.0.0.1:port,...);
// the loopback address is used as it is; any other host fails at once, as offline, without
// touching the network.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture)); }

		// application/x-www-form-urlencoded
		public byte[] data
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<string, string> f in fields)
				{
					if (sb.Length > 0) sb.Append('&');
					sb.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}

	public class WWW : IYieldWait
	{
		// host name -> "127.0.0.1:port"
		internal static readonly Dictionary<string, string> hostMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

		string errorText;
		byte[] body = new byte[0];

		public WWW(string url) : this(url, (byte[])null) { }
		public WWW(string url, WWWForm form) : this(url, form.data) { }

		WWW(string url, byte[] postData)
		{
			Uri target = Target(url);
			if (target == null) return;
			try
			{
				HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, target);
				if (postData != null)
				{
					request.Content = new ByteArrayContent(postData);
					request.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
				}
				using (HttpResponseMessage response = client.Send(request))
				{
					body = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					if (!response.IsSuccessStatusCode) errorText = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is System.IO.IOException)
			{
				errorText = e.Message;
			}
		}

		// The address to ask: mapped hosts go to this machine; the loopback address is this machine
		// already; any other host is unreachable here.
		Uri Target(string url)
		{
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
			{
				errorText = "malformed URL: " + url;
				return null;
			}
			string mapped;
			if (hostMap.TryGetValue(uri.Host, out mapped)) return new Uri("http://" + mapped + uri.PathAndQuery);
			if (uri.IsLoopback) return uri;
			errorText = "Could not resolve host: " + uri.Host;
			return null;
		}

		internal static void ResetHostMap()
		{
			hostMap.Clear();
			string env = Environment.GetEnvironmentVariable("WWW_HOSTS");
			if (string.IsNullOrEmpty(env)) return;
			foreach (string pair in env.Split(','))
			{
				int eq = pair.IndexOf('=');
				if (eq > 0) hostMap[pair.Substring(0, eq).Trim()] = pair.Substring(eq + 1).Trim();
			}
		}

		static WWW() { ResetHostMap(); }

		public bool isDone { get { return true; } }
		public string error { get { return errorText; } }
		public string text { get { return Encoding.UTF8.GetString(body); } }

		bool IYieldWait.KeepWaiting { get { return false; } }
	}
}

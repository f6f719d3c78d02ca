// Stand-in for the game's feedback web server (written from FeedbackManager's requests): on 127.0.0.1 at
// a free port, it answers the connection test (".../connectiontest.txt") and keeps the feedback forms
// POSTed to ".../feedback.php". WWW reaches it when the game's host is mapped to 127.0.0.1:Port.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace UnityStandIn
{
	public class FeedbackServer
	{
		HttpListener listener;
		Thread thread;

		public int Port { get; private set; }
		// How often the connection test was asked, and each feedback form taken (field name -> value).
		public int ConnectionTests { get; private set; }
		public readonly List<Dictionary<string, string>> Forms = new List<Dictionary<string, string>>();

		public void Start()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
			listener.Start();
			thread = new Thread(Serve) { IsBackground = true, Name = "FeedbackServer" };
			thread.Start();
		}

		public void Stop()
		{
			if (listener == null) return;
			listener.Close();
			listener = null;
			thread.Join(2000);
		}

		void Serve()
		{
			HttpListener l = listener;
			while (true)
			{
				HttpListenerContext ctx;
				try { ctx = l.GetContext(); }
				catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException) { return; }
				Answer(ctx);
			}
		}

		void Answer(HttpListenerContext ctx)
		{
			string path = ctx.Request.Url.AbsolutePath;
			string file = path.Substring(path.LastIndexOf('/') + 1);
			int status = 200;
			string reply = "OK";
			if (file == "connectiontest.txt" && ctx.Request.HttpMethod == "GET")
			{
				lock (Forms) ConnectionTests++;
			}
			else if (file == "feedback.php" && ctx.Request.HttpMethod == "POST")
			{
				string body;
				using (StreamReader r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
				Dictionary<string, string> form = ParseForm(body);
				lock (Forms) Forms.Add(form);
				Host.Say("[FeedbackServer] feedback form received (" + form.Count + " fields)");
			}
			else
			{
				status = 404;
				reply = "not found";
			}
			byte[] bytes = Encoding.UTF8.GetBytes(reply);
			ctx.Response.StatusCode = status;
			ctx.Response.ContentType = "text/plain";
			ctx.Response.ContentLength64 = bytes.Length;
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
			ctx.Response.Close();
		}

		// application/x-www-form-urlencoded
		static Dictionary<string, string> ParseForm(string body)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach (string pair in body.Split('&'))
			{
				if (pair.Length == 0) continue;
				int eq = pair.IndexOf('=');
				string key = eq < 0 ? pair : pair.Substring(0, eq);
				string value = eq < 0 ? "" : pair.Substring(eq + 1);
				form[Unescape(key)] = Unescape(value);
			}
			return form;
		}

		static string Unescape(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }
	}
}

// Stand-in for the Unity engine's WWW and WWWForm: the request is made at once over HTTP (GET, or POST of the
// form) and sets text or error. An address on game.example goes to the base that the setting GAME_SERVER_URL
// names (this machine). With Application.internetReachability NotReachable every request fails.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		private List<KeyValuePair<string, string>> _fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			_fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString());
		}

		internal HttpContent Content()
		{
			return new FormUrlEncodedContent(_fields);
		}
	}

	public sealed class WWW : YieldInstruction
	{
		private const string GameHost = "https://game.example/";
		private static HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		public string url { get; private set; }
		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			text = "";
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				error = "Could not resolve host: no internet connection";
				return;
			}
			try
			{
				HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, Resolve(url));
				if (form != null)
					request.Content = form.Content();
				using (HttpResponseMessage response = _client.Send(request))
				{
					text = response.Content.ReadAsStringAsync().Result;
					if (!response.IsSuccessStatusCode)
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}

		private static string Resolve(string url)
		{
			string baseUrl = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			if (!url.StartsWith(GameHost) || string.IsNullOrEmpty(baseUrl))
				return url;
			return baseUrl.TrimEnd('/') + "/" + url.Substring(GameHost.Length);
		}

		/// <summary>Encodes as a form value: a space becomes "+".</summary>
		public static string EscapeURL(string s)
		{
			StringBuilder sb = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(s))
			{
				char c = (char)b;
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.')
					sb.Append(c);
				else if (c == ' ')
					sb.Append('+');
				else
					sb.Append('%').Append(b.ToString("x2"));
			}
			return sb.ToString();
		}
	}
}

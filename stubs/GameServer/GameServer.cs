// Plain stand-in of the game's web server (https://game.example/...). It is an HttpListener bound to
// 127.0.0.1 on a free port. All state is kept in memory, and every answer is computed from the
// requests. The answer formats are the ones the game's parsing code expects: ServerGiftManager,
// CodeColaHelper, ConnectivityPollManager, GameDatabaseManager (GameServer.Db.cs) and RegisterCodeMIX.
// The game's "https://game.example/X" maps to BaseUrl + "X", with the path and query kept.
//
// Seeded data:
//   cap codes (RequestCheck.php CheckCode): CAP123456, CAP234567, CAP345678.
//   revive codes (CapsPromo/MIX/ActivateCode.php): REVIVE001, REVIVE002, REVIVE003.
//   Codes are matched trimmed and case-insensitively. Each code works once, for any device.
//   meals.json starts at 12345 (Meals). The leaderboard "Endless Mode Leaderboard" exists as id 1.
//
// Addresses and answers (a device is keyed by its identificator / id / uid, all the same DeviceID):
//   ping_do_not_delete.html                      200 "OK".
//   NewSantaRunner/meals.json                    {"meals":12345}
//   NewSantaRunner/week.json                     {"week":W,"year":Y}, the ISO week of today.
//   NewSantaRunner/RegScripts/Register.php       No identificator: {"response":"identificator not isset",...}.
//     Only ?identificator: {"response":"added"|"isset","name":N,"Isset":F}; "added" the first time.
//     With any of name/phone/email (empty ones are left unchanged): a name held by another device
//     (case-insensitive) gives "namenotunique"; otherwise the fields are stored and the answer is
//     "update is succesfull" (the game's spelling). N is the stored Santa name or "". F holds "N"
//     for a name, "P" for a phone and "M" for a mail, e.g. "NP".
//   NewSantaRunner/RegScripts/GetGift.php        ?identificator=&lvl= (stores lvl when > 0) or ?id=.
//     The first call of the day for a device gives
//     {"response":"available","giftNum":K,"lvl":L}, where K counts tokens across all devices from 1.
//     Later calls that day give {"response":"day count error","lvl":L}. L is null until a level was sent.
//     No identificator and no id: {"response":"identificator not isset","lvl":null}.
//   NewSantaRunner/RegScripts/SendInvite.php     ?uid=&Mail= gives {"Result":"ok"} the first time
//     for a mail (trimmed, case-insensitive, across all devices) and {"Result":"already"} after.
//     A missing uid, or a mail without "@", gives {"Result":"error"}.
//   NewSantaRunner/RequestCheck.php (query and form fields alike):
//     GetAge&uid   "1" once the device has sent SetAge, else "0".
//     SetAge&uid   stores the age flag and answers "1" ("0" without a uid).
//     CheckCode&fb_uid&code   "1" for a held, unused code (then it is used);
//       "This code is already used.\nTap to close." for a used one; "Wrong code!\nTap to close." otherwise.
//     GetCountCodes&fb_uid    the number of codes that fb_uid has used, as text.
//     Anything else: 400 "unknown request".
//   CapsPromo/MIX/couponToken_V3b.php            ?identificator=&phone=&lvl=
//     No identificator: {"response":"error","errorCode":57,"errorDesc":"no deviceID"}.
//     Identificator never seen in any request: errorCode 56, "deviceID is not registered".
//     No digits in the phone: errorCode 58, "phone number is not provided".
//     These codes follow EnterMailTelephoneButtonHundler's switch. Otherwise {"response":"successful","lvl":L}
//     the first time for a phone (compared by its digits), and {"response":"issued"} after.
//   CapsPromo/MIX/ActivateCode.php               ?identificator=&code=
//     {"response":"done"} for a held revive code the first time, {"response":"used"} after, and
//     {"response":"badinput"} for an empty or unknown code. Without an identificator the answer is
//     {"response":"error","errorDesc":"identificator not isset"}.
//   NewSantaRunner/DbScripts/*.php               see GameServer.Db.cs.
//   Any other path: 404 "Not found".

using System.Collections.Specialized;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Web;

public partial class GameServer : IDisposable
{
	public static readonly string[] DefaultCapCodes = { "CAP123456", "CAP234567", "CAP345678" };
	public static readonly string[] DefaultReviveCodes = { "REVIVE001", "REVIVE002", "REVIVE003" };

	private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
	{
		Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
	};

	private readonly HttpListener _listener;
	private readonly Thread _thread;
	private readonly object _lock = new object();
	private readonly List<string> _requestLog = new List<string>();

	private readonly Dictionary<string, Device> _devices = new Dictionary<string, Device>();
	// Code -> the fb_uid or identificator that used it; null while unused.
	private readonly Dictionary<string, string> _capCodes = new Dictionary<string, string>();
	private readonly Dictionary<string, string> _reviveCodes = new Dictionary<string, string>();
	private readonly Dictionary<string, int> _capCodesUsedBy = new Dictionary<string, int>();
	// Invited mail -> inviting device; phone digits -> device the coupon went to.
	private readonly Dictionary<string, string> _invites = new Dictionary<string, string>();
	private readonly Dictionary<string, string> _coupons = new Dictionary<string, string>();
	private int _giftTokens;
	private int _meals = 12345;

	/// <summary>"http://127.0.0.1:PORT/"; the game's "https://game.example/X" is BaseUrl + "X".</summary>
	public string BaseUrl { get; }

	/// <summary>The meal count that meals.json answers. It starts at 12345.</summary>
	public int Meals
	{
		get { lock (_lock) { return _meals; } }
		set { lock (_lock) { _meals = value; } }
	}

	/// <summary>Every request received, as "METHOD path?query", oldest first (the last 1000).</summary>
	public IReadOnlyList<string> RequestLog
	{
		get { lock (_lock) { return _requestLog.ToArray(); } }
	}

	private GameServer(HttpListener listener, int port)
	{
		_listener = listener;
		BaseUrl = "http://127.0.0.1:" + port + "/";
		foreach (string code in DefaultCapCodes)
		{
			AddCapCode(code);
		}
		foreach (string code in DefaultReviveCodes)
		{
			AddReviveCode(code);
		}
		SeedDb();
		_thread = new Thread(Loop) { IsBackground = true, Name = "GameServer" };
		_thread.Start();
	}

	/// <summary>Picks a free port on 127.0.0.1 and starts listening on a background thread.</summary>
	public static GameServer Start()
	{
		for (int attempt = 0; attempt < 20; attempt++)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();

			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			try
			{
				listener.Start();
			}
			catch (HttpListenerException)
			{
				listener.Close();
				continue;
			}
			return new GameServer(listener, port);
		}
		throw new InvalidOperationException("GameServer: no free port on 127.0.0.1");
	}

	/// <summary>Adds a cap code (RequestCheck.php CheckCode), valid once.</summary>
	public void AddCapCode(string code)
	{
		lock (_lock)
		{
			_capCodes[NormalizeCode(code)] = null;
		}
	}

	/// <summary>Adds a revive code (CapsPromo/MIX/ActivateCode.php), valid once.</summary>
	public void AddReviveCode(string code)
	{
		lock (_lock)
		{
			_reviveCodes[NormalizeCode(code)] = null;
		}
	}

	public void Dispose()
	{
		try
		{
			_listener.Stop();
			_listener.Close();
		}
		catch (ObjectDisposedException)
		{
		}
		if (Thread.CurrentThread != _thread)
		{
			_thread.Join(2000);
		}
	}

	#region Listener

	private void Loop()
	{
		while (_listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = _listener.GetContext();
			}
			catch (Exception)
			{
				// Stop or Close ends GetContext with an exception.
				break;
			}
			try
			{
				Answer answer;
				try
				{
					Req r = Req.Read(context.Request);
					lock (_lock)
					{
						_requestLog.Add(context.Request.HttpMethod + " " + r.Path + context.Request.Url.Query);
						if (_requestLog.Count > 1000)
						{
							_requestLog.RemoveAt(0);
						}
						answer = Dispatch(r);
					}
				}
				catch (Exception ex)
				{
					answer = Answer.Text("Server error: " + ex.Message, 500);
				}
				byte[] body = new UTF8Encoding(false).GetBytes(answer.Body);
				context.Response.StatusCode = answer.Status;
				context.Response.ContentType = answer.ContentType;
				context.Response.ContentLength64 = body.Length;
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
			catch (Exception)
			{
				// The client went away; nothing to answer.
			}
		}
	}

	private Answer Dispatch(Req r)
	{
		switch (r.Path)
		{
			case "ping_do_not_delete.html":
				return new Answer { Body = "OK", ContentType = "text/html; charset=utf-8" };
			case "NewSantaRunner/meals.json":
				return Answer.Json(new { meals = _meals });
			case "NewSantaRunner/week.json":
				DateTime now = DateTime.Now;
				return Answer.Json(new { week = ISOWeek.GetWeekOfYear(now), year = ISOWeek.GetYear(now) });
			case "NewSantaRunner/RegScripts/Register.php":
				return Register(r);
			case "NewSantaRunner/RegScripts/GetGift.php":
				return GetGift(r);
			case "NewSantaRunner/RegScripts/SendInvite.php":
				return SendInvite(r);
			case "NewSantaRunner/RequestCheck.php":
				return RequestCheck(r);
			case "CapsPromo/MIX/couponToken_V3b.php":
				return Coupon(r);
			case "CapsPromo/MIX/ActivateCode.php":
				return ActivateCode(r);
		}
		if (r.Path.StartsWith(DbPrefix, StringComparison.Ordinal))
		{
			return Db(r.Path.Substring(DbPrefix.Length), r);
		}
		return Answer.Text("Not found", 404);
	}

	#endregion

	#region Game scripts

	private Answer Register(Req r)
	{
		string id = r.Get("identificator");
		if (string.IsNullOrWhiteSpace(id))
		{
			return Answer.Json(new { response = "identificator not isset", name = "", Isset = "" });
		}
		Device device = DeviceOf(id);
		if (!r.Has("name") && !r.Has("phone") && !r.Has("email"))
		{
			string state = device.Registered ? "isset" : "added";
			device.Registered = true;
			return Answer.Json(new { response = state, name = device.Name, Isset = device.Isset });
		}

		string name = (r.Get("name") ?? string.Empty).Trim();
		string phone = (r.Get("phone") ?? string.Empty).Trim();
		string email = (r.Get("email") ?? string.Empty).Trim();
		if (name.Length > 0 && _devices.Values.Any(other => other != device && string.Equals(other.Name, name, StringComparison.OrdinalIgnoreCase)))
		{
			return Answer.Json(new { response = "namenotunique", name = device.Name, Isset = device.Isset });
		}
		device.Registered = true;
		if (name.Length > 0)
		{
			device.Name = name;
		}
		if (phone.Length > 0)
		{
			device.Phone = phone;
		}
		if (email.Length > 0)
		{
			device.Mail = email;
		}
		return Answer.Json(new { response = "update is succesfull", name = device.Name, Isset = device.Isset });
	}

	private Answer GetGift(Req r)
	{
		string id = r.Get("identificator");
		if (string.IsNullOrWhiteSpace(id))
		{
			id = r.Get("id");
		}
		if (string.IsNullOrWhiteSpace(id))
		{
			return Answer.Json(new { response = "identificator not isset", lvl = (int?)null });
		}
		Device device = DeviceOf(id);
		int level;
		if (int.TryParse(r.Get("lvl"), NumberStyles.Integer, CultureInfo.InvariantCulture, out level) && level > 0)
		{
			device.Level = level;
		}
		DateTime today = DateTime.Today;
		if (device.GiftDay != today)
		{
			device.GiftDay = today;
			_giftTokens++;
			return Answer.Json(new { response = "available", giftNum = _giftTokens, lvl = device.Level });
		}
		return Answer.Json(new { response = "day count error", lvl = device.Level });
	}

	private Answer SendInvite(Req r)
	{
		string uid = r.Get("uid");
		string mail = (r.Get("Mail") ?? string.Empty).Trim().ToLowerInvariant();
		if (string.IsNullOrWhiteSpace(uid) || !mail.Contains('@'))
		{
			return Answer.Json(new { Result = "error" });
		}
		DeviceOf(uid);
		if (_invites.ContainsKey(mail))
		{
			return Answer.Json(new { Result = "already" });
		}
		_invites[mail] = uid;
		return Answer.Json(new { Result = "ok" });
	}

	private Answer RequestCheck(Req r)
	{
		if (r.Has("CheckCode"))
		{
			string user = r.Get("fb_uid") ?? string.Empty;
			string code = NormalizeCode(r.Get("code"));
			string usedBy;
			if (code.Length == 0 || !_capCodes.TryGetValue(code, out usedBy))
			{
				return Answer.Text("Wrong code!\nTap to close.");
			}
			if (usedBy != null)
			{
				return Answer.Text("This code is already used.\nTap to close.");
			}
			_capCodes[code] = user;
			_capCodesUsedBy[user] = _capCodesUsedBy.GetValueOrDefault(user) + 1;
			return Answer.Text("1");
		}
		if (r.Has("GetCountCodes"))
		{
			string user = r.Get("fb_uid") ?? string.Empty;
			return Answer.Text(_capCodesUsedBy.GetValueOrDefault(user).ToString(CultureInfo.InvariantCulture));
		}
		if (r.Has("GetAge"))
		{
			string uid = r.Get("uid");
			if (string.IsNullOrWhiteSpace(uid))
			{
				return Answer.Text("0");
			}
			return Answer.Text(DeviceOf(uid).Age ? "1" : "0");
		}
		if (r.Has("SetAge"))
		{
			string uid = r.Get("uid");
			if (string.IsNullOrWhiteSpace(uid))
			{
				return Answer.Text("0");
			}
			DeviceOf(uid).Age = true;
			return Answer.Text("1");
		}
		return Answer.Text("unknown request", 400);
	}

	private Answer Coupon(Req r)
	{
		string id = r.Get("identificator");
		if (string.IsNullOrWhiteSpace(id))
		{
			return Answer.Json(new { response = "error", errorCode = 57, errorDesc = "no deviceID" });
		}
		if (!_devices.ContainsKey(id))
		{
			return Answer.Json(new { response = "error", errorCode = 56, errorDesc = "deviceID is not registered" });
		}
		string phone = new string((r.Get("phone") ?? string.Empty).Where(char.IsAsciiDigit).ToArray());
		if (phone.Length == 0)
		{
			return Answer.Json(new { response = "error", errorCode = 58, errorDesc = "phone number is not provided" });
		}
		if (_coupons.ContainsKey(phone))
		{
			return Answer.Json(new { response = "issued" });
		}
		_coupons[phone] = id;
		int level;
		int.TryParse(r.Get("lvl"), NumberStyles.Integer, CultureInfo.InvariantCulture, out level);
		return Answer.Json(new { response = "successful", lvl = level });
	}

	private Answer ActivateCode(Req r)
	{
		string id = r.Get("identificator");
		if (string.IsNullOrWhiteSpace(id))
		{
			return Answer.Json(new { response = "error", errorDesc = "identificator not isset" });
		}
		DeviceOf(id);
		string code = NormalizeCode(r.Get("code"));
		string usedBy;
		if (code.Length == 0 || !_reviveCodes.TryGetValue(code, out usedBy))
		{
			return Answer.Json(new { response = "badinput" });
		}
		if (usedBy != null)
		{
			return Answer.Json(new { response = "used" });
		}
		_reviveCodes[code] = id;
		return Answer.Json(new { response = "done" });
	}

	#endregion

	#region Helpers

	private sealed class Device
	{
		public bool Registered;
		public string Name = string.Empty;
		public string Phone = string.Empty;
		public string Mail = string.Empty;
		public bool Age;
		public int? Level;
		public DateTime GiftDay = DateTime.MinValue;

		public string Isset
		{
			get { return (Name.Length > 0 ? "N" : "") + (Phone.Length > 0 ? "P" : "") + (Mail.Length > 0 ? "M" : ""); }
		}
	}

	/// <summary>The device's record, made on the first request that carries its id.</summary>
	private Device DeviceOf(string id)
	{
		Device device;
		if (!_devices.TryGetValue(id, out device))
		{
			device = new Device();
			_devices[id] = device;
		}
		return device;
	}

	private static string NormalizeCode(string code)
	{
		return (code ?? string.Empty).Trim().ToUpperInvariant();
	}

	private sealed class Answer
	{
		public int Status = 200;
		public string ContentType = "text/plain; charset=utf-8";
		public string Body = string.Empty;

		public static Answer Text(string body, int status = 200)
		{
			return new Answer { Body = body, Status = status };
		}

		public static Answer Json(object value)
		{
			return new Answer { Body = JsonSerializer.Serialize(value, JsonOptions), ContentType = "application/json; charset=utf-8" };
		}
	}

	/// <summary>A request's path (without the leading slash) and its query and form fields.</summary>
	private sealed class Req
	{
		public string Path;
		public NameValueCollection Query;
		public NameValueCollection Form = new NameValueCollection();

		/// <summary>The form field, else the query field, else null.</summary>
		public string Get(string name)
		{
			return Form[name] ?? Query[name];
		}

		public bool Has(string name)
		{
			return Get(name) != null;
		}

		public static Req Read(HttpListenerRequest request)
		{
			Req r = new Req();
			r.Path = request.Url.AbsolutePath.TrimStart('/');
			r.Query = HttpUtility.ParseQueryString(request.Url.Query);
			if (!request.HasEntityBody)
			{
				return r;
			}
			string body;
			using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
			{
				body = reader.ReadToEnd();
			}
			string type = request.ContentType ?? string.Empty;
			if (type.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase))
			{
				ReadMultipart(type, body, r.Form);
			}
			else
			{
				r.Form = HttpUtility.ParseQueryString(body);
			}
			return r;
		}

		private static void ReadMultipart(string type, string body, NameValueCollection form)
		{
			int at = type.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
			if (at < 0)
			{
				return;
			}
			string boundary = "--" + type.Substring(at + "boundary=".Length).Split(';')[0].Trim().Trim('"');
			foreach (string part in body.Split(boundary))
			{
				int split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
				if (split < 0)
				{
					continue;
				}
				string headers = part.Substring(0, split);
				Match name = Regex.Match(headers, "(?<![a-z])name=(?:\"([^\"]*)\"|([^;\\s]*))", RegexOptions.IgnoreCase);
				if (!name.Success)
				{
					continue;
				}
				string value = part.Substring(split + 4);
				if (value.EndsWith("\r\n", StringComparison.Ordinal))
				{
					value = value.Substring(0, value.Length - 2);
				}
				form.Add(name.Groups[1].Success ? name.Groups[1].Value : name.Groups[2].Value, value);
			}
		}
	}

	#endregion
}

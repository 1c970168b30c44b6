// Stand-in for Prime31's Json and JsonObject: decoding JSON text into dictionaries and lists, with System.Text.Json doing the parsing.
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Prime31
{
	public class Json
	{
		// Objects become JsonObject, arrays List<object>, strings string, whole numbers that fit long,
		// other numbers double, true and false bool. Text that is not JSON gives null.
		public static object decode(string json)
		{
			if (string.IsNullOrWhiteSpace(json))
			{
				return null;
			}
			try
			{
				using (JsonDocument document = JsonDocument.Parse(json))
				{
					return ToObject(document.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		private static object ToObject(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					JsonObject obj = new JsonObject();
					foreach (JsonProperty property in element.EnumerateObject())
					{
						obj[property.Name] = ToObject(property.Value);
					}
					return obj;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in element.EnumerateArray())
					{
						list.Add(ToObject(item));
					}
					return list;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					long whole;
					if (element.TryGetInt64(out whole))
					{
						return whole;
					}
					return element.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
	}

	public class JsonObject : Dictionary<string, object>
	{
		private static readonly JsonSerializerOptions Options = new JsonSerializerOptions
		{
			Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
		};

		// A missing key gives null instead of throwing.
		public new object this[string key]
		{
			get
			{
				object value;
				return TryGetValue(key, out value) ? value : null;
			}
			set { base[key] = value; }
		}

		// The JSON text of the object, such as {"response":"ok","giftNum":3}.
		public override string ToString()
		{
			return JsonSerializer.Serialize<Dictionary<string, object>>(this, Options);
		}
	}
}

// Stand-in for SimpleJSON's JSON.Parse and JSONNode: reading a node of JSON text, with System.Text.Json doing the parsing.
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		// Text that is not JSON gives null.
		public static JSONNode Parse(string aJSON)
		{
			if (string.IsNullOrWhiteSpace(aJSON))
			{
				return null;
			}
			try
			{
				using (JsonDocument document = JsonDocument.Parse(aJSON))
				{
					return new JSONNode(document.RootElement.Clone());
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}
	}

	// A node of parsed JSON. Asking for a missing key or index gives an empty node, whose Value and
	// ToString() are "".
	public class JSONNode
	{
		private readonly JsonElement? _element;

		internal JSONNode(JsonElement? element)
		{
			_element = element;
		}

		public JSONNode this[string aKey]
		{
			get
			{
				JsonElement child;
				if (_element.HasValue && _element.Value.ValueKind == JsonValueKind.Object && _element.Value.TryGetProperty(aKey, out child))
				{
					return new JSONNode(child);
				}
				return new JSONNode(null);
			}
		}

		public JSONNode this[int aIndex]
		{
			get
			{
				if (_element.HasValue && _element.Value.ValueKind == JsonValueKind.Array && aIndex >= 0 && aIndex < _element.Value.GetArrayLength())
				{
					return new JSONNode(_element.Value[aIndex]);
				}
				return new JSONNode(null);
			}
		}

		// A string without its quotes; any other node as its JSON text.
		public string Value
		{
			get
			{
				if (!_element.HasValue)
				{
					return "";
				}
				if (_element.Value.ValueKind == JsonValueKind.String)
				{
					return _element.Value.GetString();
				}
				return _element.Value.GetRawText();
			}
		}

		// The JSON text of the node: a string keeps its quotes, as "ok".
		public override string ToString()
		{
			return _element.HasValue ? _element.Value.GetRawText() : "";
		}
	}
}

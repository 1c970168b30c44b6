// Stand-in for JsonFx.Json's JsonReader, JsonWriter and JsonDeserializationException: public fields and properties to and from JSON, with System.Text.Json doing the work.
using System;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace JsonFx.Json
{
	internal static class JsonFxOptions
	{
		// Public fields and properties, names matched case-sensitively, enums by name, and numbers also
		// read from strings ("12" into an int field).
		public static readonly JsonSerializerOptions Options = new JsonSerializerOptions
		{
			IncludeFields = true,
			PropertyNameCaseInsensitive = false,
			NumberHandling = JsonNumberHandling.AllowReadingFromString,
			Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
			Converters = { new JsonStringEnumConverter() },
		};
	}

	public static class JsonReader
	{
		// Text that is not JSON of the type (empty text included) throws JsonDeserializationException.
		public static T Deserialize<T>(string value)
		{
			try
			{
				return JsonSerializer.Deserialize<T>(value ?? "", JsonFxOptions.Options);
			}
			catch (JsonException e)
			{
				throw new JsonDeserializationException(e.Message, e);
			}
		}
	}

	public static class JsonWriter
	{
		public static string Serialize(object data)
		{
			return JsonSerializer.Serialize(data, data == null ? typeof(object) : data.GetType(), JsonFxOptions.Options);
		}
	}

	public class JsonDeserializationException : Exception
	{
		public JsonDeserializationException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace U3DXT.Utils {
	/// <summary>
	/// JSON in MiniJSON's shapes: an object reads as Dictionary&lt;string,object&gt;, an array as
	/// List&lt;object&gt;, a whole number as long, any other number as double. Reading and writing
	/// are handed to System.Text.Json.
	/// </summary>
	public static class Json {
		/// <summary>
		/// Null or text that is not JSON gives null.
		/// </summary>
		public static object Deserialize(string json) {
			if (json == null) {
				return null;
			}
			try {
				using (JsonDocument doc = JsonDocument.Parse(json)) {
					return _Read(doc.RootElement);
				}
			}
			catch (JsonException) {
				return null;
			}
		}
		
		private static object _Read(JsonElement e) {
			switch (e.ValueKind) {
				case JsonValueKind.Object:
					var dict = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject()) {
						dict[p.Name] = _Read(p.Value);
					}
					return dict;
				case JsonValueKind.Array:
					var list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray()) {
						list.Add(_Read(item));
					}
					return list;
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					long l;
					if (e.TryGetInt64(out l)) {
						return l;
					}
					return e.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
		
		/// <summary>
		/// Dictionaries become objects (keys by ToString), lists arrays; any other type that is not
		/// a number or bool is written as its ToString text.
		/// </summary>
		public static string Serialize(object obj) {
			var stream = new MemoryStream();
			using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping })) {
				_Write(writer, obj);
			}
			return Encoding.UTF8.GetString(stream.ToArray());
		}
		
		private static void _Write(Utf8JsonWriter w, object obj) {
			if (obj == null) {
				w.WriteNullValue();
			}
			else if (obj is string) {
				w.WriteStringValue((string)obj);
			}
			else if (obj is bool) {
				w.WriteBooleanValue((bool)obj);
			}
			else if (obj is IDictionary) {
				w.WriteStartObject();
				foreach (DictionaryEntry entry in (IDictionary)obj) {
					w.WritePropertyName(entry.Key.ToString());
					_Write(w, entry.Value);
				}
				w.WriteEndObject();
			}
			else if (obj is IList) {
				w.WriteStartArray();
				foreach (object item in (IList)obj) {
					_Write(w, item);
				}
				w.WriteEndArray();
			}
			else if (obj is float) {
				w.WriteNumberValue((float)obj);
			}
			else if (obj is double || obj is decimal) {
				w.WriteNumberValue(Convert.ToDouble(obj));
			}
			else if (obj is ulong) {
				w.WriteNumberValue((ulong)obj);
			}
			else if (obj is sbyte || obj is byte || obj is short || obj is ushort || obj is int || obj is uint || obj is long) {
				w.WriteNumberValue(Convert.ToInt64(obj));
			}
			else {
				w.WriteStringValue(obj.ToString());
			}
		}
	}
}

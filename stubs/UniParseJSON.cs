// Stands in for UniParseJSON's JSONHelper: JSON to Hashtable/ArrayList/double and back, through System.Text.Json.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UniParseJSON {
	public static class JSONHelper {
		public static object JsonDecode (string json) {
			try {
				using (JsonDocument doc = JsonDocument.Parse(json))
					return Read(doc.RootElement);
			}
			catch (Exception) {
				return null;
			}
		}

		static object Read (JsonElement e) {
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				Hashtable h = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject())
					h[p.Name] = Read(p.Value);
				return h;
			case JsonValueKind.Array:
				ArrayList l = new ArrayList();
				foreach (JsonElement i in e.EnumerateArray())
					l.Add(Read(i));
				return l;
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: return e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
			}
		}

		public static string JsonEncode (object value) {
			MemoryStream ms = new MemoryStream();
			using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				Write(w, value);
			return Encoding.UTF8.GetString(ms.ToArray());
		}

		static void Write (Utf8JsonWriter w, object o) {
			if (o == null) w.WriteNullValue();
			else if (o is string) w.WriteStringValue((string)o);
			else if (o is bool) w.WriteBooleanValue((bool)o);
			else if (o is IDictionary) {
				w.WriteStartObject();
				foreach (DictionaryEntry e in (IDictionary)o) {
					w.WritePropertyName(e.Key.ToString());
					Write(w, e.Value);
				}
				w.WriteEndObject();
			}
			else if (o is IEnumerable) {
				w.WriteStartArray();
				foreach (object i in (IEnumerable)o)
					Write(w, i);
				w.WriteEndArray();
			}
			else if (o is IConvertible && !(o is char)) w.WriteNumberValue(Convert.ToDecimal(o, CultureInfo.InvariantCulture));
			else w.WriteStringValue(o.ToString());
		}
	}
}

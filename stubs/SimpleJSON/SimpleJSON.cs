// Stand-in for the SimpleJSON library (not the real product): a JSON tree of objects, arrays and
// values that the game reads and builds; parsing and writing are handed on to System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJSON
{
	public abstract class JSONNode
	{
		private static readonly JsonDocumentOptions ReadOptions = new JsonDocumentOptions
		{
			AllowTrailingCommas = true,
			CommentHandling = JsonCommentHandling.Skip
		};

		private static readonly JsonWriterOptions WriteOptions = new JsonWriterOptions
		{
			Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
		};

		/// <summary>An absent key reads as null.</summary>
		public virtual JSONNode this[string aKey]
		{
			get { return null; }
			set { }
		}

		/// <summary>The value's text; objects and arrays have none.</summary>
		public virtual string AsString
		{
			get { return string.Empty; }
		}

		public int AsInt
		{
			get
			{
				int v;
				return int.TryParse(AsString, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
			}
		}

		public long AsLong
		{
			get
			{
				long v;
				return long.TryParse(AsString, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0L;
			}
		}

		public float AsFloat
		{
			get
			{
				float v;
				return float.TryParse(AsString, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f;
			}
		}

		public bool AsBool
		{
			get
			{
				bool v;
				return bool.TryParse(AsString, out v) ? v : !string.IsNullOrEmpty(AsString);
			}
		}

		public JSONArray AsArray
		{
			get { return this as JSONArray; }
		}

		public JSONClass AsObject
		{
			get { return this as JSONClass; }
		}

		public static implicit operator JSONNode(string s)
		{
			return s == null ? null : new JSONDataString(s);
		}

		/// <summary>A value's text; an object or array as its JSON text.</summary>
		public static explicit operator string(JSONNode d)
		{
			if (ReferenceEquals(d, null)) return null;
			// SimpleJSON makes this cast implicit and returns the node's Value, which is empty for
			// an object or array; here the cast is explicit and returns their JSON text.
			return d is JSONData ? d.AsString : d.ToString();
		}

		/// <summary>
		/// Empty or blank text gives null; text that is not JSON throws.
		/// </summary>
		public static JSONNode Parse(string aJSON)
		{
			if (string.IsNullOrWhiteSpace(aJSON))
			{
				return null;
			}
			using (var document = JsonDocument.Parse(aJSON, ReadOptions))
			{
				return FromElement(document.RootElement);
			}
		}

		private static JSONNode FromElement(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					var obj = new JSONClass();
					foreach (var property in element.EnumerateObject())
					{
						obj[property.Name] = FromElement(property.Value);
					}
					return obj;
				case JsonValueKind.Array:
					var array = new JSONArray();
					foreach (var item in element.EnumerateArray())
					{
						array.Add(FromElement(item));
					}
					return array;
				case JsonValueKind.String:
					return new JSONDataString(element.GetString());
				case JsonValueKind.Number:
				case JsonValueKind.True:
				case JsonValueKind.False:
					return new JSONData(element.GetRawText());
				default:
					return null;
			}
		}

		internal abstract void WriteTo(Utf8JsonWriter writer);

		internal static void Write(Utf8JsonWriter writer, JSONNode node)
		{
			if (node == null)
			{
				writer.WriteNullValue();
			}
			else
			{
				node.WriteTo(writer);
			}
		}

		/// <summary>The node as JSON text.</summary>
		public override string ToString()
		{
			using (var stream = new MemoryStream())
			{
				using (var writer = new Utf8JsonWriter(stream, WriteOptions))
				{
					WriteTo(writer);
				}
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}
	}

	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			return JSONNode.Parse(aJSON);
		}
	}

	/// <summary>A JSON object.</summary>
	public class JSONClass : JSONNode
	{
		public readonly Dictionary<string, JSONNode> Dict = new Dictionary<string, JSONNode>();

		public override JSONNode this[string aKey]
		{
			get
			{
				JSONNode value;
				// An absent key gives plain null, so a chained lookup or AsInt on it throws;
				// SimpleJSON returns a lazy node that compares equal to null and whose AsInt gives
				// 0.
				return Dict.TryGetValue(aKey, out value) ? value : null;
			}
			set { Dict[aKey] = value; }
		}

		internal override void WriteTo(Utf8JsonWriter writer)
		{
			writer.WriteStartObject();
			foreach (var pair in Dict)
			{
				writer.WritePropertyName(pair.Key);
				Write(writer, pair.Value);
			}
			writer.WriteEndObject();
		}
	}

	/// <summary>A JSON array.</summary>
	public class JSONArray : JSONNode, IEnumerable<JSONNode>
	{
		private readonly List<JSONNode> _list = new List<JSONNode>();

		public JSONNode this[int aIndex]
		{
			// An index out of range gives plain null, whereas SimpleJSON returns a lazy node that
			// compares equal to null.
			get { return aIndex >= 0 && aIndex < _list.Count ? _list[aIndex] : null; }
		}

		public int Count
		{
			get { return _list.Count; }
		}

		public IEnumerable<JSONNode> Children
		{
			get { return _list; }
		}

		public void Add(JSONNode aItem)
		{
			_list.Add(aItem);
		}

		public IEnumerator<JSONNode> GetEnumerator()
		{
			return _list.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		internal override void WriteTo(Utf8JsonWriter writer)
		{
			writer.WriteStartArray();
			foreach (var item in _list)
			{
				Write(writer, item);
			}
			writer.WriteEndArray();
		}
	}

	/// <summary>A number or true/false, kept as its JSON text.</summary>
	public class JSONData : JSONNode
	{
		protected readonly string Data;

		internal JSONData(string data)
		{
			Data = data;
		}

		public override string AsString
		{
			get { return Data; }
		}

		internal override void WriteTo(Utf8JsonWriter writer)
		{
			writer.WriteRawValue(Data);
		}
	}

	public class JSONDataString : JSONData
	{
		public JSONDataString(string aData) : base(aData ?? string.Empty)
		{
		}

		internal override void WriteTo(Utf8JsonWriter writer)
		{
			writer.WriteStringValue(Data);
		}
	}

	public class JSONDataInt : JSONData
	{
		public JSONDataInt(int aData) : base(aData.ToString(CultureInfo.InvariantCulture))
		{
		}
	}
}

// Stand-in for SimpleJSON (outside library): JSON.Parse builds a JSONNode tree with System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
			using (JsonDocument doc = JsonDocument.Parse(aJSON, options))
			{
				return JSONNode.From(doc.RootElement);
			}
		}
	}

	/// <summary>
	/// A value, array or object. A missing key or index gives a node that equals null, as the
	/// library's lazy creator does; it reads as "" / 0 and converts to a null string.
	/// </summary>
	public class JSONNode
	{
		internal static readonly JsonSerializerOptions TextOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		/// <summary>
		/// Read-only here: the library's indexers also have setters, and assigning through a
		/// missing key's lazy creator adds the new node to its parent. Nothing of that exists in
		/// this stub.
		/// </summary>
		public virtual JSONNode this[string aKey] { get { return new JSONLazyCreator(); } }
		public virtual string Value { get { return ""; } }

		public virtual JSONArray AsArray { get { return this as JSONArray; } }

		public int AsInt
		{
			get
			{
				int i;
				if (int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
					return i;
				double d;
				return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : 0;
			}
		}

		public float AsFloat
		{
			get
			{
				float f;
				return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
			}
		}

		public static implicit operator string(JSONNode d)
		{
			return (d == null) ? null : d.Value;
		}

		public static bool operator ==(JSONNode a, object b)
		{
			if (ReferenceEquals(a, b))
				return true;
			bool aNull = ReferenceEquals(a, null) || a is JSONLazyCreator;
			bool bNull = b == null || b is JSONLazyCreator;
			return aNull && bNull;
		}

		public static bool operator !=(JSONNode a, object b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return this == obj;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			Write(sb);
			return sb.ToString();
		}

		internal virtual void Write(StringBuilder sb)
		{
			sb.Append("null");
		}

		internal static JSONNode From(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Array:
					JSONArray array = new JSONArray();
					foreach (JsonElement item in e.EnumerateArray())
						array.list.Add(From(item));
					return array;
				case JsonValueKind.Object:
					JSONClass obj = new JSONClass();
					foreach (JsonProperty p in e.EnumerateObject())
						obj.dict[p.Name] = From(p.Value);
					return obj;
				case JsonValueKind.String:
					return new JSONData(e.GetString(), true);
				case JsonValueKind.Number:
					return new JSONData(e.GetRawText(), false);
				case JsonValueKind.True:
					return new JSONData("true", false);
				case JsonValueKind.False:
					return new JSONData("false", false);
				default:
					return new JSONLazyCreator();
			}
		}
	}

	/// <summary> A missing key, index or a JSON null: equal to null. </summary>
	public class JSONLazyCreator : JSONNode
	{
		/// <summary>
		/// Gives an empty array that belongs to nothing. The library's lazy creator also sets the
		/// new array into the parent it was read from.
		/// </summary>
		public override JSONArray AsArray { get { return new JSONArray(); } }
	}

	/// <summary> A string, number or boolean, kept as its text. </summary>
	public class JSONData : JSONNode
	{
		readonly string data;
		readonly bool quoted;

		public JSONData(string aData, bool isString = true)
		{
			data = aData;
			quoted = isString;
		}

		public override string Value { get { return data; } }

		internal override void Write(StringBuilder sb)
		{
			sb.Append(quoted ? JsonSerializer.Serialize(data, TextOptions) : data);
		}
	}

	public class JSONArray : JSONNode, IEnumerable<JSONNode>
	{
		internal readonly List<JSONNode> list = new List<JSONNode>();

		public JSONNode this[int aIndex]
		{
			get { return aIndex >= 0 && aIndex < list.Count ? list[aIndex] : new JSONLazyCreator(); }
		}

		public int Count { get { return list.Count; } }

		public IEnumerator<JSONNode> GetEnumerator()
		{
			return list.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return list.GetEnumerator();
		}

		internal override void Write(StringBuilder sb)
		{
			sb.Append('[');
			for (int i = 0; i < list.Count; i++)
			{
				if (i > 0) sb.Append(',');
				list[i].Write(sb);
			}
			sb.Append(']');
		}
	}

	public class JSONClass : JSONNode
	{
		internal readonly Dictionary<string, JSONNode> dict = new Dictionary<string, JSONNode>();

		public override JSONNode this[string aKey]
		{
			get
			{
				JSONNode node;
				return aKey != null && dict.TryGetValue(aKey, out node) ? node : new JSONLazyCreator();
			}
		}

		internal override void Write(StringBuilder sb)
		{
			sb.Append('{');
			bool first = true;
			foreach (KeyValuePair<string, JSONNode> kv in dict)
			{
				if (!first) sb.Append(',');
				first = false;
				sb.Append(JsonSerializer.Serialize(kv.Key, TextOptions)).Append(':');
				kv.Value.Write(sb);
			}
			sb.Append('}');
		}
	}
}

// Stand-in for the SimpleJSON library (not served by NuGet): JSON.Parse and a JSONNode read by key or
// position. Missing keys/positions give an empty node (Value "", AsInt 0, Count 0) so chained reads never crash.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
	public enum JSONNodeType { None, Object, Array, String, Number, Bool, Null }

	public class JSONNode
	{
		public JSONNodeType Tag { get; private set; }
		readonly List<string> _keys = new List<string>();
		readonly List<JSONNode> _items = new List<JSONNode>();
		string _value = string.Empty;

		JSONNode(JSONNodeType tag, string value = "") { Tag = tag; _value = value; }

		/// <summary>
		/// Both indexers here only read. SimpleJSON's indexers can also set, adding or replacing a
		/// child.
		/// </summary>
		public JSONNode this[string key]
		{
			get
			{
				int i = key == null ? -1 : _keys.IndexOf(key);
				return Tag == JSONNodeType.Object && i >= 0 ? _items[i] : new JSONNode(JSONNodeType.None);
			}
		}

		public JSONNode this[int index]
		{
			get
			{
				bool container = Tag == JSONNodeType.Object || Tag == JSONNodeType.Array;
				return container && index >= 0 && index < _items.Count ? _items[index] : new JSONNode(JSONNodeType.None);
			}
		}

		public int Count { get { return _items.Count; } }

		public string Value { get { return _value; } }

		public int AsInt
		{
			get
			{
				int i;
				if (int.TryParse(_value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
				return (int)AsFloat;
			}
		}

		public float AsFloat
		{
			get
			{
				float f;
				return float.TryParse(_value, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
			}
		}

		/// <summary>
		/// A missing key yields a non-null empty node here, so it converts to an empty string. In
		/// SimpleJSON the node for a missing key compares equal to null, so the conversion gives
		/// null.
		/// </summary>
		public static implicit operator string(JSONNode node) { return node == null ? null : node.Value; }

		public override string ToString()
		{
			var sb = new StringBuilder();
			Write(sb);
			return sb.ToString();
		}

		void Write(StringBuilder sb)
		{
			switch (Tag)
			{
			case JSONNodeType.Object:
			case JSONNodeType.Array:
				bool obj = Tag == JSONNodeType.Object;
				sb.Append(obj ? '{' : '[');
				for (int i = 0; i < _items.Count; i++)
				{
					if (i > 0) sb.Append(',');
					if (obj) { Quote(sb, _keys[i]); sb.Append(':'); }
					_items[i].Write(sb);
				}
				sb.Append(obj ? '}' : ']');
				break;
			case JSONNodeType.String: Quote(sb, _value); break;
			case JSONNodeType.Null: sb.Append("null"); break;
			default: sb.Append(_value); break;
			}
		}

		static void Quote(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
				case '"': sb.Append("\\\""); break;
				case '\\': sb.Append("\\\\"); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				case '\b': sb.Append("\\b"); break;
				case '\f': sb.Append("\\f"); break;
				default:
					if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
					else sb.Append(c);
					break;
				}
			}
			sb.Append('"');
		}

		internal sealed class Parser
		{
			readonly string _s;
			int _p;

			internal Parser(string s) { _s = s; }

			internal JSONNode ParseDocument()
			{
				JSONNode node = ParseValue();
				SkipSpace();
				if (_p < _s.Length) throw Error("unexpected text after the value");
				return node;
			}

			JSONNode ParseValue()
			{
				SkipSpace();
				if (_p >= _s.Length) throw Error("unexpected end of text");
				char c = _s[_p];
				if (c == '{') return ParseContainer(JSONNodeType.Object, '}');
				if (c == '[') return ParseContainer(JSONNodeType.Array, ']');
				if (c == '"') return new JSONNode(JSONNodeType.String, ParseString());
				if (Word("true")) return new JSONNode(JSONNodeType.Bool, "true");
				if (Word("false")) return new JSONNode(JSONNodeType.Bool, "false");
				if (Word("null")) return new JSONNode(JSONNodeType.Null);
				int start = _p;
				while (_p < _s.Length && "+-0123456789.eE".IndexOf(_s[_p]) >= 0) _p++;
				double d;
				string num = _s.Substring(start, _p - start);
				if (!double.TryParse(num, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) throw Error("bad value");
				return new JSONNode(JSONNodeType.Number, num);
			}

			JSONNode ParseContainer(JSONNodeType tag, char close)
			{
				var node = new JSONNode(tag);
				_p++;
				SkipSpace();
				if (_p < _s.Length && _s[_p] == close) { _p++; return node; }
				while (true)
				{
					if (tag == JSONNodeType.Object)
					{
						SkipSpace();
						if (_p >= _s.Length || _s[_p] != '"') throw Error("expected a key");
						string key = ParseString();
						SkipSpace();
						Expect(':');
						JSONNode value = ParseValue();
						int i = node._keys.IndexOf(key);
						if (i >= 0) { node._items[i] = value; }
						else { node._keys.Add(key); node._items.Add(value); }
					}
					else node._items.Add(ParseValue());
					SkipSpace();
					if (_p < _s.Length && _s[_p] == ',') { _p++; continue; }
					Expect(close);
					return node;
				}
			}

			string ParseString()
			{
				var sb = new StringBuilder();
				_p++;
				while (_p < _s.Length)
				{
					char c = _s[_p++];
					if (c == '"') return sb.ToString();
					if (c != '\\') { sb.Append(c); continue; }
					if (_p >= _s.Length) break;
					char e = _s[_p++];
					switch (e)
					{
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'u':
						if (_p + 4 > _s.Length) throw Error("bad \\u escape");
						sb.Append((char)int.Parse(_s.Substring(_p, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
						_p += 4;
						break;
					default: sb.Append(e); break;
					}
				}
				throw Error("unterminated string");
			}

			bool Word(string w)
			{
				if (string.CompareOrdinal(_s, _p, w, 0, w.Length) != 0) return false;
				_p += w.Length;
				return true;
			}

			void Expect(char c)
			{
				if (_p >= _s.Length || _s[_p] != c) throw Error("expected '" + c + "'");
				_p++;
			}

			void SkipSpace() { while (_p < _s.Length && char.IsWhiteSpace(_s[_p])) _p++; }

			Exception Error(string what) { return new FormatException("JSON parse error at " + _p + ": " + what); }
		}
	}

	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			return new JSONNode.Parser(text ?? string.Empty).ParseDocument();
		}
	}
}

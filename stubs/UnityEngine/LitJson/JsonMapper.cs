// Stand-in for the LitJson plug-in (not LitJson's code): JsonMapper.ToObject over System.Text.Json.
using System.Text.Json;

namespace LitJson
{
	public class JsonData
	{
		readonly JsonElement m_Element;
		internal JsonData(JsonElement element) { m_Element = element; }

		public int Count
		{
			get { return m_Element.ValueKind == JsonValueKind.Array ? m_Element.GetArrayLength() : m_Element.EnumerateObject().Count(); }
		}
		/// <summary>
		/// Both indexers only read in this stub; LitJson's JsonData indexers can also set values.
		/// </summary>
		public JsonData this[int index] { get { return new JsonData(m_Element[index]); } }
		public JsonData this[string key] { get { return new JsonData(m_Element.GetProperty(key)); } }
		public bool IsArray { get { return m_Element.ValueKind == JsonValueKind.Array; } }

		// A string's text, a number's digits.
		public override string ToString()
		{
			return m_Element.ValueKind == JsonValueKind.String ? m_Element.GetString() : m_Element.GetRawText();
		}
	}

	static class Extensions
	{
		public static int Count(this JsonElement.ObjectEnumerator e) { int n = 0; foreach (JsonProperty p in e) n++; return n; }
	}

	public static class JsonMapper
	{
		public static JsonData ToObject(string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json)) return new JsonData(doc.RootElement.Clone());
		}
	}
}

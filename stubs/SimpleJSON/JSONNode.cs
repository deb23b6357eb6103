/*
 * Stand-in for the SimpleJSON plug-in on System.Text.Json: parse, count, index by position or key,
 * and the text of a value ("" for what is missing).
 */
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		readonly JsonElement element;

		JSONNode(JsonElement element) { this.element = element; }

		public static JSONNode Parse(string text) => new JSONNode(JsonDocument.Parse(text).RootElement.Clone());

		public int Count => element.ValueKind == JsonValueKind.Array ? element.GetArrayLength() : element.ValueKind == JsonValueKind.Object ? element.EnumerateObject().Count() : 0;

		public JSONNode this[int index] => new JSONNode(
			element.ValueKind == JsonValueKind.Array && index < Count ? element[index] :
			element.ValueKind == JsonValueKind.Object && index < Count ? element.EnumerateObject().ElementAt(index).Value : default);

		public JSONNode this[string key] => new JSONNode(element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out JsonElement v) ? v : default);

		public string Value => element.ValueKind == JsonValueKind.String ? element.GetString() :
			element.ValueKind == JsonValueKind.Undefined || element.ValueKind == JsonValueKind.Null ? "" : element.GetRawText();
	}
}

// Stand-in for the SimpleJSON library, which is not served here: the members gameServicesManager
// calls, with the parsing and writing handed to System.Text.Json.
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public class JSONNode
	{
		private JsonNode node;
		private JsonObject parent;
		private string key;

		public static JSONNode Parse(string json)
		{
			return new JSONNode { node = JsonNode.Parse(json) };
		}

		// A missing key gives a node that reads 0 and is added once a value is set.
		public JSONNode this[string key]
		{
			get { return new JSONNode { parent = node as JsonObject, key = key, node = node is JsonObject ? node[key] : null }; }
		}

		public int AsInt
		{
			get
			{
				int value;
				int.TryParse(node == null ? null : node.ToString(), out value);
				return value;
			}
			set
			{
				parent[key] = value;
				node = parent[key];
			}
		}

		public override string ToString()
		{
			return node.ToJsonString();
		}
	}
}

// Stand-in for JsonFx.Json, which no registry serves: hands on to Newtonsoft.Json, and reads a JSON
// object as Dictionary<string, object> and an array of objects as Dictionary<string, object>[].
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JsonFx.Json
{
	public static class JsonWriter
	{
		public static string Serialize(object value) { return JsonConvert.SerializeObject(value); }
	}

	public static class JsonReader
	{
		public static T Deserialize<T>(string value)
		{
			JToken token = JToken.Parse(value);
			object plain = Plain(token);
			return plain is T ? (T)plain : token.ToObject<T>();
		}

		static object Plain(JToken token)
		{
			var obj = token as JObject;
			if (obj != null) return obj.Properties().ToDictionary(p => p.Name, p => Plain(p.Value));
			var array = token as JArray;
			if (array == null) return ((JValue)token).Value;
			object[] items = array.Select(Plain).ToArray();
			if (items.Length > 0 && items.All(i => i is Dictionary<string, object>))
				return items.Cast<Dictionary<string, object>>().ToArray();
			return items;
		}
	}
}

using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace fenladex
{
  /// <summary>
  /// JSON objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, and values stay
  /// strings, numbers (long or double) and bools. Texts that look like dates stay texts.
  /// </summary>
  public static class Json
  {
    private static readonly JsonSerializerSettings settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

    public static object Deserialize(string json)
    {
      return ToObject(JsonConvert.DeserializeObject<JToken>(json, settings));
    }

    public static string Serialize(object obj)
    {
      return JsonConvert.SerializeObject(obj);
    }

    private static object ToObject(JToken token)
    {
      if (token is JObject)
        return ((JObject) token).Properties().ToDictionary(p => p.Name, p => ToObject(p.Value));
      if (token is JArray)
        return token.Select(ToObject).ToList();
      return ((JValue) token).Value;
    }
  }
}

// Replacement for the outside JSON helper, written from its callers and handing on to
// Newtonsoft.Json: objects decode to Hashtable, arrays to List<object>, numbers to int (long when
// larger) or double, and true, false, strings and null as they are. Encode is the reverse.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class Json
{
    public static Hashtable Decode(string json)
    {
        JsonTextReader reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None };
        return (Hashtable)ToObject(JToken.ReadFrom(reader));
    }

    public static string Encode(object obj)
    {
        return JsonConvert.SerializeObject(obj);
    }

    private static object ToObject(JToken token)
    {
        switch (token.Type)
        {
            case JTokenType.Object:
                Hashtable table = new Hashtable();
                foreach (JProperty p in ((JObject)token).Properties()) table[p.Name] = ToObject(p.Value);
                return table;
            case JTokenType.Array:
                return token.Select(ToObject).ToList();
            case JTokenType.Integer:
                long value = (long)token;
                return value >= int.MinValue && value <= int.MaxValue ? (object)(int)value : value;
            case JTokenType.Float:
                return (double)token;
            case JTokenType.Null:
                return null;
            default:
                return ((JValue)token).Value;
        }
    }
}

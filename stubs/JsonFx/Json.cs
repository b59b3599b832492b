// Stand-in for JsonFx's reader and writer: hands on to Newtonsoft.Json over public fields.
using Newtonsoft.Json;

namespace JsonFx.Json
{
    public static class JsonReader
    {
        public static T Deserialize<T>(string strJson)
        {
            return JsonConvert.DeserializeObject<T>(strJson);
        }
    }

    public static class JsonWriter
    {
        public static string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}

using Newtonsoft.Json;
using System;

namespace ZenleNo
{
    /// <summary>
    /// Wraps Newtonsoft.Json with one shared settings object, which every method except
    /// DeserializeToDynamic applies.
    /// </summary>
    public class JsonConverterUtil
    {
        private JsonSerializerSettings serializerSettings;
        public JsonConverterUtil()
        {
            // Every object is written with its type name and read back by it, so text from
            // Serialize must be read with these same settings. A reference cycle throws rather
            // than being cut.
            serializerSettings = new JsonSerializerSettings()
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Error,
                NullValueHandling = NullValueHandling.Include,
                DefaultValueHandling = DefaultValueHandling.Include,
                TypeNameHandling = TypeNameHandling.All,
                Formatting = Formatting.None,
                TypeNameAssemblyFormat=System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple
            };
        }

        public string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj, serializerSettings);
        }

        public T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, serializerSettings);
        }
        public dynamic DeserializeToDynamic(string json)
        {
            // Uses default settings rather than serializerSettings.
            return JsonConvert.DeserializeObject<dynamic>(json);
        }
        public dynamic Deserialize(string json)
        {
            return JsonConvert.DeserializeObject(json, serializerSettings);
        }
        public dynamic Deserialize(string json, Type type)
        {
            return JsonConvert.DeserializeObject(json, type, serializerSettings);
        }
    }
}

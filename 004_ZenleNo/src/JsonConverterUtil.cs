/*
 * Wraps Json.NET with one shared settings object: writing puts a type name into every object and
 * collection, and reading resolves those names through a binder that admits only types from this
 * program's own assembly. DeserializeToDynamic uses default settings instead.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;

namespace ZenleNo
{
    public class JsonConverterUtil
    {
        private JsonSerializerSettings serializerSettings;
        public JsonConverterUtil()
        {
            // The simple assembly style writes names without version, which matches the binder's
            // comparison with GetName().Name; a reference loop in the object graph throws instead
            // of being skipped.
            serializerSettings = new JsonSerializerSettings()
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Error,
                NullValueHandling = NullValueHandling.Include,
                DefaultValueHandling = DefaultValueHandling.Include,
                TypeNameHandling = TypeNameHandling.All,
                Formatting = Formatting.None,
                TypeNameAssemblyFormat=System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple,
                SerializationBinder = new OwnTypesBinder()
            };
        }

        // Type names read from JSON may name only this program's own types.
        private class OwnTypesBinder : DefaultSerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // A name from any other assembly fails the whole read, with both names in the
                // message.
                if (assemblyName != typeof(JsonConverterUtil).Assembly.GetName().Name)
                    throw new JsonSerializationException(typeName + ", " + assemblyName);
                return base.BindToType(assemblyName, typeName);
            }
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
            // Without the shared settings, type-name entries stay ordinary properties and the
            // binder is never consulted.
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

/*
 * Lets JSON deserialization pick a concrete subclass of T by looking at the incoming JSON before
 * building it. ReadJson loads the whole object into memory and passes it to the subclass's Create
 * method, which returns an empty instance. The serializer then fills that instance from the same
 * JSON. Writing is switched off, so serialization falls back to Json.NET's default behaviour.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.JsonConverters
{
    public abstract class JsonCreationConverter<T> : JsonConverter
    {
        /// <summary>
        /// Receives the whole loaded object so a subclass can test which properties are present. It
        /// must return a non-null instance ready to be populated.
        /// </summary>
        protected abstract T Create(Type objectType, JObject jsonObject);

        /// <summary>
        /// False tells Json.NET not to route writes through this converter, so WriteJson below is
        /// not reached by normal serialization.
        /// </summary>
        public override bool CanWrite
        {
            get { return false; }
        }

        public override bool CanConvert(Type objectType)
        {
            // Also accepts subtypes of T, so one converter registered for the base type covers
            // every derived type.
            return typeof(T).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType,
                                        object existingValue, JsonSerializer serializer)
        {
            // The token at the reader must be a JSON object; JObject.Load throws on arrays or
            // primitives. existingValue is ignored.
            var jsonObject = JObject.Load(reader);
            var target = Create(objectType, jsonObject);
            // Populate needs a fresh reader because JObject.Load has already consumed the original
            // one.
            serializer.Populate(jsonObject.CreateReader(), target);
            return target;
        }

        public override void WriteJson(JsonWriter writer, object value,
                                       JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }
}

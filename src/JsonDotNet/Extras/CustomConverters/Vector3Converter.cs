using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace JsonDotNet.Extras.CustomConverters
{
    /// <summary>
    /// Writes objects of type <see cref="Vector3"/> as a <see cref="JObject"/> allowing for easy
    /// inspection of JSON objects when debugging. Also helps with round-trip serialization.
    /// </summary>
    public class Vector3Converter : JsonConverter
    {
        /// <summary>
        /// Overrides <see cref="JsonConverter.WriteJson"/>.
        /// </summary>
        /// <param name="writer">The <see cref="JsonWriter"/> used to return the serialized <see cref="JToken"/>.</param>
        /// <param name="value">The value being serialized.</param>
        /// <param name="serializer">The calling serializer.</param>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            JToken t = JToken.FromObject(new { ((Vector3) value).x, ((Vector3) value).y, ((Vector3) value).z });

            if (t.Type != JTokenType.Object) {
                t.WriteTo(writer);
            }
            else {
                JObject o = (JObject) t;
                var propertyNames = o.Properties().Where(p => p.Name == "x" || p.Name == "y" || p.Name == "z").Select(p => p.Name).ToList();
                o.AddFirst(new JProperty("Keys", new JArray(propertyNames)));
                o.WriteTo(writer);
            }
        }

        /// <summary>
        /// Overrides <see cref="JsonConverter.ReadJson"/>.
        /// </summary>
        /// <remarks>
        /// <para>We always check <see cref="CanRead"/> before calling this method and return false.
        /// When the <see cref="JsonTextReader"/> goes to read the token, it skips the token (and this converter).</para>
        /// </remarks>
        /// <param name="reader">The <see cref="JsonReader"/> being read.</param>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="existingValue">The existing value of object being read.</param>
        /// <param name="serializer">The calling serializer.</param>
        /// <returns>The object value.</returns>
        public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue,
                                        JsonSerializer serializer)
        {
            throw new System.NotImplementedException("Unnecessary because CanRead is false. The type will skip the converter.");
        }

        /// <summary>
        /// Overrides <see cref="JsonConverter.CanRead"/>.
        /// </summary>
        /// <remarks>
        /// When the <see cref="JsonTextReader"/> goes to read the token, it will skip the token because we always return
        /// false. If later, there is a valid use case for reading this converter, we will have to add a new reader that
        /// returns new Vector3() for our use case.
        /// </remarks>
        public override bool CanRead
        {
            get { return false; }
        }

        /// <summary>
        /// Overrides <see cref="JsonConverter.CanConvert"/>.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        /// <returns>Value indicating whether this converter can convert the provided object type.</returns>
        public override bool CanConvert(System.Type objectType)
        {
            return objectType == typeof(Vector3);
        }
    }
}

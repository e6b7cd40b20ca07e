/*
 * Static wrappers over Newtonsoft.Json's JsonConvert using its default settings.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Client.Common.Base
{
    public class JsonHelper
    {
        public static string SerializeObject(object o)
        {
            return JsonConvert.SerializeObject(o);
        }

        public static T DeserializeJsonToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static List<T> DeserializeJsonToList<T>(string json)
        {
            // Expects the JSON to be an array.
            return JsonConvert.DeserializeObject<List<T>>(json);
        }

        /// <summary>
        /// The sample object only supplies the anonymous type to deserialize into; its values are
        /// not used.
        /// </summary>
        public static T DeserializeAnonymousType<T>(string json, T anonymousTypeObject)
        {
            return JsonConvert.DeserializeAnonymousType(json, anonymousTypeObject);
        }
    }
}

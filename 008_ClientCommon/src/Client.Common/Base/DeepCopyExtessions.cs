/*
 * Copies through a Newtonsoft JSON round trip, so only serialized members survive, and a null
 * input returns default(T).
 */
namespace Client.Common.Base
{
    public static class DeepCopyExtessions
    {
        /// <summary>
        /// 经 json 复制出一份独立的对象
        /// </summary>
        public static T DeepCopy<T>(this T obj)
        {
            return JsonHelper.DeserializeJsonToObject<T>(JsonHelper.SerializeObject(obj));
        }
    }
}

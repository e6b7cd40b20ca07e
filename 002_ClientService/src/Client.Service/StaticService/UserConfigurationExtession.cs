/*
 * Converts stored configuration: a name string into an enum member, and a deserialized JSON object
 * into a dictionary.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Client.Service.StaticService
{
    public static class UserConfigurationExtession
    {
        /// <summary>
        /// 配置中保存的名称转为枚举
        /// </summary>
        public static T ToEnum<T>(this string name) where T : struct
        {
            // Matching ignores case, so "ocr" gives OCR, and numeric strings also parse. An
            // unknown name or a non-enum T throws ArgumentException.
            return (T)Enum.Parse(typeof(T), name, true);
        }
    }

    public static class JsonToAnonymousObject
    {
        /// <summary>
        /// 反序列化得到的json对象转为字典
        /// </summary>
        public static Dictionary<string, object> ToAnonymousDic(object jsonObject)
        {
            // Anything other than a JObject throws InvalidCastException. Leaf values unwrap to CLR
            // values ({"a":1} gives a long 1), while nested objects and arrays stay as JTokens.
            return ((JObject)jsonObject).Properties().ToDictionary(T => T.Name, T => T.Value is JValue value ? value.Value : T.Value);
        }
    }
}

/*
 * Gives an enum value display text: a localized resource first, then a DescriptionAttribute, then
 * the name if nameInstead is set.
 */
using System;
using System.ComponentModel;

namespace Core.Model
{
    public static class EnumExtension
    {
        /// <summary>
        /// 取枚举的本地化描述：资源 Enum_类型_名称，其次 DescriptionAttribute，nameInstead 为 true 时再次取名称
        /// </summary>
        public static string GetDescription(this Enum value, bool nameInstead)
        {
            var type = value.GetType();
            var name = Enum.GetName(type, value);
            // GetName returns null for undefined values such as (TranslateMode)99, which then give
            // "99" or null.
            if (name == null)
            {
                return nameInstead ? value.ToString() : null;
            }

            // The key follows the pattern Enum_{type}_{name}, for example Enum_TranslateMode_OCR,
            // and is looked up for Resources.Culture.
            var text = Resources.ResourceManager.GetString("Enum_" + type.Name + "_" + name, Resources.Culture);
            if (text != null)
            {
                return text;
            }

            var attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(type.GetField(name), typeof(DescriptionAttribute));
            if (attribute != null)
            {
                return attribute.Description;
            }

            return nameInstead ? name : null;
        }
    }
}

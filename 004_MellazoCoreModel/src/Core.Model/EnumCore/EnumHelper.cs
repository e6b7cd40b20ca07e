/*
 * Lists an enum's members by reflection as EnumField name/value pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Core.Model.EnumCore
{
    public static class EnumHelper
    {
        public static IEnumerable<EnumField> GetEnumFields(Type enumType)
        {
            // The check runs at the call, before the lazy Select exists, so a non-enum type fails
            // right away rather than on first enumeration.
            if (!enumType.IsEnum)
            {
                throw new ArgumentException(string.Format(Resources.Arg_MustBeEnum, enumType, typeof(Enum)), nameof(enumType));
            }

            // Yields one entry per declared field, so each alias appears with its shared value.
            return enumType.GetFields(BindingFlags.Public | BindingFlags.Static)
                .Select(fi => new EnumField(fi.Name, Convert.ToInt32(fi.GetValue(null))));
        }
    }
}

/*
 * Enum helpers: all distinct values as a list, and a case-sensitive parse by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Core.Model
{
    public static class InnerHelper
    {
        public static List<T> ToEnumList<T>() where T : Enum
        {
            // Distinct drops aliases, so TranslateMode yields 10 values rather than 13.
            return Enum.GetValues(typeof(T)).Cast<T>().Distinct().ToList();
        }

        public static T ToEnumFromName<T>(string name) where T : Enum
        {
            // Unlike ToEnum, matching is case-sensitive, so "ocr" throws.
            return (T)Enum.Parse(typeof(T), name);
        }
    }
}

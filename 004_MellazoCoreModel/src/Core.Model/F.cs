/*
 * Collects a type's public constants into a name-to-value dictionary, with an optional field
 * filter.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Core.Model
{
    public static class F
    {
        /// <summary>
        /// 取类型的常量（名称 => 值），可按字段过滤
        /// </summary>
        public static Dictionary<string, object> GetConsts(Type type, Func<FieldInfo, bool> filter = null)
        {
            var consts = new Dictionary<string, object>();
            foreach (var fi in type.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy))
            {
                // IsLiteral without IsInitOnly keeps const fields and skips static readonly ones.
                // FlattenHierarchy adds public constants from base classes.
                if (!fi.IsLiteral || fi.IsInitOnly) continue;
                if (filter != null && !filter(fi)) continue;
                // Returns the stored literal, so an enum-typed const yields its underlying
                // integer.
                consts.Add(fi.Name, fi.GetRawConstantValue());
            }

            return consts;
        }
    }
}

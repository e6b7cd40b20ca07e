/*
 * Builds, once per process, a table that pairs every LanguageType except undefined with a .NET
 * CultureInfo, and answers lookups in both directions. The static constructor walks the enum
 * fields in order and fills two parallel arrays at the same index. It also fills two dictionaries,
 * one keyed by enum value and one by culture. Culture lookups that miss fall back to the parent
 * and then the grandparent culture, so a specific culture resolves to its neutral language entry.
 */
using System.Linq;
using Core.Model.EnumCore;

namespace Core.Model;

public static class LanguageHelper
{
    private const string zhHans = "zh-Hans";
    private const string zhHant = "zh-Hant";
    private const int undefine = (int)LanguageType.undefined;

    private static System.Globalization.CultureInfo[] _cultureInfos;
    private static LangCultureInfo[] _langLanguageInfos;
    private static System.Collections.Generic.Dictionary<int, LangCultureInfo> _langLanguageInfoDic;
    private static System.Collections.Generic.Dictionary<System.Globalization.CultureInfo, LangCultureInfo> _cultureLanguageInfoDic;

    static LanguageHelper()
    {
        var enumFields = EnumHelper.GetEnumFields(typeof(LanguageType)).Where(x => x.Value != undefine).ToArray();
        var length = enumFields.Length;

        _cultureInfos = new System.Globalization.CultureInfo[length];
        _langLanguageInfos = new LangCultureInfo[length];
        _langLanguageInfoDic = new System.Collections.Generic.Dictionary<int, LangCultureInfo>(length);
        _cultureLanguageInfoDic = new System.Collections.Generic.Dictionary<System.Globalization.CultureInfo, LangCultureInfo>(length);

        // Enum names double as culture names ("en", "fr"), except zs and zt, which become zh-Hans
        // and zh-Hant. A name .NET does not know makes GetCultureInfo throw, and then the type
        // fails to initialise.
        string LanguageTypeZsStr = nameof(LanguageType.zs);
        string LanguageTypeZtStr = nameof(LanguageType.zt);
        for (int i = 0; i < length; i++)
        {
            EnumField enumField = enumFields[i];
            string cultureName = enumField.Name;
            if (cultureName == LanguageTypeZsStr)
            {
                cultureName = zhHans;
            }
            else if (cultureName == LanguageTypeZtStr)
            {
                cultureName = zhHant;
            }

            var cultureInfo = System.Globalization.CultureInfo.GetCultureInfo(cultureName);
            _cultureInfos[i] = cultureInfo;

            int value = enumField.Value;//和 LanguageType.undefined 无关
            LanguageType lang = (LanguageType)System.Enum.ToObject(typeof(LanguageType), value);
            var langCultureInfo = new LangCultureInfo(enumField, lang, cultureInfo);
            _langLanguageInfos[i] = langCultureInfo;
            // Add throws on a repeated enum value or culture, so each must occur only once in
            // LanguageType.
            _langLanguageInfoDic.Add(value, langCultureInfo);
            _cultureLanguageInfoDic.Add(cultureInfo, langCultureInfo);
        }
    }

    /// <summary>
    /// Returns the shared array itself, so a change made by one caller is seen by every later
    /// caller; the same holds for the dictionaries below.
    /// </summary>
    public static System.Globalization.CultureInfo[] GetCultureInfos() => _cultureInfos;

    public static LangCultureInfo[] GetLangCultureInfos() => _langLanguageInfos;

    public static System.Collections.Generic.Dictionary<int, LangCultureInfo> GetLangCultureInfoDic() => _langLanguageInfoDic;

    public static System.Collections.Generic.Dictionary<System.Globalization.CultureInfo, LangCultureInfo> GetCultureInfoLangDic() => _cultureLanguageInfoDic;

    /// <summary>
    /// Uses the dictionary indexer, so undefined, or any value not in the table, throws
    /// KeyNotFoundException.
    /// </summary>
    public static System.Globalization.CultureInfo GetCultureInfo(LanguageType languageType)
    {
        int value = (int)languageType;
        return _langLanguageInfoDic[value].CultureInfo;
    }

    public static LanguageType GetLanguageType(System.Globalization.CultureInfo cultureInfo)
    {
        return GetLanguageTypeValue(cultureInfo)?.Lang ?? LanguageType.undefined;
    }

    /// <summary>
    /// Example: en-US misses, then its parent en is found. A culture whose parent is the invariant
    /// culture is only tried itself. Returns null when no level matches, which GetLanguageType
    /// turns into undefined. A null argument throws from TryGetValue.
    /// </summary>
    public static LangCultureInfo GetLanguageTypeValue(System.Globalization.CultureInfo cultureInfo)
    {
        if (!_cultureLanguageInfoDic.TryGetValue(cultureInfo, out LangCultureInfo langCultureInfo))
        {
            var invariantCulture = System.Globalization.CultureInfo.InvariantCulture;
            if (!ReferenceEquals(cultureInfo.Parent, invariantCulture))
            {
                if (!_cultureLanguageInfoDic.TryGetValue(cultureInfo.Parent, out langCultureInfo))
                {
                    if (!ReferenceEquals(cultureInfo.Parent.Parent, invariantCulture))
                    {
                        _cultureLanguageInfoDic.TryGetValue(cultureInfo.Parent.Parent, out langCultureInfo);
                    }
                }
            }
        }
        return langCultureInfo;
    }
}

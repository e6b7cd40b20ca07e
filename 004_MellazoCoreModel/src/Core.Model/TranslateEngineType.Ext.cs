/*
 * Translates between engine names and short engine codes. A static table, filled once when the
 * type is initialized, maps each listed TranslateEngineType member name to its code. The lookup
 * methods scan that table linearly in either direction, while ToTranslateEngineType parses an enum
 * name instead of a code.
 */
using System.Collections.Generic;
using System.Linq;

namespace Core.Model
{
    public static class TranslateEngineTypeExtension
    {
        static TranslateEngineTypeExtension()
        {
            Dic = new Dictionary<string, string>();

            // Keys come from nameof, so renaming an enum member renames its key; a duplicate key
            // would make Add throw and the type would fail to initialize.
            Dic.Add(nameof(TranslateEngineType.FanYiJun), "001");
            Dic.Add(nameof(TranslateEngineType.Sogou), "002");
            Dic.Add(nameof(TranslateEngineType.Niu), "003");
            Dic.Add(nameof(TranslateEngineType.Google), "004");
            Dic.Add(nameof(TranslateEngineType.Ali), "005");
            Dic.Add(nameof(TranslateEngineType.Baidu), "006");
            Dic.Add(nameof(TranslateEngineType.AtmanMedical), "007A");
            Dic.Add(nameof(TranslateEngineType.AtmanPolitical), "007B");
            Dic.Add(nameof(TranslateEngineType.AtmanLaw), "007C");
            Dic.Add(nameof(TranslateEngineType.AtmanPatentElectrical), "007D");
            Dic.Add(nameof(TranslateEngineType.AtmanTechnology), "007E");
            Dic.Add(nameof(TranslateEngineType.AtmanFinance), "007F");
            Dic.Add(nameof(TranslateEngineType.YouDao), "009");
            Dic.Add(nameof(TranslateEngineType.NewTranxNormal), "010A");
            Dic.Add(nameof(TranslateEngineType.NewTranxInternationalProject), "010B");
            Dic.Add(nameof(TranslateEngineType.NewTranxFinancial), "010C");
            Dic.Add(nameof(TranslateEngineType.NewTranxLegalContract), "010D");
            Dic.Add(nameof(TranslateEngineType.NewTranxPatent), "010E");
            Dic.Add(nameof(TranslateEngineType.NewTranxBiologicalMedicine), "010F");
            Dic.Add(nameof(TranslateEngineType.NewTranxItCommunication), "010G");
            Dic.Add(nameof(TranslateEngineType.NewTranxTravelingSpokenLanguage), "010H");
            Dic.Add(nameof(TranslateEngineType.NewTranxNewsMedia), "010I");

            Dic.Add(nameof(TranslateEngineType.Amazon), "011");
            Dic.Add(nameof(TranslateEngineType.Yandex), "012");
            Dic.Add(nameof(TranslateEngineType.DeepL), "013");
            Dic.Add(nameof(TranslateEngineType.Papago), "014");
            // Enum members not listed here, such as Undefined, have no code.
            Dic.Add(nameof(TranslateEngineType.Offline), "015");
        }

        private static readonly Dictionary<string, string> Dic;

        public static TranslateEngineType ToTranslateEngineType(this string s)
        {
            // Takes an enum member name, not a code such as "004"; null or empty input gives
            // Undefined.
            if (string.IsNullOrEmpty(s)) return TranslateEngineType.Undefined;
            return InnerHelper.ToEnumFromName<TranslateEngineType>(s);
        }

        public static bool TryGetEngineType(this string engineTypeCode, out string engineType)
        {
            // Codes are matched with ordinal string equality and the first entry with that code
            // wins; when nothing matches, engineType is set to null and the method returns false.
            foreach (var item in Dic)
            {
                if (item.Value == engineTypeCode)
                {
                    engineType = item.Key;
                    return true;
                }
            }

            engineType = null;
            return false;
        }

        public static string ToEngineTypeFromCode(this string s)
        {
            // When no code matches, FirstOrDefault yields a default pair, so the result is null.
            return Dic.FirstOrDefault(x => x.Value == s).Key;
        }

        public static string ToEngineTypeCodeFromName(this string s)
        {
            // Finds the name by scanning the entries, and gives the same null result when the name
            // is absent.
            return Dic.FirstOrDefault(x => x.Key == s).Value;
        }
    }
}

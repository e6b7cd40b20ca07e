/*
 * Immutable bundle of an EnumField, a LanguageType and a CultureInfo. The constructor stores them
 * as given without checking that they agree.
 */
using System.Globalization;
using Core.Model.EnumCore;

namespace Core.Model
{
    public class LangCultureInfo
    {
        public LangCultureInfo(EnumField enumField, LanguageType lang, CultureInfo cultureInfo)
        {
            EnumField = enumField;
            Lang = lang;
            CultureInfo = cultureInfo;
        }

        public EnumField EnumField { get; }

        public LanguageType Lang { get; }

        public CultureInfo CultureInfo { get; }
    }
}

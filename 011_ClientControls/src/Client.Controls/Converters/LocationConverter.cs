/*
 * Value converters for XAML bindings. Two of them compare the bound value's string form with the
 * converter parameter to give a bool, two build a displayed version name from a localized label,
 * and one picks a font size. The name converters use reflection to find a string property named
 * StringLabel_<value>Version on LangUnit and read it from LanguageManager.Lang. They then rewrite
 * it according to CacheService.Current.SepicalLang, CountryBase.CountryRegion and the
 * foreign-version and custom-name flags. None of the converters keeps state: each call reads the
 * cache and region afresh, so changed settings show only when a binding re-evaluates.
 */
using System;
using System.Linq;
using System.Windows.Data;
using Client.EntityModels;
using Client.EntityModels.Login;
using System.Globalization;
using Client.Basic;
using System.Reflection;
using Client.Service.StaticService;

namespace Client.Controls.Converters
{
    /// <summary>
    /// Two-way bool converter between a location value and a fixed option given as the converter
    /// parameter.
    /// </summary>
    public class LocationConverter : IValueConverter
    {
        /// <summary>
        /// Compares string forms, so an enum value Foo and the parameter text "Foo" give true; both
        /// value and parameter must be non-null.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string currentOption = value.ToString();
            string buttonType = parameter.ToString();
            return currentOption == buttonType;
        }

        /// <summary>
        /// Ignores value and parses the parameter into LocationEnum, so the same member comes back
        /// whether the bound bool is true or false; a parameter that is not a member name makes
        /// Enum.Parse throw ArgumentException.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Enum.Parse(typeof(Client.EntityModels.Enums.LocationEnum), parameter.ToString());
        }
    }

    /// <summary>
    /// Same pattern as LocationConverter, but for a language code kept as a plain string.
    /// </summary>
    public class LangConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string currentLang = value.ToString();
            string langType = parameter.ToString();
            return currentLang == langType;
        }

        /// <summary>
        /// Returns the parameter text unchanged, whatever bool is passed back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return parameter.ToString();
        }
    }

    /// <summary>
    /// Builds a version name for display; the parameter both selects the website label and switches
    /// replacement prefixes to their short forms.
    /// </summary>
    public class TELBEZOAboutVersionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // A null value gives an empty string before any lookup.
                if (value == null)
                {
                    return "";
                }
                //区分简体中文和繁体中文的值转换
                bool isChinaSimple = false;
                // Any non-null parameter picks the short prefixes below; the "website" parameter
                // returns before they are used.
                if (parameter != null)
                    isChinaSimple = true;

                var resultLogName = value.ToString();
                //如果是网站
                if (parameter != null && parameter.ToString() == "website")
                {
                    // Reads the website label from the current language instance; if the property
                    // is absent, the value's own string is returned unchanged.
                    var zh = typeof(LangUnit).GetProperties().FirstOrDefault(T => T.Name == "StringLabel_AboutCompanyWebSiteKR");
                    if (zh != null)
                    {
                        resultLogName = zh.GetValue(LanguageManager.Lang).ToString();
                    }
                    return resultLogName;
                }

                // For value "X" this looks for a property named StringLabel_XVersion; when none
                // exists, the raw value text goes through the rewriting below instead.
                var item = typeof(LangUnit).GetProperties().FirstOrDefault(T => T.Name == "StringLabel_" + value.ToString() + "Version");
                if (item != null)
                {
                    resultLogName = item.GetValue(LanguageManager.Lang).ToString();
                }
                var sepicalLang = CacheService.Current.SepicalLang;
                // Each known language first turns "name + space" into "name + hyphen", so the
                // later region replacement, which matches only the hyphenated form, can swap the
                // prefix.
                switch (sepicalLang)
                {
                    case "ko-KR":
                        resultLogName = resultLogName.Replace("아크츠 ", "아크츠-");
                        if (CountryBase.CountryRegion == CountryRegion.Other)
                            resultLogName = resultLogName.Replace("아크츠-", isChinaSimple ? "SG-" : "SandGlass-");
                        break;

                    case "en-US":
                        resultLogName = resultLogName.Replace("TELBEZO ", "TELBEZO-");
                        if (CountryBase.CountryRegion == CountryRegion.Other)
                            resultLogName = resultLogName.Replace("TELBEZO-", isChinaSimple ? "SG-" : "SandGlass-");
                        // The foreign-version flag replaces the whole text with a fixed string,
                        // discarding the rewriting above.
                        if (CacheService.Current.IsForeignVersion)
                        {
                            resultLogName = "TELBEZO International";
                        }
                        break;
                    case "th-TH":
                        resultLogName = resultLogName.Replace("TELBEZO ", "TELBEZO-");
                        if (CountryBase.CountryRegion == CountryRegion.Other)
                            resultLogName = resultLogName.Replace("TELBEZO-", isChinaSimple ? "SG-" : "SandGlass-");
                        if (CacheService.Current.IsForeignVersion)
                        {
                            resultLogName = "TELBEZO International";
                        }
                        break;
                    default:
                        // An exact match on the bare name returns early, so the custom-name
                        // replacement after the switch is skipped for it.
                        if (resultLogName == "云译通")
                        {
                            if (CountryBase.CountryRegion == CountryRegion.Other)
                                resultLogName = resultLogName.Replace("云译通", isChinaSimple ? "SG" : "SandGlass");
                            return resultLogName;
                        }

                        // For a label made of the name plus a suffix, a hyphen goes right after
                        // the name; in region Other, the hyphenated prefix then becomes the short
                        // or long replacement.
                        resultLogName = resultLogName.Replace("云译通", "云译通-");
                        if (CountryBase.CountryRegion == CountryRegion.Other)
                            resultLogName = resultLogName.Replace("云译通-", isChinaSimple ? "SG-" : "SandGlass-");
                        if (CacheService.Current.IsForeignVersion)
                        {
                            resultLogName = "云译通 国际版";
                        }
                        break;
                }

                // Custom naming only affects text that still contains the default Chinese name at
                // this point.
                if (CacheService.Current.IsCustom)
                {
                    resultLogName = resultLogName.Replace("云译通", CacheService.Current.CustomName);
                }
                return resultLogName;
            }
            catch
            {
                // Any exception during lookup or rewriting falls back to the value's plain string;
                // value is non-null here because null returned earlier.
                return value.ToString();
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Variant of the name converter with no parameter: it always uses the long replacement prefix,
    /// and the ko-KR and en-US branches return directly.
    /// </summary>
    public class LogoVersionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (value == null)
                {
                    return "";
                }

                var resultLogName = value.ToString();
                var item = typeof(LangUnit).GetProperties().FirstOrDefault(T => T.Name == "StringLabel_" + value.ToString() + "Version");
                if (item != null)
                {
                    resultLogName = item.GetValue(LanguageManager.Lang).ToString();
                }
                var sepicalLang = CacheService.Current.SepicalLang;
                // A null language skips the switch and, like th-TH or any other code, goes through
                // the Chinese-name handling below.
                if (sepicalLang != null)
                {
                    switch (sepicalLang)
                    {
                        case "ko-KR":
                            resultLogName = resultLogName.Replace("아크츠 ", "아크츠-");
                            if (CountryBase.CountryRegion == CountryRegion.Other)
                                resultLogName = resultLogName.Replace("아크츠-", "SandGlass-");
                            return resultLogName;

                        case "en-US":
                            resultLogName = resultLogName.Replace("TELBEZO ", "TELBEZO-");
                            if (CountryBase.CountryRegion == CountryRegion.Other)
                                resultLogName = resultLogName.Replace("TELBEZO-", "SandGlass-");
                            return resultLogName;
                        default:
                            break;
                    }
                }
                // Same rule as the default branch of the converter above: the bare name is
                // returned as is (or replaced in region Other); otherwise a hyphen is inserted
                // after it before the region swap.
                if (resultLogName == "云译通")
                {
                    if (CountryBase.CountryRegion == CountryRegion.Other)
                        resultLogName = resultLogName.Replace("云译通", "SandGlass");
                    return resultLogName;
                }
                resultLogName = resultLogName.Replace("云译通", "云译通-");
                if (CountryBase.CountryRegion == CountryRegion.Other)
                    resultLogName = resultLogName.Replace("云译通-", "SandGlass-");
                return resultLogName;
            }
            catch
            {
                return value.ToString();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Ignores the bound value and returns a double font size chosen from the region, the language
    /// code and CacheService.Current.DomainType.
    /// </summary>
    public class VersionFontSizeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only region CN with a language code starting with "ko-" or "en" gets per-domain
            // sizes, and SepicalLang must be non-null here. Example: ko- with LegalContract gives
            // 16, while ko- with Normal or an unlisted domain keeps 18.
            if (CountryBase.CountryRegion == CountryRegion.CN && CacheService.Current.SepicalLang.ToLower().StartsWith("ko-"))
            {
                double fontsize = 18;
                switch (CacheService.Current.DomainType)
                {
                    case "Normal":
                        break;
                    case "Financial":
                        fontsize = 18;
                        break;
                    case "LegalContract":
                        fontsize = 16;
                        break;
                    case "InternationalProject":
                        fontsize = 16;
                        break;
                    case "BiologicalMedicine":
                        fontsize = 15;
                        break;
                    case "Patent":
                        fontsize = 16;
                        break;
                    case "Ug":
                        fontsize = 14;
                        break;
                    case "CollegeFlagship":
                        fontsize = 14;
                        break;
                    case "CollegeBase":
                        fontsize = 14;
                        break;
                    default:
                        break;
                }
                return fontsize;
            }
            else if (CountryBase.CountryRegion == CountryRegion.CN && CacheService.Current.SepicalLang.ToLower().StartsWith("en"))
            {
                // English defaults to 20 for domains not listed; for example, an unknown
                // DomainType returns 20 while InternationalProject returns 15.
                double fontsize = 20;
                switch (CacheService.Current.DomainType)
                {
                    case "Normal":
                        fontsize = 16;
                        break;
                    case "Financial":
                        fontsize = 16;
                        break;
                    case "LegalContract":
                        fontsize = 16;
                        break;
                    case "InternationalProject":
                        fontsize = 15;
                        break;
                    case "BiologicalMedicine":
                        fontsize = 16;
                        break;
                    case "Patent":
                        fontsize = 16;
                        break;
                    case "Ug":
                        fontsize = 14;
                        break;
                    case "Bo":
                        fontsize = 14;
                        break;
                    case "CollegeFlagship":
                        fontsize = 16;
                        break;
                    case "CollegeBase":
                        fontsize = 16;
                        break;
                    case "ForeignTradeEB":
                        fontsize = 16;
                        break;
                    default:
                        break;
                }
                return fontsize;
            }
            else
            {
                // Every other region or language gets 18 as a double, the same type the branches
                // above return.
                return 18d;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

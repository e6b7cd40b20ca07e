/*
 * Maps each LanguageType to the short lowercase code used for display, which is mostly the enum
 * name itself.
 */
using Core.Model.EnumCore;

namespace Core.Model;

public static class LanguageTypeExtension
{
    /// <summary>
    /// Nine values get a different code: zs→cn, zt→tw, ja→jp, ko→kr, vi→vn, lo→la, cs→cz, da→dk,
    /// bo→tb. Every other listed value, undefined included, returns its own name, so
    /// LanguageType.en yields "en". A value with no arm, such as an arbitrary number cast to the
    /// enum, throws ArgumentOutOfRangeException, so each new enum member needs its own arm here.
    /// </summary>
    public static string ToDisplayStr(this LanguageType languageType) => languageType switch
    {
        LanguageType.undefined => nameof(LanguageType.undefined),
        LanguageType.zs => "cn",
        LanguageType.en => nameof(LanguageType.en),
        LanguageType.zt => "tw",
        LanguageType.ru => nameof(LanguageType.ru),
        LanguageType.ja => "jp",
        LanguageType.ko => "kr",
        LanguageType.fr => nameof(LanguageType.fr),
        LanguageType.de => nameof(LanguageType.de),
        LanguageType.es => nameof(LanguageType.es),
        LanguageType.pt => nameof(LanguageType.pt),
        LanguageType.ar => nameof(LanguageType.ar),
        LanguageType.it => nameof(LanguageType.it),
        LanguageType.th => nameof(LanguageType.th),
        LanguageType.vi => "vn",
        LanguageType.lo => "la",
        LanguageType.fi => nameof(LanguageType.fi),
        LanguageType.ms => nameof(LanguageType.ms),
        LanguageType.tr => nameof(LanguageType.tr),
        LanguageType.id => nameof(LanguageType.id),
        LanguageType.he => nameof(LanguageType.he),
        LanguageType.pl => nameof(LanguageType.pl),
        LanguageType.nl => nameof(LanguageType.nl),
        LanguageType.no => nameof(LanguageType.no),
        LanguageType.cs => "cz",
        LanguageType.da => "dk",
        LanguageType.bg => nameof(LanguageType.bg),
        LanguageType.fa => nameof(LanguageType.fa),
        LanguageType.ug => nameof(LanguageType.ug),
        LanguageType.bo => "tb",
        LanguageType.mn => nameof(LanguageType.mn),
        LanguageType.ii => nameof(LanguageType.ii),
        LanguageType.my => nameof(LanguageType.my),
        LanguageType.sr => nameof(LanguageType.sr),
        LanguageType.hi => nameof(LanguageType.hi),
        LanguageType.km => nameof(LanguageType.km),
        LanguageType.ta => nameof(LanguageType.ta),
        LanguageType.be => nameof(LanguageType.be),
        LanguageType.el => nameof(LanguageType.el),
        LanguageType.ur => nameof(LanguageType.ur),
        _ => throw new System.ArgumentOutOfRangeException(nameof(languageType), languageType, null)
    };
}

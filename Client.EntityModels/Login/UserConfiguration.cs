/*
 * Serializable bag of a user's local settings: login fields, UI and language choices, theme and
 * color names, image options, file paths, display modes and a JSON extension string. ExtendInfo
 * carries anything that has no property of its own.
 */
using System;
using System.Collections.Generic;
using Client.EntityModels.Enums;

namespace Client.EntityModels.Login
{
    /// <summary>
    /// 用户的本地配置
    /// </summary>
    [Serializable]
    public partial class UserConfiguration
    {
        public string UserName { get; set; }

        public string DesPassword { get; set; }

        public bool IsRemenbered { get; set; }

        public bool RecentLogin { get; set; }

        public string UILang { get; set; }

        public string DomainType { get; set; }

        public string MemoryDomainTypeID { get; set; }

        /// <summary>
        /// Flags, Themes and Colors are null until assigned; nothing here creates them.
        /// </summary>
        public List<string> Flags { get; set; }

        public string SoureLangCode { get; set; }

        public string TargetLangCode { get; set; }

        public string ThemeName { get; set; }

        public List<string> Themes { get; set; }

        public string ColorName { get; set; }

        /// <summary>
        /// Maps a string key to a list of strings.
        /// </summary>
        public Dictionary<string, List<string>> Colors { get; set; }

        /// <summary>
        /// ImageOpacity is a plain double with no range check here.
        /// </summary>
        public double ImageOpacity { get; set; }

        public bool EnableTransImage { get; set; }

        public string BigImagePath { get; set; }

        public string TranslateFilePath { get; set; }

        public DoubleLangEnum DoubleLang { get; set; }

        public EffectType EffectType { get; set; }

        public LocationEnum StartLocation { get; set; }

        /// <summary>
        /// 扩展信息（json）
        /// </summary>
        public string ExtendInfo { get; set; }
    }
}

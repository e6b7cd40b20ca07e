/*
 * Bindable form of the user's locally stored configuration: login details, interface and
 * translation language choices, domain, theme and color, background image settings, file path,
 * bilingual mode, effect and start location. UserConfigurationMapper copies all 22 properties to
 * and from the UserConfiguration entity, sharing its collection objects. Every setter goes through
 * Prism's SetProperty, so a view is told of a change only when the new value differs from the old.
 */
using Client.EntityModels.Enums;
using Client.EntityModels.Login;
using Prism.Mvvm;
using System.Collections.Generic;

namespace Client.MapModels
{
    /// <summary>
    /// 用户的本地配置
    /// </summary>
    public class UserConfigurationVModel : BindableBase
    {
        private string _UserName;
        public string UserName { get { return _UserName; } set { SetProperty(ref _UserName, value); } }

        /// <summary>
        /// A plain string; this class neither encodes nor decodes it.
        /// </summary>
        private string _DesPassword;
        public string DesPassword { get { return _DesPassword; } set { SetProperty(ref _DesPassword, value); } }

        private bool _IsRemenbered;
        public bool IsRemenbered { get { return _IsRemenbered; } set { SetProperty(ref _IsRemenbered, value); } }

        private bool _RecentLogin;
        public bool RecentLogin { get { return _RecentLogin; } set { SetProperty(ref _RecentLogin, value); } }

        private string _UILang;
        public string UILang { get { return _UILang; } set { SetProperty(ref _UILang, value); } }

        private string _DomainType;
        public string DomainType { get { return _DomainType; } set { SetProperty(ref _DomainType, value); } }

        private string _MemoryDomainTypeID;
        public string MemoryDomainTypeID { get { return _MemoryDomainTypeID; } set { SetProperty(ref _MemoryDomainTypeID, value); } }

        /// <summary>
        /// Flags and Themes are plain lists: changing their contents raises no notification, only
        /// assigning a new list does, and after mapping the same lists are shared with the entity.
        /// </summary>
        private List<string> _Flags;
        public List<string> Flags { get { return _Flags; } set { SetProperty(ref _Flags, value); } }

        private string _SoureLangCode;
        public string SoureLangCode { get { return _SoureLangCode; } set { SetProperty(ref _SoureLangCode, value); } }

        private string _TargetLangCode;
        public string TargetLangCode { get { return _TargetLangCode; } set { SetProperty(ref _TargetLangCode, value); } }

        private string _ThemeName;
        public string ThemeName { get { return _ThemeName; } set { SetProperty(ref _ThemeName, value); } }

        private List<string> _Themes;
        public List<string> Themes { get { return _Themes; } set { SetProperty(ref _Themes, value); } }

        private string _ColorName;
        public string ColorName { get { return _ColorName; } set { SetProperty(ref _ColorName, value); } }

        /// <summary>
        /// SetProperty compares a dictionary by reference, so assigning the same object again
        /// raises nothing even if its contents changed.
        /// </summary>
        private Dictionary<string, List<string>> _Colors;
        public Dictionary<string, List<string>> Colors { get { return _Colors; } set { SetProperty(ref _Colors, value); } }

        /// <summary>
        /// Stored as given, with no range check.
        /// </summary>
        private double _ImageOpacity;
        public double ImageOpacity { get { return _ImageOpacity; } set { SetProperty(ref _ImageOpacity, value); } }

        private bool _EnableTransImage;
        public bool EnableTransImage { get { return _EnableTransImage; } set { SetProperty(ref _EnableTransImage, value); } }

        private string _BigImagePath;
        public string BigImagePath { get { return _BigImagePath; } set { SetProperty(ref _BigImagePath, value); } }

        private string _TranslateFilePath;
        public string TranslateFilePath { get { return _TranslateFilePath; } set { SetProperty(ref _TranslateFilePath, value); } }

        private DoubleLangEnum _DoubleLang;
        public DoubleLangEnum DoubleLang { get { return _DoubleLang; } set { SetProperty(ref _DoubleLang, value); } }

        private EffectType _EffectType;
        public EffectType EffectType { get { return _EffectType; } set { SetProperty(ref _EffectType, value); } }

        private LocationEnum _StartLocation;
        public LocationEnum StartLocation { get { return _StartLocation; } set { SetProperty(ref _StartLocation, value); } }

        /// <summary>
        /// Free text that the mapper passes through without interpretation.
        /// </summary>
        private string _ExtendInfo;
        public string ExtendInfo { get { return _ExtendInfo; } set { SetProperty(ref _ExtendInfo, value); } }
    }
}

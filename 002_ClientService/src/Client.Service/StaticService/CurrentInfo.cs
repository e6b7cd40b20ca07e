/*
 * Mutable session state reached through CacheService.Current: user, domain, custom build, theme,
 * translation mode and paging settings that screens read and write directly. No property notifies
 * or locks, so a reader sees whatever was last assigned.
 */
using Client.EntityModels.Login;
using Client.MapModels;
using Core.ClientService.Model;
using Core.Model;
using System.Collections.Generic;

namespace Client.Service.StaticService
{
    public class CurrentInfo
    {
        /// <summary>
        /// Starts as an empty object, so reads through User before login don't hit a null
        /// reference.
        /// </summary>
        public UserInfoVModel User { get; set; } = new UserInfoVModel();
        public string InputUserName { get; set; }
        public string ProjectName { get; set; }
        public string Version { get; set; }
        /// <summary>
        /// Stored as the enum's name, so it starts as "Normal" and comparisons must use strings,
        /// not DomainType values.
        /// </summary>
        public string DomainType { get; set; } = Core.Model.DomainType.Normal.ToString();
        public string DomainPathUnique { get; set; }
        public int DVersionID { get; set; }
        /// <summary>
        /// AllDomains, Flags, AllFlags, TmpBrushes, MemoryLib and FileLib have no initializer and
        /// stay null until assigned. CustomFiles and Menus start as empty lists.
        /// </summary>
        public List<Domain> AllDomains { get; set; }
        /// <summary>
        /// CurrentViewProcess numbers its members from 1, so this starts at 0, which matches no
        /// named member, until something sets it.
        /// </summary>
        public CurrentViewProcess ViewProcess { get; set; }
        public string SepicalLang { get; set; }
        public bool IsSepicalLang { get; set; }
        public bool IsOffVersion { get; set; }
        public bool IsForeignVersion { get; set; }
        public bool IsDebug { get; set; }
        public bool IsAdminDebug { get; set; }
        public bool IsPreView { get; set; }
        public bool IsInitConnected { get; set; }
        public bool IsUpdating { get; set; }
        public bool IsShowGuide { get; set; } = true;
        public bool IsTestFirstMemory { get; set; }
        public bool IsCustom { get; set; }
        public string CustomName { get; set; }
        public string CustomNameShort { get; set; }
        public string CustomMenus { get; set; }
        public string CustomSubMenus { get; set; }
        public string[] CustomAllMenus { get; set; }
        public List<string> CustomFiles { get; set; } = new List<string>();
        public object IIcon { get; set; }
        public object IIconM { get; set; }
        public object IIconA { get; set; }
        public IconType IconType { get; set; }
        public List<FlagInfoVModel> Flags { get; set; }
        public List<FlagInfoVModel> AllFlags { get; set; }
        public List<MenuInfoVModel> Menus { get; set; } = new List<MenuInfoVModel>();
        public bool ExpandLang { get; set; }
        /// <summary>
        /// Starts at Normal (0), the same value as its normalmode alias.
        /// </summary>
        public TranslateMode TranslateMode { get; set; }
        public DoubleLangEnum DoubleLangEnum { get; set; } = DoubleLangEnum.None;
        public TgtFileTypeForPdfOrImage TranslateSelectFileType { get; set; }
        public bool ShowAdorner { get; set; } = true;
        public bool IsZero { get; set; }
        public bool IsBatchTranslate { get; set; }
        public bool IsTranslating { get; set; }
        public bool IsIMG { get; set; }
        public bool IsPDF { get; set; }
        public int? SplitPages { get; set; }
        public string TransFileName { get; set; }
        public string ThemeName { get; set; }
        public string ColorName { get; set; }
        public string ImagePath { get; set; }
        /// <summary>
        /// ImageOpacity starts at 1 and DefaultPageSize at 10. Neither is range-checked, so any
        /// value can be assigned.
        /// </summary>
        public double ImageOpacity { get; set; } = 1;
        public byte[] BackBytes { get; set; }
        public List<BrushModel> TmpBrushes { get; set; }
        public ExtendMenuInfoVModel MemoryLib { get; set; }
        public FileInfoVModel FileLib { get; set; }
        public bool IsShowWithMemory { get; set; }
        public string AddPairSourceCode { get; set; }
        public string AddPairTargetCode { get; set; }
        public string FindText { get; set; }
        public string ReplaceText { get; set; }
        public int DefaultPageSize { get; set; } = 10;
    }
}

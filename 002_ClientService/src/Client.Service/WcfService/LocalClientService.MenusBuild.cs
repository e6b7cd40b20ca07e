/*
 * Builds the client's menu entries as a fixed set of MenuInfo objects, and lists the platform
 * languages to hide as FlagInfo records. The nested MenusBuild constructor fills every public
 * field once, giving each entry a Tag string and a Header read from LanguageManager.Lang at that
 * moment; some entries also get a pack image path. The About header also reads
 * StaticService.CacheService.Current, so that cache must be ready before a MenusBuild is created.
 * GetUnsupportedFlags is separate from the menus: it turns four fixed language codes into FlagInfo
 * objects whose image paths follow one naming pattern.
 */
using Lib.Log;
using Core.Model;
using Client.Basic;
using Client.MapModels;
using Prism.Events;
using Core.ClientService.Client;
using Core.ClientService.DataContract;
using Client.EntityModels.Login;
using Client.EntityModels.Menu;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Controls;
using Core.ClientService.Model;
using Client.Common;
using Client.Service.StaticService;
using Client.Common.ViewModel;
using System.Windows;

namespace Client.Service.WcfService
{
    public partial class LocalClientService : ViewModelBase
    {
        /// <summary>
        /// Holds one MenuInfo per menu command as a public, writable field, so callers read or
        /// replace entries directly. Headers are copied when the constructor runs, so text picked
        /// up after a UI language change needs a fresh instance.
        /// </summary>
        public class MenusBuild
        {
            /// <summary>
            /// Each field here is assigned exactly once in the constructor, so none is null after
            /// construction; a new field needs its own assignment there or it stays null.
            /// </summary>
            public MenuInfo texttranslate;
            public MenuInfo opentranslatedir;
            public MenuInfo langsetting;
            public MenuInfo mymemory;
            public MenuInfo historyfile;
            public MenuInfo opentransPath;
            public MenuInfo openexportPath;
            public MenuInfo translatemode;
            public MenuInfo exactmode;
            public MenuInfo normalmode;
            public MenuInfo ocrmode;
            public MenuInfo chat;
            public MenuInfo doublelang;
            public MenuInfo closedl;
            public MenuInfo beforedl;
            public MenuInfo afterdl;
            public MenuInfo uilang;
            /// <summary>
            /// These four language entries use culture codes such as "zh-CN" as their Tag instead
            /// of repeating the field name.
            /// </summary>
            public MenuInfo zhCN;
            public MenuInfo koKR;
            public MenuInfo enUS;
            public MenuInfo thTH;
            public MenuInfo sys;
            public MenuInfo set;
            public MenuInfo changepw;
            public MenuInfo hide;
            public MenuInfo exit;
            public MenuInfo account;
            public MenuInfo logout;
            public MenuInfo about;
            public MenuInfo beforesentence;
            public MenuInfo aftersentence;
            public MenuInfo beforeparagraph;
            public MenuInfo afterparagraph;
            public MenuInfo beforepage;
            public MenuInfo afterpage;
            public MenuInfo checkupdate;

            /// <summary>
            /// No entry refers to another, so the assignment order below carries no meaning and
            /// entries can be rearranged freely.
            /// </summary>
            public MenusBuild()
            {
                // Entries built without ImgUrl keep whatever default MenuInfo gives that property.
                texttranslate = new MenuInfo
                {
                    Tag = "texttranslate",
                    Header = LanguageManager.Lang.StringMenu_TextTranslate,
                };
                checkupdate = new MenuInfo
                {
                    Tag = "checkupdate",
                    Header = LanguageManager.Lang.StringMenu_CheckUpdate,
                };

                opentranslatedir = new MenuInfo
                {
                    Tag = "opentranslatedir",
                    Header = LanguageManager.Lang.StringMenu_OpenTransFileDir,
                };
                account = new MenuInfo
                {
                    Tag = "account",
                    Header = LanguageManager.Lang.StringMenu_Account,
                };
                uilang = new MenuInfo
                {
                    Tag = "uilang",
                    Header = LanguageManager.Lang.StringMenu_Language,
                };
                // ImgUrl is a WPF pack path into the Client.Common assembly's Images/Menu folder;
                // the file must be built into that assembly for the icon to appear.
                langsetting = new MenuInfo
                {
                    Tag = "langsetting",
                    Header = LanguageManager.Lang.StringMenu_SetLang,
                    ImgUrl = "/Client.Common;component/Images/Menu/langsetting.png",
                };
                mymemory = new MenuInfo
                {
                    Tag = "mymemory",
                    Header = LanguageManager.Lang.StringMenu_MyMemory,
                    ImgUrl = "/Client.Common;component/Images/Menu/mymemory.png",
                };
                historyfile = new MenuInfo
                {
                    Tag = "historyfile",
                    Header = LanguageManager.Lang.StringMenu_HistoryFile,
                    ImgUrl = "/Client.Common;component/Images/Menu/historyfile.png",
                };
                // Icon file names do not always follow the tag, for example "sys" uses
                // icon_sys.png and "hide" uses icon_yc.png, so they cannot be derived from Tag.
                sys = new MenuInfo
                {
                    Tag = "sys",
                    Header = LanguageManager.Lang.StringMenu_System,
                    ImgUrl = "/Client.Common;component/Images/Menu/icon_sys.png",
                };
                hide = new MenuInfo
                {
                    Tag = "hide",
                    Header = LanguageManager.Lang.StringMenu_HideFloatMenu,
                    ImgUrl = "/Client.Common;component/Images/Menu/icon_yc.png",
                };
                exit = new MenuInfo
                {
                    Tag = "exit",
                    Header = LanguageManager.Lang.StringMenu_Exit,
                    ImgUrl = "/Client.Common;component/Images/Menu/exit.png",
                };
                doublelang = new MenuInfo
                {
                    Tag = "doublelang",
                    Header = LanguageManager.Lang.StringMenu_DoubleLang,
                    ImgUrl = "/Client.Common;component/Images/Menu/doublelang.png",
                };
                translatemode = new MenuInfo
                {
                    Tag = "translatemode",
                    Header = LanguageManager.Lang.StringMenu_TranslateMode,
                };
                chat = new MenuInfo
                {
                    Tag = "chat",
                    Header = LanguageManager.Lang.StringMenu_Chat,
                };
                // Unlike most tags, these two are in mixed case ("opentransPath",
                // "openexportPath"), so any code comparing tags must use this exact spelling.
                opentransPath = new MenuInfo()
                {
                    Tag = "opentransPath",
                    Header = LanguageManager.Lang.StringMenu_LocalTranslatedRecords
                };
                openexportPath = new MenuInfo()
                {
                    Tag = "openexportPath",
                    Header = LanguageManager.Lang.StringMenu_LocalExportRecords
                };
                logout = new MenuInfo()
                {
                    Tag = "logout",
                    Header = LanguageManager.Lang.StringMenu_Logout
                };
                // The suffix is appended only when both conditions hold: IsForeignVersion is true
                // and SepicalLang is exactly "en-US" under ordinal, case-sensitive == comparison.
                // A foreign build with "en-us" or "zh-CN" gets the plain localized About text.
                about = new MenuInfo()
                {
                    Tag = "about",
                    Header = LanguageManager.Lang.StringMenu_About + (StaticService.CacheService.Current.IsForeignVersion && StaticService.CacheService.Current.SepicalLang == "en-US" ? " TELBEZO" : "")
                };

                //构造设置中的一些菜单
                changepw = new MenuInfo()
                {
                    Header = LanguageManager.Lang.StringMenu_ModifyPassword,
                    ImgUrl = "/Client.Common;component/Images/Menu/changepw.png",
                    Tag = "changepw"
                };
                // Like changepw, this entry carries an icon and places Tag last in its
                // initializer; the property order has no effect.
                set = new MenuInfo()
                {
                    Header = LanguageManager.Lang.StringMenu_Settings,
                    ImgUrl = "/Client.Common;component/Images/Menu/set.png",
                    Tag = "set"
                };

                // Three bilingual layout choices: closedl turns the bilingual layout off, beforedl
                // puts the source text first and afterdl puts the target text first, as their
                // header strings show.
                closedl = new MenuInfo()
                {
                    Header = LanguageManager.Lang.StringMenu_EBilingualTypeNone,
                    Tag = "closedl"
                };
                beforedl = new MenuInfo()
                {
                    Header = LanguageManager.Lang.StringMenu_DoubleLangSourceBefore,
                    Tag = "beforedl"
                };
                afterdl = new MenuInfo()
                {
                    Header = LanguageManager.Lang.StringMenu_DoubleLangTargetBefore,
                    Tag = "afterdl"
                };
                // Each header joins the localized language name with the language's own name in
                // brackets. Someone reading an unfamiliar UI language can then still find their
                // own. For example, with English UI text this reads like "Chinese(简体中文)",
                // depending on the StringFlags_ZS value.
                zhCN = new MenuInfo()
                {
                    Header = LanguageManager.Lang.StringFlags_ZS + "(简体中文)",
                    Tag = "zh-CN"
                };
                koKR = new MenuInfo()
                {
                    Header = LanguageManager.Lang.StringFlags_KO + "(한국어)",
                    Tag = "ko-KR"
                };
                enUS = new MenuInfo()
                {
                    Header = LanguageManager.Lang.StringFlags_EN + "(English)",
                    Tag = "en-US"
                };
                thTH = new MenuInfo()
                {
                    Header = LanguageManager.Lang.StringFlags_TH + "(ภาษาไทย)",
                    Tag = "th-TH"
                };

                // Three translation mode choices. They sit beside translatemode, whose own header
                // names the group.
                exactmode = new MenuInfo()
                {
                    Header = LanguageManager.Lang.StringMenu_ExactMode,
                    Tag = "exactmode"
                };
                normalmode = new MenuInfo()
                {
                    Header = LanguageManager.Lang.StringMenu_NormalMode,
                    Tag = "normalmode"
                };
                ocrmode = new MenuInfo()
                {
                    Header = LanguageManager.Lang.StringMenu_OCRMode,
                    Tag = "ocrmode"
                };
                // These six entries pair a unit (sentence, paragraph or page) with an order
                // (source first for "before", destination first for "after"). The tag prefix
                // follows the CrossXAndSourceFirst or CrossXAndDestinationFirst part of the header
                // resource name.
                beforesentence = new MenuInfo()
                {
                    Header = LanguageManager.Lang.StringMenu_EBilingualTypeCrossSentenceAndSourceFirst,
                    Tag = "beforesentence"
                };
                aftersentence = new MenuInfo()
                {
                    Header = LanguageManager.Lang.StringMenu_EBilingualTypeCrossSentenceAndDestinationFirst,
                    Tag = "aftersentence"
                };
                beforeparagraph = new MenuInfo()
                {
                    Header = LanguageManager.Lang.StringMenu_EBilingualTypeCrossParagraphAndSourceFirst,
                    Tag = "beforeparagraph"
                };
                afterparagraph = new MenuInfo()
                {
                    Header = LanguageManager.Lang.StringMenu_EBilingualTypeCrossParagraphAndDestinationFirst,
                    Tag = "afterparagraph"
                };
                beforepage = new MenuInfo()
                {
                    Header = LanguageManager.Lang.StringMenu_EBilingualTypeCrossPageAndSourceFirst,
                    Tag = "beforepage"
                };
                afterpage = new MenuInfo()
                {
                    Header = LanguageManager.Lang.StringMenu_EBilingualTypeCrossPageAndDestinationFirst,
                    Tag = "afterpage"
                };


            }
        }

        /// <summary>
        /// Builds a new list on every call, with one FlagInfo per code in the same order as the
        /// code list. For "mn" the paths are Images/Flags/mn_small.png, mn_selected.png and
        /// mn_normal.png, with LangCode "mn". No other FlagInfo properties are set here.
        /// </summary>
        internal static List<FlagInfo> GetUnsupportedFlags()
        {
            // Adding a code here adds one FlagInfo. The three image names for it are formed from
            // the code string exactly as written, so the code's case and spelling must match the
            // flag files.
            var tobeRemoveLangs = new List<string>() { "mn", "el", "be", "ur" };
            //去除掉平台不支持的语言
            return tobeRemoveLangs
                .Select(flag => new FlagInfo
                {
                    ImageUrlSmall = "/Client.Common;component/Images/Flags/" + flag + "_small.png",
                    ImageUrlChecked = "/Client.Common;component/Images/Flags/" + flag + "_selected.png",
                    ImageUrl = "/Client.Common;component/Images/Flags/" + flag + "_normal.png",
                    LangCode = flag
                }).ToList();

        }
    }
}

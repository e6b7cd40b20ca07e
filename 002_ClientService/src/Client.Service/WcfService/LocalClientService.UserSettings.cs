using Client.Basic;
using Client.Common.Base;
using Client.EntityModels.Login;
using Client.MapModels;
using Client.Service.StaticService;
using Core.ClientService.Client;
using Core.ClientService.Model;
using Core.Model;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;

namespace Client.Service.WcfService
{
    public partial class LocalClientService
    {
        #region 语言
        /// <summary>
        /// Builds the three flag image URIs from the language code, which is also the file name
        /// prefix. Code X gives X_small.png, X_selected.png and X_normal.png under Images/Flags.
        /// </summary>
        private static FlagInfo NewFlagInfo(string langCode)
        {
            return new FlagInfo
            {
                ImageUrlSmall = "/Client.Common;component/Images/Flags/" + langCode + "_small.png",
                ImageUrlChecked = "/Client.Common;component/Images/Flags/" + langCode + "_selected.png",
                ImageUrl = "/Client.Common;component/Images/Flags/" + langCode + "_normal.png",
                LangCode = langCode
            };
        }

        /// <summary>
        /// 按全部语种重建AllFlags，保留原有的源语言与目标语言
        /// </summary>
        public List<FlagInfo> HandleSetAllFlags(List<FlagInfo> oldflags, bool isSave)
        {
            // The order follows the LanguageType declaration, not the old list. Old entries whose
            // code is not an enum name are dropped, and a null old list yields all fresh flags.
            // Only the first old entry with a matching code is carried over.
            var flags = Enum.GetNames(typeof(LanguageType)).Select(code =>
            {
                var flag = NewFlagInfo(code);
                var old = oldflags?.FirstOrDefault(T => T.LangCode == code);
                if (old != null)
                {
                    flag.Name = old.Name;
                    flag.IsSourceLang = old.IsSourceLang;
                    flag.IsTargetLang = old.IsTargetLang;
                }
                return flag;
            }).ToList();
            if (isSave)
            {
                // This writes the shared "AllFlags" row, not a per-user row.
                STSHelper.SetRow<string, List<FlagInfo>>("FlagInfos", "AllFlags", flags);
            }
            return flags;
        }

        /// <summary>
        /// 服务端支持的全部语言
        /// </summary>
        public async Task<List<FlagInfo>> GetAllFlags()
        {
            // The server list is requested with "zh-CN". The returned value and the cached view
            // models come from the same list.
            var langs = await ClientManager.GetUserLanguageTypeListAsync("zh-CN");
            var flags = FlagInfo4Lang(langs.Select(T => NewFlagInfo(T.Value)).ToList());
            CacheService.Current.AllFlags = flags.Select(T => FlagInfoMapper.MapEntityToVModel(T)).ToList();
            return flags;
        }

        /// <summary>
        /// 新用户的默认语言：去掉平台不支持的语言，第一个为源语言，第二个为目标语言
        /// </summary>
        public Task<List<FlagInfo>> GetDefaultFlags()
        {
            return Task.Run(() =>
            {
                var removes = GetUnsupportedFlags().Select(T => T.LangCode).ToList();
                var flags = Enum.GetNames(typeof(LanguageType)).Where(T => !removes.Contains(T)).Select(NewFlagInfo).ToList();
                // At most twelve flags are kept. The two lines below throw
                // InvalidOperationException when fewer than two remain.
                flags = HandleSepicalFlags(CacheService.Current.DomainType, flags).Take(12).ToList();
                flags.First().IsSourceLang = true;
                flags.Skip(1).First().IsTargetLang = true;
                return flags;
            });
        }

        public bool SaveUserFlagsByName(List<FlagInfo> flags, string userName)
        {
            // Keys are lowercased, so user names that differ only in case share one row.
            return STSHelper.SetRow<string, List<FlagInfo>>("FlagInfos", userName.ToLower(), flags);
        }
        #endregion

        #region 领域与版本
        public Task<List<MenuInfoVModel>> GetDomains()
        {
            return Task.Run(() => (CacheService.Current.AllDomains ?? new List<Domain>()).Select(DomainToMenu).ToList());
        }

        private static MenuInfoVModel DomainToMenu(Domain domain)
        {
            // Recurses through child domains, and a null child list becomes an empty Items
            // collection. Id fills both ID and Tag, and Content fills both Name and Header.
            var items = (domain.Domains ?? new List<Domain>()).Select(DomainToMenu);
            return new MenuInfoVModel { ID = domain.Id, Tag = domain.Id, Name = domain.Content, Header = domain.Content, Items = new ObservableCollection<MenuInfoVModel>(items) };
        }

        public Task<VersionModel> GetAppointUserExtendInfos(string userName)
        {
            return Task.Run(async () =>
            {
                // Callers always get a non-null model with a non-null dictionary, so they can look
                // up versions without null checks.
                var info = await GetDomainUserInfo(userName) ?? new VersionModel();
                info.DVersionToGuids = info.DVersionToGuids ?? new Dictionary<string, int>();
                return info;
            });
        }

        public Task<bool> UpdateAppointUserDomainVersions(string userName, VersionModel info)
        {
            return SetDomainUserInfo(userName, info);
        }

        public async Task<int> GetUserDomainVersion(string userName, string domainType)
        {
            var info = await GetAppointUserExtendInfos(userName);
            // A domain type with no recorded version yields 0.
            return info.DVersionToGuids.TryGetValue(domainType, out int id) ? id : 0;
        }
        #endregion

        #region 用户配置
        public bool GetIsAutoLogin(string userName)
        {
            // Only a stored value that parses as true returns true. A missing or unparsable value
            // counts as false.
            return bool.TryParse(GetAdditional(userName, "IsAutoLogin"), out bool isAutoLogin) && isAutoLogin;
        }

        public Task<bool> UpdateUserConfig(UserConfig config)
        {
            return Task.Run(() =>
            {
                // Requires a logged-in user. The row key is the lowercased user name, the same
                // form SaveUserFlagsByName uses.
                return STSHelper.SetRow("UserConfigs", CacheService.Current.User.UserName.ToLower(), config);
            });
        }

        /// <summary>
        /// 初始化本地数据库：旧版本数据库中的用户配置迁移到当前数据库
        /// </summary>
        /// <returns>是否迁移了旧版本的配置</returns>
        public bool InitLocalDataBase()
        {
            var (loginConfig, newDataBase, allOldDatabase) = GetConfigJson();
            if (string.IsNullOrEmpty(loginConfig))
            {
                return false;
            }
            var clist = JsonHelper.DeserializeJsonToList<Dictionary<string, object>>(loginConfig);
            // An empty list, or a stored version equal to the current one, means there is nothing
            // to migrate.
            if (clist == null || clist.Count == 0 || GetJVersion(clist) == CacheService.Current.Version)
            {
                return false;
            }
            clist.ForEach(T =>
            {
                // Each entry is round-tripped through JSON to turn the loose dictionary into a
                // typed UserConfiguration.
                var userConfiguration = JsonHelper.DeserializeJsonToObject<UserConfiguration>(JsonHelper.SerializeObject(T));
                if (T["ExtendInfo"] != null)
                {
                    HandleExtendInfo(T, userConfiguration);
                }
                SetUserConfiguration(userConfiguration.UserName, userConfiguration);
                InitDBFlagInfos(userConfiguration);
                InitDBThemeColors(userConfiguration);
                // The custom theme color step needs the new database and is skipped without it.
                if (newDataBase != null)
                {
                    InitDBCustomThemeColor(newDataBase, userConfiguration);
                }
            });
            return true;
        }
        #endregion

        #region 配色
        public Task<bool> SetCustomColors(string userName, string themeName, string colorName, List<BrushModel> brushes)
        {
            return Task.Run(() =>
            {
                var key = userName + "_" + themeName;
                // The row key is userName_themeName, e.g. "user1_Dark". A null color name is
                // stored under the empty key, and an existing entry with the same name is
                // replaced.
                var vals = STSHelper.FindRecord<string, Dictionary<string, List<BrushModel>>>("CustomThemeColor", (k, record) => k == key) ?? new Dictionary<string, List<BrushModel>>();
                vals[colorName ?? ""] = brushes;
                return STSHelper.SetRow("CustomThemeColor", key, vals);
            });
        }

        public List<string> GetCustomColorNamesToString(string userName, string themeName)
        {
            var vals = STSHelper.FindRecord<string, Dictionary<string, List<BrushModel>>>("CustomThemeColor", (key, record) => key == userName + "_" + themeName);
            // Returns null when no row exists for this user and theme, as opposed to an empty list
            // for a row with no colors.
            return vals?.Keys.ToList();
        }

        public bool DeleteColorBrushes(string userName, string themeName, string colorName)
        {
            var key = userName + "_" + themeName;
            var vals = STSHelper.FindRecord<string, Dictionary<string, List<BrushModel>>>("CustomThemeColor", (k, record) => k == key);
            // Returns false without writing when the row or the color is missing.
            if (vals == null || !vals.Remove(colorName ?? ""))
            {
                return false;
            }
            return STSHelper.SetRow("CustomThemeColor", key, vals);
        }

        /// <summary>
        /// 配色的画刷：自定义配色取本地库，否则取主题的配色文件
        /// </summary>
        public List<Tuple<string, string>> GetColorBrushes(string themeName, string colorName)
        {
            // Custom brushes from the local store take precedence. The theme's XAML palette is
            // used only when none are stored.
            var brushes = GetCustomBrushes(CacheService.Current.User.UserName.ToLower(), themeName, colorName) ?? GetCurrentXamlBrushes(themeName, colorName);
            return brushes.Select(T => Tuple.Create(T.Name, T.Value)).ToList();
        }

        public (bool?, string) ShowOpenColorFileDirectory()
        {
            OpenFileDialog openFile = new OpenFileDialog
            {
                Filter = $"({LanguageManager.Lang.StringLabel_TELBEZOFile}) | *.telbezo",
            };
            var result = openFile.ShowDialog();
            return (result, openFile.FileName);
        }

        public void ChangePalletteByXaml(string themeName, string colorName, bool isCustom = false)
        {
            CacheService.Current.ThemeName = themeName;
            CacheService.Current.ColorName = colorName;
            // For a custom palette the file name is the current DomainType rather than colorName,
            // while ColorName is still set to colorName.
            var source = new Uri($"/Client.Controls;component/Themes/PallettedColors/{themeName}/{(isCustom ? CacheService.Current.DomainType : colorName)}.xaml", UriKind.RelativeOrAbsolute);
            // The palette lives in application resources, so it is changed on the UI thread. It is
            // expected under "paletteManager" in the first merged dictionary.
            Application.Current.Dispatcher.Invoke(() =>
            {
                dynamic paletteManager = Application.Current.Resources.MergedDictionaries[0]["paletteManager"];
                paletteManager.Pallette.Source = source;
            });
        }

        public void ChangePalletteByLocalDB(string themeName, string colorName)
        {
            var brushes = GetCustomBrushes(CacheService.Current.User.UserName.ToLower(), themeName, colorName);
            // With no stored brushes nothing changes, not even the cached theme and color names.
            if (brushes == null)
            {
                return;
            }
            CacheService.Current.ThemeName = themeName;
            CacheService.Current.ColorName = colorName;
            Application.Current.Dispatcher.Invoke(() =>
            {
                dynamic paletteManager = Application.Current.Resources.MergedDictionaries[0]["paletteManager"];
                object pallette = paletteManager.Pallette;
                // Each brush name is matched to a palette property by reflection, and names with
                // no such property are skipped. Values go through ColorConverter, so "#FF0000"
                // becomes a Color and an unparsable value throws.
                brushes.ForEach(model => pallette.GetType().GetProperty(model.Name)?.SetValue(pallette, ColorConverter.ConvertFromString(model.Value)));
            });
        }
        #endregion
    }
}

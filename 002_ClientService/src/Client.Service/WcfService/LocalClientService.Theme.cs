/*
 * Reads and writes the client's stored settings and switches the WPF look: the login configuration
 * JSON, per-user theme and colour lists, custom colours, the active style dictionary, the
 * time-span unit and the chat link. Settings live in tables reached through the static STSHelper,
 * and CacheService.Current supplies the shared current project, user, domain, theme and colour.
 * GetConfigJson also scans the database folder for older .dbl files so their settings can be
 * carried over to the current database. Theme lists are built from XAML colour dictionaries on
 * first use and stored per user and domain. Resource changes run on the application dispatcher,
 * because merged dictionaries belong to the UI thread.
 */
using Client.Basic;
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.EntityModels.Login;
using Client.MapModels;
using Client.Service.StaticService;
using Core.ClientService.Client;
using Lib.Log;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Application = System.Windows.Application;

namespace Client.Service.WcfService
{
    public partial class LocalClientService : ViewModelBase
    {
        #region Theme
        /// <summary>
        /// Returns the login config of the current database, or of the newest other .dbl file whose
        /// name parses to a version, with that file's path and every other .dbl file in the same
        /// folder.
        /// </summary>
        public (string loginConfig, string newDataBase, string[] allOldDatabase) GetConfigJson()
        {
            var currentDB = System.IO.Path.GetFileName(STSHelper.DataBase);
            var dbDir = System.IO.Path.GetDirectoryName(STSHelper.DataBase);
            // Only files whose extension is exactly ".dbl" count, so any other file in the folder
            // is ignored.
            var alldb = new System.IO.DirectoryInfo(dbDir).GetFiles().Where(file => System.IO.Path.GetExtension(file.Name) == ".dbl").ToList();

            var loginConfig = STSHelper.FindRecord("ConfigJson", (string k, string v) => k == "ConfigJson");
            string newDataBase = null;
            // Pulls the version out of a file name shaped "{ProjectName}{version}_{DomainType}",
            // or returns null when the name does not have that shape.
            Func<string, string> getVersion = (str) =>
            {
                string version = null;
                str = System.IO.Path.GetFileNameWithoutExtension(str);
                var PrjName = CacheService.Current.ProjectName;
                if (str.StartsWith(PrjName) && str.EndsWith("_" + CacheService.Current.DomainType.ToString()))
                {
                    try
                    {
                        version = str.Substring(PrjName.Length, str.Length - PrjName.Length).Substring(0, str.Length - PrjName.Length - CacheService.Current.DomainType.ToString().Length - 1);
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex.Message, ex);
                        version = null;
                    }
                }
                return version;
            };

            if (alldb.Any(T => T.Name != currentDB))
            {
                // Files whose names do not parse become entries with empty Version and Path, which
                // the filter below drops.
                var Alldb = alldb.Where(t => t.Name != currentDB).Select(db =>
                {
                    string name = db.Name;
                    var version = getVersion(name);
                    if (String.IsNullOrEmpty(version))
                    {
                        return new
                        {
                            Version = String.Empty,
                            Path = String.Empty
                        };
                    }

                    return new
                    {
                        Version = version,
                        Path = System.IO.Path.Combine(dbDir, name)
                    };
                });


                var valid = Alldb.ToList().Where(T => T.Path != String.Empty && T.Version != String.Empty);

                if (valid.Count() != 0)
                {
                    newDataBase = Alldb.ToList().Where(T => T.Path != String.Empty && T.Version != String.Empty).ToDictionary(P => P.Version)[Alldb.ToList().Where(T => T.Path != String.Empty && T.Version != String.Empty).OrderBy(F =>
                    {
                        try
                        {
                            var version = new Version(F.Version);
                            return version;
                        }
                        catch (Exception ex)
                        {
                            Log.Error(ex.Message, ex);
                            return new Version();
                        }
                    }).Last().Version]?.Path;

                    if (!String.IsNullOrEmpty(newDataBase))
                    {
                        try
                        {
                            var oldPageConfigVersion = getVersion(newDataBase);
                            var currentVestion = getVersion(currentDB);

                            // Nothing happens when either name has no parsable version or the two
                            // versions are equal. The path is still returned as newDataBase either
                            // way.
                            if (oldPageConfigVersion != null && currentVestion != null &&
                                 new Version(currentVestion) != new Version(oldPageConfigVersion))
                            {
                                //删除小于V2版本的数据库
                                if (new Version(oldPageConfigVersion) < new Version("2.0.0.0"))
                                {
                                    System.IO.File.Delete(newDataBase);
                                }
                                else
                                {
                                    loginConfig = STSHelper.FindRecordByNewDB<string, string>(newDataBase, "ConfigJson", (string k, string v) => k == "ConfigJson");
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Error(ex.Message, ex);
                            // Any failure while comparing, deleting or reading leaves no login
                            // config, so the caller gets null rather than a partial value.
                            loginConfig = null;
                        }
                    }
                }
            }
            // Lists every other .dbl file, including ones whose names gave no version.
            var allOldDatabase = alldb.Where(D => D.Name != currentDB).Select(d => d.FullName).ToArray();
            return (loginConfig, newDataBase, allOldDatabase);
        }

        /// <summary>
        /// Overwrites the single ConfigJson row with the given JSON text and returns true without
        /// checking the write.
        /// </summary>
        public bool SetConfigJson(string JString)
        {
            STSHelper.SetRow("ConfigJson", "ConfigJson", JString);
            return true;
        }

        public void EnableIsImage(bool isimage)
        {
            // Runs on the UI thread because the palette manager is a resource of the application.
            // The value returned from the lambda is discarded.
            Application.Current.Dispatcher.Invoke<object>(() =>
            {
                // The palette manager is looked up in the first merged dictionary, the one
                // ChangeTheme leaves in place.
                dynamic d = Application.Current.Resources.MergedDictionaries[0]["paletteManager"];
                d.IsImage = isimage;
                return d.IsImage;
            });
        }

        public async static void HandleChatAddress()
        {
            string baseAddress = ConfigurationManager.AppSettings["ChatAddress"];

            try
            {
                // In the China region the configured address is opened as it is, without building
                // a per-user URL or using the user's credentials.
                if (CountryBase.CountryRegion == CountryRegion.China)
                {
                    OpenTransletedFile(baseAddress, false);
                    return;
                }
                Log.Info("CreateChatUrl->"+baseAddress+","+CacheService.Current.User.UserName.ToLower());
                // The lowercased user name and the stored password are sent to build the chat URL.
                // A null result opens nothing.
                var url = await ClientManager.CreateChatUrl(baseAddress, CacheService.Current.User.UserName.ToLower(),CacheService.Current.User.Password);

                Log.Info("CreateChatUrl->" + url);  
                if (url != null)
                {
                    OpenTransletedFile(url, false);
                }
            }
            catch (Exception e)
            {
                // Any failure, from the config read to opening the link, is logged and shown to
                // the user as a localized error message.
                Log.Error("CreateChatUrl Error！", e);
                MessageBase.Info(LanguageManager.Lang.StringError_ChatAddressError);
            }
        }

        /// <summary>
        /// Returns the dialog result, null, true or false, and the chosen path. The path is empty
        /// when the dialog is cancelled.
        /// </summary>
        public (bool?, string) ShowOpenSampleDirectory()
        {
            OpenFileDialog openFolder = new OpenFileDialog
            {
                Filter = $"({LanguageManager.Lang.StringCode_DemoFileType}) | *.xls; *.xlsx; *.tmx",
            };
            var result = openFolder.ShowDialog();
            return (result, openFolder.FileName);
        }

        public void ChangeTimeSpan(bool isZero)
        {
            CacheService.Current.IsZero = isZero;
            // Loads GenericV2.xaml and points its TimeSpanManager's Unit source at Normal.xaml,
            // whatever value isZero has.
            object timeSpanManager = (Application.LoadComponent(new Uri("/Client.Controls;component/Themes/GenericV2.xaml", UriKind.RelativeOrAbsolute)) as ResourceDictionary)["TimeSpanManager"];
            (timeSpanManager as dynamic).Unit.Source = new Uri("/Client.Controls;component/Themes/TimeSpanManager/Normal.xaml", UriKind.RelativeOrAbsolute);
        }

        /// <summary>
        /// Looks up the theme list stored for this user under this domain key. On a first call it
        /// stores the default list from GetThemes and reads it back, so a stored record is always
        /// present afterwards.
        /// </summary>
        public List<StyleToColorVModel> GetCurrentThemeColors(string userName, string DomainType)
        {
            var ThemeColors = STSHelper.FindRecord<string, Dictionary<string, List<StyleToColor>>>("ThemeColors", (key, record) => { return record.Keys.Any(re => re == DomainType.ToString()) && key == userName; });
            if (ThemeColors == null)
            {
                SetThemeColors(userName, DomainType, GetThemes());
                ThemeColors = STSHelper.FindRecord<string, Dictionary<string, List<StyleToColor>>>("ThemeColors", (key, record) => record.Keys.Any(re => re == DomainType.ToString()) && key == userName);
            }

            // Uses the first value of the stored dictionary. Records written by SetThemeColors
            // hold a single domain entry.
            var Themes = ThemeColors.Values.ToList()[0].Select(T => 
            { 
                return
                ExtendStyleToColorMapper.MapEntityToVModel(T); }).ToList();

            return Themes;
        }

        public Task<List<PaletteModelVModel>> GetCustomColorNames(string userName, List<PaletteModelVModel> source)
        {
            // Runs the lookup on the thread pool. It adds to the caller's list and returns that
            // same list, which is returned unchanged when the user has no custom colours.
            return Task.Run(() =>
            {
                var names = GetCustomColorNamesToString(userName, CacheService.Current.ThemeName);
                if (names == null)
                {
                    return source;
                }
                if (CacheService.Current.ColorName != null)
                {
                    // When the current colour is one of the custom ones, every item passed in is
                    // unchecked, so only the matching custom entry ends up checked.
                    if (names.Any(t => t == CacheService.Current.ColorName))
                    {
                        source.ForEach(s => s.IsChecked = false);
                    }
                }
                names.ForEach(name =>
                {
                    // CoreColor is the value of the custom colour's "ESMainColor" brush. First
                    // throws if a saved colour has no such brush.
                    source.Add(new PaletteModelVModel { Name = name, IsCustom = true, CoreColor = GetCustomBrushes(userName, CacheService.Current.ThemeName, name).First(T => T.Name == "ESMainColor").Value, IsChecked = name == CacheService.Current.ColorName });
                });
                return source;
            });
        }

        public Task<List<PaletteModelVModel>> GetCustomColorNamesByNewDB(string dataBase, string userName, List<PaletteModelVModel> source)
        {
            return Task.Run(() =>
            {
                // Same as GetCustomColorNames but reads another database file. Its records are
                // keyed "{userName}_{ThemeName}", for example "alice_Normal", and the dictionary
                // keys are the colour names.
                var names = STSHelper.FindRecordByNewDB<string, Dictionary<string, List<BrushModel>>>(dataBase, "CustomThemeColor", (key, record) => key == userName + "_" + CacheService.Current.ThemeName)?.Keys.ToList();
                if (names == null)
                {
                    return source;
                }
                if (CacheService.Current.ColorName != null)
                {
                    if (names.Any(t => t == CacheService.Current.ColorName))
                    {
                        source.ForEach(s => s.IsChecked = false);
                    }
                }
                names.ForEach(name =>
                {
                    source.Add(new PaletteModelVModel { Name = name, IsCustom = true, CoreColor = GetCustomBrushesByNewDB(dataBase, userName, CacheService.Current.ThemeName, name).First(T => T.Name == "ESMainColor").Value, IsChecked = name == CacheService.Current.ColorName });
                });
                return source;
            });
        }

        public string GetCurrentThemeName(string userName, string DomainType)
        {
            var ThemeColors = GetCurrentThemeColors(userName, DomainType);
            // GetThemes checks the first theme when it builds the defaults, so a newly seeded list
            // returns "Normal".
            var curTheme = ThemeColors.FirstOrDefault(t => t.IsChecked);
            return curTheme.StyleName;
        }

        public List<string> GetAllThemeNames(string userName, string DomainType)
        {
            return GetCurrentThemeColors(userName, DomainType).Select(T => T.StyleName).ToList();
        }
        public List<string> GetAllThemeColorNames(string userName, string DomainType, string ThemeName)
        {
            // ThemeName is matched exactly against StyleName.
            return GetCurrentThemeColors(userName, DomainType).FirstOrDefault(t => t.StyleName == ThemeName).ColorNames.Select(t => t.Name).ToList();
        }

        public string GetCurrentColorName(string userName, string DomainType)
        {
            var ThemeColors = GetCurrentThemeColors(userName, DomainType);
            // The current colour is the checked colour inside the checked theme.
            var curTheme = ThemeColors.FirstOrDefault(t => t.IsChecked);

            var curColor = curTheme.ColorNames.FirstOrDefault(t => t.IsChecked);
            return curColor.Name;
        }

        public bool SetThemeColors(string userName, string domainType, List<StyleToColor> styles)
        {
            List<StyleToColor> themes = styles;
            // Wraps the list under the domain key, the shape that GetCurrentThemeColors searches
            // for, and adds it as the user's ThemeColors row.
            Dictionary<string, List<StyleToColor>> Theme = new Dictionary<string, List<StyleToColor>>();
            Theme.Add(domainType.ToString(), themes); 
            STSHelper.AddRow("ThemeColors",new KeyValuePair<string, Dictionary<string, List<StyleToColor>>>(userName, Theme));
            return true;
        }

        /// <summary>
        /// 批量添加Theme配色，目前Common和Sketch皆适用
        /// </summary>
        private Dictionary<string, List<string>> AddToThemeColors(string key, List<string> values, Dictionary<string, List<string>> dics)
        {
            // An existing key keeps its current list. The values passed in are used only for a new
            // key.
            if (!dics.Keys.Any(ke => ke == key))
            {
                dics.Add(key, values);
            }
            return dics;
        }

        /// <summary>
        /// Builds the default list of two themes, Normal then Sketch, each holding the common
        /// colours followed by its own colours.
        /// </summary>
        public List<StyleToColor> GetThemes()
        {
            List<StyleToColor> Themes = new List<StyleToColor>();
            List<string> ThemesNames = new List<string>() { "Normal", "Sketch" };
            ThemesNames.ForEach(themeName =>
            {
                switch (themeName)
                {
                    case "Normal":
                        {
                            var colors = ThemeColors[themeName];
                            HandleThemeColor("Normal", colors, Themes);
                            break;
                        }
                    case "Sketch":
                        {
                            var colors = ThemeColors[themeName];
                            HandleThemeColor("Sketch", colors, Themes);
                            break;
                        }
                }
            });
            Themes[0].IsChecked = true;
            // Checks, in the first theme, the colour named after the current domain type. First
            // throws if the colour lists have no colour with that name.
            Themes[0].ColorNames.First(t => t.Name == CacheService.Current.DomainType.ToString()).IsChecked = true;
            return Themes;
        }

        private List<StyleToColor> HandleThemeColor(string themeName, List<string> colors, List<StyleToColor> Themes)
        {
            // The common colours come first, so Distinct keeps them in front and drops a theme
            // colour that repeats a common one.
            var commons = ThemeColors["Common"];
            List<PaletteModel> pmodels = new List<PaletteModel>();
            var source = new List<string>();
            source.AddRange(commons);
            // colors is the list read from ThemeColors[themeName] in GetThemes, so this filter
            // keeps all of it.
            source = source.Concat(colors.Where(c => { if (ThemeColors[themeName].Any(t => t == c)) { return true; } return false; }).ToList()).ToList();

            source.Distinct().ToList().ForEach(color =>
            {
                var rd = new PaletteModel();
                rd.Name = color;
                rd.Path = $"/Client.Controls;component/Themes/PallettedColors/{themeName}/{color}.xaml";
                // Each colour's XAML dictionary is loaded from its theme folder, and its
                // ESMainColor resource gives the swatch colour.
                rd.CoreColor = (Application.LoadComponent(new Uri(rd.Path, UriKind.RelativeOrAbsolute)) as ResourceDictionary)["ESMainColor"].ToString();
                pmodels.Add(rd);
            });
            var Theme = new StyleToColor();
            Theme.StyleName = themeName;
            Theme.ColorNames = pmodels;
            Themes.Add(Theme);
            return Themes;
        }

        public void ChangeTheme(string themeName)
        {
            CacheService.Current.ThemeName = themeName;
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                var dicts = Application.Current.Resources.MergedDictionaries;
                var rd = (ResourceDictionary)Application.LoadComponent(new Uri($"/Client.Controls;component/Themes/Styles/{themeName}Styles.xaml", UriKind.RelativeOrAbsolute));

                // Index 0 holds the base resources, the ones EnableIsImage reads. Removing index 1
                // before adding keeps only one style dictionary, so with two merged dictionaries
                // the count stays at two.
                if (dicts.Count > 1)
                {
                    dicts.RemoveAt(1);
                }
                dicts.Add(rd);
            }));
        }
        #endregion
    }
}

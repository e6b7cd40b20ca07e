/*
 * Stores the logged-in user's application settings in STSHelper tables: the batch-tips flag, the
 * background image (also cached as bytes in CacheService) and custom theme brushes. It also sets
 * the check marks on the translate-mode, UI-language and bilingual-layout menus. Each menu updater
 * looks up every known key through the top-level menu, falls back to the second-level one,
 * unchecks the checked item and checks the one that matches the stored setting. Update checking
 * and running are supplied as static delegates before use. SaveProcessInfo records this process in
 * its own database so that HandleCloseCTCS can later end other instances and clear their
 * databases.
 */
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.EntityModels.Login;
using Client.MapModels;
using Client.Service.StaticService;
using Core.Model;
using Lib.Log;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Client.Service.WcfService
{
    public partial class LocalClientService : ViewModelBase
    {
        /// <summary>
        /// Table names passed to STSHelper and to the data methods; Table_OpenTranslatedFiles holds
        /// LocalEventModel rows keyed by their Index.
        /// </summary>
        public const string Table_LoginUserlist = "loginuserlist";
        public const string Table_OpenTranslatedFiles = "Table_OpenTranslatedFiles";
        public const string OnServer = "On Server";
        /// <summary>
        /// Tag values for LocalEventModel: Translating and Exporting mark an operation in progress,
        /// while Canceled, Failed and Successed are written when it ends. Translate and Export are
        /// the filter values callers pass to choose between the two in-progress tags.
        /// </summary>
        public const string Failed = "Failed";
        public const string Canceled = "Canceled";
        public const string Successed = "Successed";
        public const string Exporting = "Exporting";
        public const string Translating = "Translating";
        public const string Translate = "Translate";
        public const string Export = "Export";
        public const string Table_UserNameBackImg = "Table_UserNameBackImg";
        /// <summary>
        /// Maps a group name (Normal, Sketch, Common) to its list of style and color names; the
        /// constructor fills it once through InitFirstThemeColors.
        /// </summary>
        Dictionary<string, List<string>> ThemeColors = new Dictionary<string, List<string>>();
        int MenuLocalTransFileCount = 10;
        int MenuLocalExportFileCount = 10;
        public LocalClientService()
        {
            InitFirstThemeColors();
        }
        /// <summary>
        /// Runs on the thread pool and rewrites every event still tagged Translating, for any user,
        /// as Canceled under its existing Index, so no record stays marked in progress. Rows tagged
        /// Exporting are left as they are.
        /// </summary>
        public async Task CheckLocalEvents()
        {
            await Task.Run(() =>
            {
                var events = FindDatas<long, LocalEventModel>(Table_OpenTranslatedFiles, (Y, K) => K.Tag == Translating);
                if (events.Any())
                {
                    // The matches are copied with ToList before the loop, so the writes begin only
                    // after the read has finished.
                    events.ToList().ForEach(X =>
                    {
                        X.Tag = Canceled;
                        SetData<long, LocalEventModel>(Table_OpenTranslatedFiles, X.Index, X);
                    });
                }
            });
        }
        public bool GetIsShowBatchTips()
        {
            // Compares the user name case-insensitively, which matches the lowercased key that
            // SetIsShowBatchTips stores.
            return STSHelper.FindRecord<string, bool>("IsShowBatchTips", (Y, K) => Y.ToLower() == CacheService.Current.User.UserName.ToLower());
        }
        public void SetIsShowBatchTips(bool isshow)
        {
            STSHelper.AddRow("IsShowBatchTips", CacheService.Current.User.UserName.ToLower(), isshow);
        }
        /// <summary>
        /// Each of the three mode keys is resolved through the top-level lookup, falling back to
        /// the second-level one, and keys that neither lookup finds are dropped. The checked item
        /// is cleared, then the item whose Tag contains the stored mode name in lower case is
        /// checked: TranslateMode.Normal gives "normal", which a tag of "normalmode" contains.
        /// </summary>
        public void UpdateMenuTranslateMode(UserConfigurationVModel userConfig, Func<string, MenuInfoVModel> GetTopMenuItemFunc = null, Func<string, MenuInfoVModel> GetSecondMenuItemFunc = null)
        {
            List<string> TranslateModeKeys = new List<string>() { "normalmode", "exactmode", "ocrmode" };
            // The query is deferred, so each ToList below calls the lookup functions again rather
            // than reusing earlier results.
            var searchInfosMenuInfoVModels = TranslateModeKeys.Select(X =>
            {
                var item = GetTopMenuItemFunc?.Invoke(X);
                item = item == null ? GetSecondMenuItemFunc?.Invoke(X) : item;
                return item;
            }).Where(T => T != null);
            var selectedInfoModel = searchInfosMenuInfoVModels.ToList().FirstOrDefault(X => X.IsChecked);
            if (selectedInfoModel != null)
            {
                selectedInfoModel.IsChecked = false;
            }
            // The stored value is read back as text and parsed into TranslateMode. Enum.Parse
            // accepts either a member name or a numeric string, so a value saved by name and one
            // saved as a number both resolve.
            var selectmodelinfo = (TranslateMode)Enum.Parse(typeof(TranslateMode), GetExtendInfo(userConfig.ExtendInfo, "TranslateMode").ToString());
            var targetmodelinfo = searchInfosMenuInfoVModels.ToList().FirstOrDefault(t => t.Tag.ToString().ToLower().Contains(selectmodelinfo.ToString().ToLower()));
            if (targetmodelinfo != null)
            {
                targetmodelinfo.IsChecked = true;
            }
        }
        /// <summary>
        /// Same lookup-and-check pattern for the four UI language codes, with the Tag matched
        /// exactly against CacheService.Current.SepicalLang. When nothing matches, for example
        /// because the cached code is outside the list, the first item whose tag starts with "en-"
        /// is checked instead; among these keys that is en-US.
        /// </summary>
        public void UpdateMenuUILang(Func<string, MenuInfoVModel> GetTopMenuItemFunc = null, Func<string, MenuInfoVModel> GetSecondMenuItemFunc = null)
        {
            List<string> LangCodeKeys = new List<string>() { "zh-CN", "en-US", "ko-KR", "th-TH" };
            var searchInfosMenuInfoVModels = LangCodeKeys.Select(X =>
            {
                var item = GetTopMenuItemFunc?.Invoke(X);
                item = item == null ? GetSecondMenuItemFunc?.Invoke(X) : item;
                return item;
            }).Where(T => T != null);
            var selectedInfoModel = searchInfosMenuInfoVModels.ToList().FirstOrDefault(X => X.IsChecked);
            if (selectedInfoModel != null)
            {
                selectedInfoModel.IsChecked = false;
            }
            var targetLangModel = searchInfosMenuInfoVModels.ToList().FirstOrDefault(T => T.Tag.ToString() == CacheService.Current.SepicalLang);
            if (targetLangModel != null)
            {
                targetLangModel.IsChecked = true;
            }
            else
            {
                if (searchInfosMenuInfoVModels.Any())
                {
                    searchInfosMenuInfoVModels.First(X => X.Tag.ToString().ToLower().StartsWith("en-")).IsChecked = true;
                }
            }
        }
        /// <summary>
        /// Maps userConfig.DoubleLang onto one of seven bilingual-layout tags and checks that item.
        /// If no item matches, because the value falls to the default branch or its menu item was
        /// not found, the first found item is checked. The setting is then reset to CloseDL in both
        /// the configuration and the cache, and the changed configuration is broadcast as
        /// UpdateUserConfigrations.
        /// </summary>
        public void UpdateMenuDoubleLang(UserConfigurationVModel userConfig, Func<string, MenuInfoVModel> GetTopMenuItemFunc = null, Func<string, MenuInfoVModel> GetSecondMenuItemFunc = null)
        {
            List<string> DoubleLangKeys = new List<string>() { "closedl", "beforesentence", "aftersentence", "beforeparagraph", "afterparagraph", "beforepage", "afterpage" };
            var searchInfosMenuInfoVModels = DoubleLangKeys.Select(X =>
            {
                var item = GetTopMenuItemFunc?.Invoke(X);
                item = item == null ? GetSecondMenuItemFunc?.Invoke(X) : item;
                return item;
            }).Where(T => T != null);
            var selectedInfoModel = searchInfosMenuInfoVModels.ToList().FirstOrDefault(X => X.IsChecked);
            if (selectedInfoModel != null)
            {
                selectedInfoModel.IsChecked = false;
            }
            var targetLangModel = searchInfosMenuInfoVModels.ToList().FirstOrDefault(T =>
            {
                switch (userConfig.DoubleLang)
                {
                    case DoubleLangEnum.CloseDL:
                        return T.Tag.ToString() == "closedl";
                    case DoubleLangEnum.AfterParagraph:
                        return T.Tag.ToString() == "afterparagraph";
                    case DoubleLangEnum.BeforeParagraph:
                        return T.Tag.ToString() == "beforeparagraph";
                    case DoubleLangEnum.AfterSentence:
                        return T.Tag.ToString() == "aftersentence";
                    case DoubleLangEnum.BeforeSentence:
                        return T.Tag.ToString() == "beforesentence";
                    case DoubleLangEnum.AfterPage:
                        return T.Tag.ToString() == "afterpage";
                    case DoubleLangEnum.BeforePage:
                        return T.Tag.ToString() == "beforepage";
                    default:
                        return false;
                }
            });
            if (targetLangModel != null)
            {
                targetLangModel.IsChecked = true;
            }
            else
            {
                if (searchInfosMenuInfoVModels.Any())
                {
                    // First follows key order, so this is the closedl item when it was found;
                    // otherwise it is the next found key, while the setting is still reset to
                    // CloseDL.
                    searchInfosMenuInfoVModels.First().IsChecked = true;
                    userConfig.DoubleLang = DoubleLangEnum.CloseDL;
                    CacheService.Current.DoubleLangEnum = DoubleLangEnum.CloseDL;
                    MessageBase.NotifyObject("UpdateUserConfigrations", userConfig);
                }
            }
        }
        /// <summary>
        /// Deserializes the ExtendInfo JSON against the shape from GetUserExtendInfoDefine and
        /// reads one property by name through dynamic indexing. The returned object's type is
        /// whatever JsonHelper produces for that property.
        /// </summary>
        public object GetExtendInfo(string json, string name)
        {
            string jsonstr = json;
            var anonymousType = GetUserExtendInfoDefine();
            dynamic result = JsonHelper.DeserializeAnonymousType<object>(jsonstr, anonymousType);
            if (result[name] == null)
            {
                return null;
            }
            return result[name];
        }
        /// <summary>
        /// Runs on the thread pool and reads the file. Only if that yields bytes does it replace
        /// the user's row, keyed by the lowercased user name, and update
        /// CacheService.Current.BackBytes, so GetUserBackImg serves the new image without a table
        /// lookup. A file that cannot be opened leaves both table and cache unchanged.
        /// </summary>
        public static Task SetUserBackImg(string userName, string fileName)
        {
            return Task.Run(() =>
            {
                byte[] bs = GetBytesFromFileName(fileName);
                if (bs != null)
                {
                    STSHelper.DeleteRow<string, byte[]>(LocalClientService.Table_UserNameBackImg, userName.ToLower());
                    STSHelper.SetRow(LocalClientService.Table_UserNameBackImg, userName.ToLower(), bs);
                    CacheService.Current.BackBytes = bs;
                }
            });
        }

        /// <summary>
        /// Checks the cache first: when BackBytes is set, it is decoded and returned for any
        /// non-empty userName without reading the table. Otherwise the row is looked up
        /// case-insensitively and, if found, cached. An empty name, a missing row or any decoding
        /// error gives null.
        /// </summary>
        public static Task<BitmapImage> GetUserBackImg(string userName)
        {
            return Task.Run(() =>
            {
                try
                {
                    if (string.IsNullOrEmpty(userName))
                    {
                        return null;
                    }
                    if (CacheService.Current.BackBytes == null)
                    {
                        var result = STSHelper.FindRecord<string, byte[]>(Table_UserNameBackImg, (Y, K) =>
                        {
                            return Y.ToLower() == userName.ToLower();
                        });
                        if (result != null)
                        {
                            BitmapImage img = ByteArrayToBitmapImage(result);
                            CacheService.Current.BackBytes = result;
                            return img;
                        }
                    }
                    else
                    {
                        return ByteArrayToBitmapImage(CacheService.Current.BackBytes);
                    }
                }
                catch
                {
                    return null;
                }
                return null;
            });
        }
        /// <summary>
        /// OnLoad makes EndInit read the whole stream, so the image stays valid after the using
        /// block disposes the MemoryStream. Freeze makes it usable from other threads, which
        /// GetUserBackImg needs because it builds the image on the thread pool.
        /// </summary>
        public static BitmapImage ByteArrayToBitmapImage(byte[] array)
        {
            using (var ms = new MemoryStream(array))
            {
                var image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = ms;
                image.EndInit();
                image.Freeze();
                return image;
            }
        }
        /// <summary>
        /// CheckUpdate invokes this delegate directly, so SetCheckUpdate must run first;
        /// ExcuteUpdate, by contrast, does nothing when no action was set.
        /// </summary>
        static Func<Task<bool>> CheckUpdateAction { get; set; }
        static Action ExcuteUpdateAction { get; set; }
        public static void SetCheckUpdate(Func<Task<bool>> _CheckUpdateAction)
        {
            CheckUpdateAction = _CheckUpdateAction;
        }
        /// <summary>
        /// Delegates to AutoRun; any exception is logged and reported as false, so false covers
        /// both a false result from SetMeAutoStart and an error.
        /// </summary>
        public static bool SetAutoRun(string quickName, string exePath, bool isAutoRun)
        {
            try
            {
                var autoRun = new AutoRun(quickName, exePath);
                return autoRun.SetMeAutoStart(isAutoRun);
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
            }
            return false;
        }
        public static bool HasAutoRunInk(string exePath)
        {
            try
            {
                return AutoRun.HasAutoRunInk(exePath);
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                return false;
            }
        }
        /// <summary>
        /// Expects an extension with its leading dot and compares the whole string
        /// case-insensitively: ".PNG" and ".jpeg" give true, while "photo.png" gives false.
        /// </summary>
        public static bool IsImage(string name)
        {
            List<string> Images = new List<string>() { ".Jpg", ".Jpeg", ".Png", ".Gif", ".Bmp", ".Tif", ".Jfif", ".Tiff", ".Jp2" };
            return Images.Any(T => T.ToLower() == name.ToLower());
        }
        public static void SetExcuteUpdateAction(Action _ExcuteUpdateAction)
        {
            ExcuteUpdateAction = _ExcuteUpdateAction;
        }
        public static async Task<bool> CheckUpdate()
        {
            var result = await CheckUpdateAction();
            return result;
        }
        public static void ExcuteUpdate()
        {
            ExcuteUpdateAction?.Invoke();
        }

        /// <summary>
        /// Serves both as the default ExtendInfo shape and as the anonymous template that
        /// GetExtendInfo and SaveTranslateMode deserialize against; its property types decide how
        /// values are read back.
        /// </summary>
        public object GetUserExtendInfoDefine()
        {
            return new { BackImageSelectPath = "", IsShowAllLanguage = false, TranslateMode = TranslateMode.Normal };
        }

        /// <summary>
        /// Loads sound.wav as a resource of the Client.Common assembly; SoundPlayer.Play returns
        /// without waiting for playback to end. A missing resource or an unplayable stream is
        /// logged, not thrown.
        /// </summary>
        public void PlaySound()
        {
            try
            {
                var uri = new Uri(@"/Client.Common;component/Files/sound.wav", UriKind.RelativeOrAbsolute);
                var audioStream = Application.GetResourceStream(uri);
                var soundPlayer = new System.Media.SoundPlayer(audioStream.Stream);
                soundPlayer.Play();
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Builds three groups from a shared list: Normal is the twelve common names plus six
        /// colors, Sketch is the common names plus SteelBlue, and Common is the common names alone.
        /// </summary>
        void InitFirstThemeColors()
        {
            var commons = new List<string>() { "Normal", "Pro", "BiologicalMedicine", "Financial", "InternationalProject", "LegalContract", "Patent", "Ug", "Bo", "CollegeBase", "CollegeFlagship", "ForeignTradeEB" };
            var purples = new List<string>() { "Purple", "Black", "Blue", "Green", "Red", "Orange" };
            var sketchs = new List<string>() { "SteelBlue" };
            var normals = new List<string>();
            var sketchs2 = new List<string>();
            normals.AddRange(commons);
            normals.AddRange(purples);
            sketchs2.AddRange(commons);
            sketchs2.AddRange(sketchs);
            AddToThemeColors("Normal", normals, ThemeColors);
            AddToThemeColors("Sketch", sketchs2, ThemeColors);
            AddToThemeColors("Common", commons, ThemeColors);
        }
        /// <summary>
        /// For each process database registered under the current domain path, reads the first
        /// recorded process ID and checks that process. A running process with the expected name
        /// that is not this one is killed, and its database is deleted. The database this process
        /// recorded is remembered and its path returned; if there is none, the initial path is
        /// returned unchanged. The process list fetched by name is only logged.
        /// </summary>
        public string HandleCloseCTCS()
        {
            string currentdbpath = "";
            var dbs = STSHelper.GetProcessDBNames(CacheService.Current.DomainPathUnique);
            Log.Info("-------------- ------------------------------", null);
            var currentid = System.Diagnostics.Process.GetCurrentProcess().Id;

            Log.Info("DisposeNotify->Will Exit! Process ID->" + currentid, null);
            Log.Info("DisposeNotify->notifyIcon Disposed! Process ID->" + currentid + "," + CacheService.Current.DomainType.ToString(), null);
            var procs = System.Diagnostics.Process.GetProcessesByName("TELBEZO");
            Log.Info("DisposeNotify CheckTwice Exists！Count->" + procs.Length, null);
            Log.Info("DisposeNotify CheckTwice Exists！IDS->" + string.Join(",", procs.Select(T => T.Id.ToString())), null);
            if (dbs.Count() != 0)
            {
                dbs.ToList().ForEach(t =>
                {
                    try
                    {
                        // An empty record list throws on the [0] index, and GetProcessById throws
                        // ArgumentException when that ID is no longer running; either way the
                        // catch below deletes the database.
                        var targetid = GetAllTELBEZOProcessInfos(t.DBPath)[0].ID;
                        var targetprocess = System.Diagnostics.Process.GetProcessById(targetid);
                        if (targetprocess.ProcessName == "TELBEZO")
                        {

                            if (targetprocess.Id != currentid)
                            {
                                Log.Info("Killed Other TELBEZO! Process ID->" + targetprocess.Id + "," + CacheService.Current.DomainType.ToString(), null);
                                targetprocess.Kill();
                                STSHelper.DeleteDomainDB(t.DBPath);
                            }

                        }
                        // This test sits outside the name test, so a matching ID is remembered
                        // whatever its name. A process with another name that is not this one is
                        // neither killed nor removed.
                        if (targetprocess.Id == currentid)
                        {
                            currentdbpath = t.DBPath;
                        }
                    }
                    catch
                    {
                        STSHelper.DeleteDomainDB(t.DBPath);
                    }
                });
            }
            Log.Info("--------------------------------------------", null);
            return currentdbpath;
        }
        /// <summary>
        /// Registers this process for HandleCloseCTCS: SetNewString returns the identifier for a
        /// database named "{DomainType}_{process id}", and a ProcessInfo keyed by the process ID is
        /// written to that database's process-info table.
        /// </summary>
        public void SaveProcessInfo()
        {
            var id = STSHelper.SetNewString(string.Format("{0}_{1}", CacheService.Current.DomainType.ToString(), System.Diagnostics.Process.GetCurrentProcess().Id), CacheService.Current.DomainType, CacheService.Current.DomainPathUnique);
            STSHelper.SetRowByNewDB(id, "TELBEZOProcessInfos", System.Diagnostics.Process.GetCurrentProcess().Id, new ProcessInfo() { DominType = CacheService.Current.DomainType.ToString(), ExtendInfo = null, ID = System.Diagnostics.Process.GetCurrentProcess().Id });
        }
        public ProcessInfo[] GetAllTELBEZOProcessInfos(string DBPath)
        {
            var items = STSHelper.FindAllRecordsByNewDB<int, ProcessInfo>(DBPath, "TELBEZOProcessInfos", null).ToArray();
            return items;
        }
        /// <summary>
        /// Uses the same "{DomainType}_{process id}" name as SaveProcessInfo, so it removes rows
        /// only from the current process's own database.
        /// </summary>
        public void DeleteProcessInfo(int id)
        {
            STSHelper.DeleteRowByNewDB<int, ProcessInfo>(string.Format("{0}_{1}", CacheService.Current.DomainType.ToString(), System.Diagnostics.Process.GetCurrentProcess().Id), "TELBEZOProcessInfos", id);
        }
        public void DeleteProcessInfo(Func<int, ProcessInfo, bool> pred)
        {
            STSHelper.DeleteRows("TELBEZOProcessInfos", pred);
        }
        /// <summary>
        /// Overwrites the file (append is false) with the brushes as JSON; any I/O or serialization
        /// error is logged and gives false.
        /// </summary>
        public bool BuildTelbezoColorFile(string fileName, List<BrushModel> brushes)
        {
            try
            {
                using (var writer = new StreamWriter(fileName, false))
                {
                    string json = JsonHelper.SerializeObject(brushes);
                    writer.Write(json);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Only parsing sits inside the try: a missing or unreadable file throws from ReadAllText
        /// to the caller, while bad JSON is logged and gives null.
        /// </summary>
        public List<BrushModel> LoadTelbezoColorFile(string fileName)
        {
            var path = fileName;
            var jsonstr = File.ReadAllText(path);
            try
            {
                var brushes = JsonHelper.DeserializeJsonToList<BrushModel>(jsonstr);
                return brushes;
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                return null;
            }
        }
        /// <summary>
        /// Loads the palette dictionary at Themes/PallettedColors/{themeName}/{colorName}.xaml in
        /// Client.Controls and turns each entry into a BrushModel holding the key and the value's
        /// text. Every key must be a string or Cast throws; a SolidColorBrush value, for instance,
        /// becomes hex color text such as #FF336699.
        /// </summary>
        public List<BrushModel> GetCurrentXamlBrushes(string themeName, string colorName)
        {
            var currenColorDict = System.Windows.Application.LoadComponent(new Uri(@"/Client.Controls;component/Themes/PallettedColors/" + themeName + "/" + colorName + ".xaml", UriKind.RelativeOrAbsolute)) as ResourceDictionary;
            var varval = currenColorDict.Keys.Cast<string>().Select((T => new BrushModel() { Name = T, Value = currenColorDict[T].ToString() })).ToList();
            return varval;
        }
        public void SaveTmpBrushes(List<BrushModel> brushes)
        {
            CacheService.Current.TmpBrushes = brushes;
        }
        /// <summary>
        /// Finds the record whose key is exactly userName + "_" + themeName (user1 and Normal give
        /// "user1_Normal") and whose dictionary has colorName as a key, with null handled like a
        /// blank name. It returns that color's brush list, or null when no such record exists.
        /// </summary>
        public List<BrushModel> GetCustomBrushes(string userName, string themeName, string colorName)
        {
            var vals = STSHelper.FindRecord<string, Dictionary<string, List<BrushModel>>>("CustomThemeColor", (key, record) => record.Keys.Any(re => re == (colorName ?? "")) && key == userName + "_" + themeName);
            if (vals == null)
            {
                vals = STSHelper.FindRecord<string, Dictionary<string, List<BrushModel>>>("CustomThemeColor", (key, record) =>
                {
                    return true;
                });
                return null;
            }
            return vals[colorName ?? ""];
        }
        /// <summary>
        /// Same lookup against a named database; InitDBCustomThemeColor uses it to copy custom
        /// colors from another database.
        /// </summary>
        public List<BrushModel> GetCustomBrushesByNewDB(string dataBase, string userName, string themeName, string colorName)
        {
            var vals = STSHelper.FindRecordByNewDB<string, Dictionary<string, List<BrushModel>>>(dataBase, "CustomThemeColor", (key, record) => record.Keys.Any(re => re == (colorName ?? "")) && key == userName + "_" + themeName);
            if (vals == null)
            {
                vals = STSHelper.FindRecordByNewDB<string, Dictionary<string, List<BrushModel>>>(dataBase, "CustomThemeColor", (key, record) =>
                {
                    return true;
                });
                return null;
            }
            return vals[colorName ?? ""];
        }
    }
}

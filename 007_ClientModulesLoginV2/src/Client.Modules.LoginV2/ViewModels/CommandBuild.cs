/*
 * Builds the commands behind the client's context menu and binds them to a caller-supplied tree of
 * menu view-models. The constructor first syncs the menu's check marks with the current user's
 * stored configuration. It then creates one RelayCommand per action: most only broadcast a
 * MessageBase notification, while translate mode, UI language, bilingual layout, logout and exit
 * go through private handlers. SetMenuCommand must be called afterwards to attach the commands to
 * menu items, matching each item's Tag to a property by name. Handlers and lookups share the Menus
 * collection, CacheService.Current and one LocalClientService.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using static Client.Basic.LanguageManager;
using Client.Common;
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.EntityModels.Login;
using Client.EntityModels.Menu;
using Client.MapModels;
using Client.Modules.LoginV2.ViewModels;
using Client.Modules.LoginV2.Views;
using Client.Service.StaticService;
using Client.Service.WcfService;
using Core.ClientService.Client;
using Lib.Log;

namespace Client.Modules.LoginV2
{
    public class CommandBuild
    {
        /// <summary>
        /// Holds the same collection object the caller passed in, so ActionCommand assignments and
        /// check-mark updates land on the caller's menu items. Both lookup methods search this
        /// collection.
        /// </summary>
        private ObservableCollection<MenuInfoVModel> Menus;

        private UserConfigurationVModel UserConfig;

        /// <summary>
        /// This field is initialized before the constructor body runs, which InitContextMenusValue
        /// relies on when the constructor calls it.
        /// </summary>
        private LocalClientService LocalClientService = new LocalClientService();

        public CommandBuild(ObservableCollection<MenuInfoVModel> _Menus, ViewModelBase modelBase)
        {
            this.Menus = _Menus;
            // Must come after the Menus assignment, because the menu refresh inside resolves items
            // through GetTopMenuItem and GetSecondMenuItem, which read that field.
            this.UserConfig = this.InitContextMenusValue(this.Menus);
            this.chatCommand = new RelayCommand((Action<object>)(obj => LocalClientService.HandleChatAddress()));
            this.exactmodeCommand = new RelayCommand((Action<object>)(obj => this.HandleTranslateMode(TranslateMode.Exact)));
            this.normalmodeCommand = new RelayCommand((Action<object>)(obj => this.HandleTranslateMode(TranslateMode.Normal)));
            this.ocrmodeCommand = new RelayCommand((Action<object>)(obj => this.HandleTranslateMode(TranslateMode.OCR)));
            this.aboutCommand = new RelayCommand((Action<object>)(obj => MessageBase.Notify("ShowAboutTELBEZO", "")));
            // Logout and the four language commands capture the modelBase given here; the handlers
            // use its IsTranslating flag and ExecuteRequestAsync.
            this.logoutCommand = new RelayCommand((Action<object>)(async obj => await this.HandleLogOut(modelBase)));
            this.zhCNCommand = new RelayCommand((Action<object>)(async obj => await this.HandleUILang(modelBase, "zh-CN")));
            this.enUSCommand = new RelayCommand((Action<object>)(async obj => await this.HandleUILang(modelBase, "en-US")));
            this.koKRCommand = new RelayCommand((Action<object>)(async obj => await this.HandleUILang(modelBase, "ko-KR")));
            this.thTHCommand = new RelayCommand((Action<object>)(async obj => await this.HandleUILang(modelBase, "th-TH")));
            this.langsettingCommand = new RelayCommand((Action<object>)(obj => MessageBase.Notify("ShowSelectLangCommand", "")));
            this.mymemoryCommand = new RelayCommand((Action<object>)(obj => MessageBase.NotifyObject("ShowMemoriesAndFiles", true)));
            this.historyfileCommand = new RelayCommand((Action<object>)(obj => MessageBase.NotifyObject("ShowMemoriesAndFiles", false)));
            this.setCommand = new RelayCommand((Action<object>)(obj => MessageBase.Notify("ShowSettingCommand", "")));
            this.changepwCommand = new RelayCommand((Action<object>)(obj => MessageBase.Notify("ShowModifyPassCommand", "")));
            this.checkupdateCommand = new RelayCommand((Action<object>)(obj => MessageBase.Notify("ChcekUpdate", "")));
            this.texttranslateCommand = new RelayCommand((Action<object>)(obj =>
            {
                // An open text-translate window is toggled rather than opened again. Single would
                // throw if two such windows were open, and ShowTextTranslateView opens one only
                // when none exists.
                if (Application.Current.Windows.Cast<Window>().Any<Window>((X => X is TextTranslateView)))
                {
                    if (Application.Current.Windows.Cast<Window>().Single<Window>((X => X is TextTranslateView)).DataContext is TextTranslateViewViewModel viewModel)
                    {
                        viewModel.IsActive = !viewModel.IsActive;
                        // Whatever its previous value, IsSetSourceLastCaret changes once through
                        // this flip and then ends true.
                        viewModel.IsSetSourceLastCaret = !viewModel.IsSetSourceLastCaret;
                        viewModel.IsSetSourceLastCaret = true;
                        return;
                    }
                }
                else
                {
                    this.ShowTextTranslateView();
                }
            }));
            this.hideCommand = new RelayCommand((Action<object>)(obj =>
            {
                Log.Info("hideCommand->ShowOrHideFloatWindow", (Exception)null);
                MessageBase.NotifyObject("ShowOrHideFloatWindow", false);
            }));
            // Each bilingual-layout command passes an enum value to HandleDoubleLang. The
            // paragraph commands pass Before and After, the same values as beforedl and afterdl.
            this.closedlCommand = new RelayCommand((Action<object>)(obj => this.HandleDoubleLang(DoubleLangEnum.Close, "closedl")));
            this.beforedlCommand = new RelayCommand((Action<object>)(obj => this.HandleDoubleLang(DoubleLangEnum.Before, "beforedl")));
            this.afterdlCommand = new RelayCommand((Action<object>)(obj => this.HandleDoubleLang(DoubleLangEnum.After, "afterdl")));
            this.beforesentenceCommand = new RelayCommand((Action<object>)(obj => this.HandleDoubleLang(DoubleLangEnum.BeforeSentence, "beforesentence")));
            this.aftersentenceCommand = new RelayCommand((Action<object>)(obj => this.HandleDoubleLang(DoubleLangEnum.AfterSentence, "aftersentence")));
            this.beforeparagraphCommand = new RelayCommand((Action<object>)(obj => this.HandleDoubleLang(DoubleLangEnum.Before, "beforeparagraph")));
            this.afterparagraphCommand = new RelayCommand((Action<object>)(obj => this.HandleDoubleLang(DoubleLangEnum.After, "afterparagraph")));
            this.beforepageCommand = new RelayCommand((Action<object>)(obj => this.HandleDoubleLang(DoubleLangEnum.BeforePage, "beforepage")));
            this.afterpageCommand = new RelayCommand((Action<object>)(obj => this.HandleDoubleLang(DoubleLangEnum.AfterPage, "afterpage")));
            this.opentranslatedirCommand = new RelayCommand((Action<object>)(obj =>
            {
                // The folder is read from the local string table under TranslatePath and created
                // if absent, so it exists whichever branch below runs.
                string path = LocalClientService.GetDicStrsTableData("TranslatePath");
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
                // Prefers the last translated file recorded in CacheService when its name is set
                // and the file still exists; otherwise it opens the folder. The boolean tells
                // OpenTransletedFile which of the two cases it received.
                if (!string.IsNullOrEmpty(CacheService.Current.TransFileName) && File.Exists(CacheService.Current.TransFileName))
                {
                    Log.Info("OpenTransletedFile->" + CacheService.Current.TransFileName, (Exception)null);
                    LocalClientService.OpenTransletedFile(CacheService.Current.TransFileName, true);
                }
                else
                {
                    Log.Info("OpenTransletedFile->" + path, (Exception)null);
                    LocalClientService.OpenTransletedFile(path, false);
                }
            }));
            this.exitCommand = new RelayCommand((Action<object>)(obj => this.HandleExit(modelBase)));
        }

        /// <summary>
        /// Binds the commands to menu items on a thread-pool task, and the returned Task completes
        /// once every string has been processed. A tag that matches an item but no property gives
        /// that item a null ActionCommand; a tag matching no item is skipped.
        /// </summary>
        public Task SetMenuCommand()
        {
            // LocalClientService maps the menu view-models to entities and turns them into
            // strings, each of which is split on commas below.
            return Task.Run((Action)(() => this.LocalClientService.MenusModels2Strings(
                        this.Menus.ToList().Select(T => MenuInfoMapper.MapVmodelToEntity(T)).ToList<MenuInfo>()).ToList().ForEach(str =>
                {
                    // A string without commas names a top-level item. Otherwise the first segment
                    // is skipped and only the rest are looked up among submenu items: for "a,b,c"
                    // the items tagged b and c get commands, and a does not.
                    if (str.Split(',').Count() == 1)
                    {
                        MenuInfoVModel topItem = this.GetTopMenuItem(str);
                        if (topItem != null)
                            topItem.ActionCommand = this.GetCommand(str);
                    }
                    else
                    {
                        str.Split(',').Skip(1).ToList().ForEach(subStr =>
                        {
                            MenuInfoVModel subItem = this.GetSecondMenuItem(subStr);
                            if (subItem != null)
                                subItem.ActionCommand = this.GetCommand(subStr);
                        });
                    }
                })));
        }

        /// <summary>
        /// While a translation is running, the user is asked to confirm, and DisposeNotify is sent
        /// only on confirm; declining does nothing.
        /// </summary>
        private void HandleExit(ViewModelBase modelBase)
        {
            if (modelBase.IsTranslating)
                MessageBase.Confirm(Lang.StringMsg_ConfirmExitTELBEZOWhenTranslating, () => MessageBase.Notify("DisposeNotify", ""), () => { }, true);
            else
                MessageBase.Notify("DisposeNotify", "");
        }

        /// <summary>
        /// Stores the chosen layout on the user's configuration and in CacheService, broadcasts the
        /// configuration, and refreshes the menu check marks. Last, it reports whether bilingual
        /// output is on, which is false only for Close.
        /// </summary>
        private void HandleDoubleLang(DoubleLangEnum DoubleLangEnum, string tag)
        {
            // Both the stored key and the current user name are lowercased before comparing, so
            // the lookup ignores case; the second lambda argument is not used.
            var usconfig = this.LocalClientService.GetUserConfiguration(((Y, K) => Y.ToLower() == CacheService.Current.User.UserName.ToLower()));
            usconfig.DoubleLang = DoubleLangEnum;
            CacheService.Current.DoubleLangEnum = DoubleLangEnum;
            MessageBase.NotifyObject("UpdateUserConfigrations", usconfig);
            this.LocalClientService.UpdateMenuDoubleLang(usconfig, (str => this.GetTopMenuItem(str)), (str => this.GetSecondMenuItem(str)));

            var isDoubleLang = DoubleLangEnum == DoubleLangEnum.Close ? false : true;
            MessageBase.NotifyObject("UpdateIsDoubleLang", isDoubleLang);
        }

        /// <summary>
        /// Saves the language on the user's configuration, refreshes menu check marks and notifies
        /// listeners, then sends the language to the server. Only after that request is awaited
        /// does it ask the main view to refresh its translate-mode text.
        /// </summary>
        private async Task HandleUILang(ViewModelBase modelBase, string tag)
        {
            Log.Info("HandleUILang 1 ->" + tag, (Exception)null);
            var usconfig = this.LocalClientService.GetUserConfiguration(((Y, K) => Y.ToLower() == CacheService.Current.User.UserName.ToLower()));
            usconfig.UILang = tag;
            // Stored under the lowercased user name, the same key form the lookups compare
            // against.
            this.LocalClientService.SetUserConfiguration(CacheService.Current.User.UserName.ToLower(), UserConfigurationMapper.MapVmodelToEntity(usconfig));
            this.LocalClientService.UpdateMenuUILang(str => this.GetTopMenuItem(str), str => this.GetSecondMenuItem(str));
            MessageBase.NotifyObject("UpdateLangMenus", tag);

            // Only the part before the hyphen is sent: "zh-CN" becomes "zh" and "th-TH" becomes
            // "th".
            await modelBase.ExecuteRequestAsync(ClientManager.Proxy.SetLanguageAsync(tag.Split('-')[0]), nameof(ClientManager.Proxy.SetLanguageAsync), (Action)(() => { }), false, true);

            MessageBase.Notify("UpdateMainTranslateModeLang", "");
            Log.Info("HandleUILang 2->" + tag, (Exception)null);
        }

        /// <summary>
        /// Logs out on the server, then broadcasts HandleRestart. During a translation both steps
        /// run only after the user confirms, and cancelling leaves the session as it is.
        /// </summary>
        private async Task HandleLogOut(ViewModelBase modelBase)
        {
            if (modelBase.IsTranslating)
            {
                MessageBase.Confirm(Lang.StringMsg_ConfirmExitTELBEZOWhenTranslating, async () =>
                {
                    await modelBase.ExecuteRequestAsync(ClientManager.Proxy.LogoutAsync(), nameof(ClientManager.Proxy.LogoutAsync), (Action)null, true, true);
                    MessageBase.Notify("HandleRestart","");
                }, (Action)(() => { }), true);
            }
            else
            {
                await modelBase.ExecuteRequestAsync(ClientManager.Proxy.LogoutAsync(), nameof(ClientManager.Proxy.LogoutAsync), (Action)null, true, true);
                MessageBase.Notify("HandleRestart", "");
            }
        }

        /// <summary>
        /// Returns early when the mode is already the current one, so choosing it again writes
        /// nothing. Otherwise the new mode is saved on the user's configuration and the check marks
        /// are refreshed from it.
        /// </summary>
        private void HandleTranslateMode(TranslateMode TranslateMode)
        {
            if (TranslateMode == CacheService.Current.TranslateMode)
                return;
            var usconfig = this.LocalClientService.GetUserConfiguration(((Y, K) => Y.ToLower() == CacheService.Current.User.UserName.ToLower()));
            this.LocalClientService.SaveTranslateMode(usconfig, TranslateMode);
            this.LocalClientService.UpdateMenuTranslateMode(usconfig, (str => this.GetTopMenuItem(str)), (str => this.GetSecondMenuItem(str)));
        }

        /// <summary>
        /// Searches only one level of submenus, skipping top items whose Items is null or empty,
        /// and compares each Tag's string form to key. The first match wins, and null means no
        /// match.
        /// </summary>
        public MenuInfoVModel GetSecondMenuItem(string key)
        {
            return this.Menus.Where(X => X.Items != null && X.Items.Count != 0).SelectMany(X => X.Items)
                .Where((T => T.Tag.ToString() == key)).ToList().FirstOrDefault();
        }

        /// <summary>
        /// Looks only at top-level items and returns the first Tag string match or null. It is used
        /// both for check-mark refreshes and for binding commands.
        /// </summary>
        public MenuInfoVModel GetTopMenuItem(string key)
        {
            return Enumerable.Where<MenuInfoVModel>(Menus, T => T.Tag.ToString() == key).ToList().FirstOrDefault();
        }

        /// <summary>
        /// Reads the current user's configuration and refreshes the translate-mode, UI-language and
        /// bilingual check marks from it. It then announces that menu search data can be set up,
        /// and returns the configuration, which becomes UserConfig.
        /// </summary>
        public UserConfigurationVModel InitContextMenusValue(ObservableCollection<MenuInfoVModel> Menus)
        {
            string k = CacheService.Current.User.UserName.ToLower();
            var usconfig = this.LocalClientService.GetUserConfiguration(((Y, K) => Y.ToLower() == k));
            this.LocalClientService.UpdateMenuTranslateMode(usconfig, str => this.GetTopMenuItem(str), 
                str => this.GetSecondMenuItem(str));
            this.LocalClientService.UpdateMenuUILang(str => this.GetTopMenuItem(str), str => this.GetSecondMenuItem(str));
            this.LocalClientService.UpdateMenuDoubleLang(usconfig, str => this.GetTopMenuItem(str), 
                                                            str => this.GetSecondMenuItem(str));
            MessageBase.Notify("InitItemsSearch", "");//初始化菜单搜索数据
            return usconfig;
        }

        /// <summary>
        /// The command properties must stay public and be named after a menu tag with hyphens
        /// removed, plus "Command", because GetCommand finds them by reflection. Renaming one
        /// leaves its menu item without a command.
        /// </summary>
        public RelayCommand chatCommand { get; set; }

        public RelayCommand ocrmodeCommand { get; set; }

        public RelayCommand exactmodeCommand { get; set; }

        public RelayCommand normalmodeCommand { get; set; }

        public RelayCommand aboutCommand { get; set; }

        public RelayCommand logoutCommand { get; set; }

        public RelayCommand zhCNCommand { get; set; }

        public RelayCommand enUSCommand { get; set; }

        public RelayCommand koKRCommand { get; set; }

        public RelayCommand thTHCommand { get; set; }

        public RelayCommand langsettingCommand { get; set; }



        public RelayCommand mymemoryCommand { get; set; }

        public RelayCommand historyfileCommand { get; set; }

        public RelayCommand sysCommand { get; set; }

        public RelayCommand setCommand { get; set; }

        public RelayCommand changepwCommand { get; set; }

        public RelayCommand hideCommand { get; set; }

        public RelayCommand closedlCommand { get; set; }

        public RelayCommand beforedlCommand { get; set; }

        public RelayCommand afterdlCommand { get; set; }

        public RelayCommand exitCommand { get; set; }

        public RelayCommand beforesentenceCommand { get; set; }

        public RelayCommand aftersentenceCommand { get; set; }

        public RelayCommand beforeparagraphCommand { get; set; }

        public RelayCommand afterparagraphCommand { get; set; }

        public RelayCommand beforepageCommand { get; set; }

        public RelayCommand afterpageCommand { get; set; }

        public RelayCommand checkupdateCommand { get; set; }

        public RelayCommand texttranslateCommand { get; set; }

        public RelayCommand opentranslatedirCommand { get; set; }

        private RelayCommand GetCommand(string commandName)
        {
            try
            {
                // Builds the property name from the tag: "zh-CN" becomes "zhCNCommand" and
                // "beforedl" becomes "beforedlCommand".
                commandName = commandName.Replace("-", "") + "Command";
                // A tag without a matching property yields null; a reflection error is logged and
                // also yields null.
                return this.GetType().GetProperty(commandName) == null ? null : (RelayCommand)this.GetType().GetProperty(commandName).GetValue(this);
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
            }
            return null;
        }
        /// <summary>
        /// Opens at most one text-translate window. It returns if one already exists; otherwise it
        /// builds the window through the Dispatcher so that the work runs on the UI thread.
        /// </summary>
        public void ShowTextTranslateView()
        {
            if (Application.Current.Windows.Cast<Window>().Any<Window>((X => X is TextTranslateView)))
                return;
            Application.Current.Dispatcher.Invoke((Action)(() =>
            {
                TextTranslateView window = new TextTranslateView();
                TextTranslateViewViewModel textTranslateViewViewModel = new TextTranslateViewViewModel();
                window.DataContext = textTranslateViewViewModel;
                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                textTranslateViewViewModel.LoadedAction();
                // The handler is declared first and assigned afterwards so that it can refer to
                // itself. On close it clears DataContext and unsubscribes, so the window no longer
                // holds the view-model or the handler.
                EventHandler closedHandler = null;
                closedHandler = (sender, e) =>
                {
                    window.DataContext = null;
                    window.Closed -= closedHandler;
                };
                window.Closed += closedHandler;
                window.Show();
            }));
        }
    }
}

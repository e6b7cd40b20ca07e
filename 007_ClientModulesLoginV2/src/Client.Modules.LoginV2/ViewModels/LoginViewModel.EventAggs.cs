/*
 * Connects the login view model to named messages from MessageReceiver, so other parts of the
 * client can drive dialogs, theme, language, update checks, connection state and batch translation
 * progress by sending a message name with one argument. InitEventAggs registers the handlers, and
 * each one calls a method of this partial class, sets a bound property or runs an existing
 * command. Several handlers parse or cast the argument directly with bool.Parse, double.Parse or
 * tuple casts, so a sender must pass exactly that shape. The batch messages share
 * CurrentBatchFiles, BatchIndex and BatchPercent: BeginBatchFiles fills and resets them before
 * UpdateBatchFiles and UpdateLocalTranslatePercent read them.
 */
using Client.Basic;
using Client.Common;
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.Controls.Base;
using Client.EntityModels;
using Client.EntityModels.Login;
using Client.MapModels;
using Client.Modules.Components.Views;
using Client.Service;
using Client.Service.LocalService;
using Client.Service.StaticService;
using Lib.Log;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Policy;
using System.Windows;
using System.Windows.Threading;
using ContextMenu = System.Windows.Controls.ContextMenu;

namespace Client.Modules.LoginV2.ViewModels
{
    public partial class LoginViewModel : ViewModelBase
    {
        #region method

       
       
        /// <summary>
        /// Registers each handler under its message name, with this instance passed as the
        /// receiver.
        /// </summary>
        private void InitEventAggs()
        {
        
            MessageReceiver.MessageReceive(this, "ShowMessageInfo", ShowMessageInfoAction);
            MessageReceiver.MessageReceive(this, "ShowEnsureMessageInfo", ShowEnsureMessageInfo);
            MessageReceiver.MessageReceive(this, "ConfirmMessageInfo", ConfirmMessageInfoAction);
            MessageReceiver.MessageReceive(this, "ShowTipsInfo", ShowTipsInfoAction);
            MessageReceiver.MessageReceive(this, "SetEnableAni", SetEnableAniAction);
            MessageReceiver.MessageReceive(this, "SetTheme", SetThemeAction);
            MessageReceiver.MessageReceive(this, "SetThemeColor", SetThemeColorAction);
            MessageReceiver.MessageReceive(this, "ShowSetting", ShowSettingAction);
            MessageReceiver.MessageReceive(this, "ShowModifyPassword", ShowModifyPasswordAction);
            MessageReceiver.MessageReceive(this,"ShowSetLang", ShowSetLangAction);
            MessageReceiver.MessageReceive(this, "ShowChatAddress", ShowChatAddressAction);
            MessageReceiver.MessageReceive(this, "ShowAddMemory", ShowAddMemoryAction);
            MessageReceiver.MessageReceive(this, "ShowAboutTELBEZO", ShowAboutTELBEZOAction);
            MessageReceiver.MessageReceive(this, "ShowLocalEvents", ShowLocalEvents);
            MessageReceiver.MessageReceive(this, "UpdateTranslateStatus", UpdateTranslateStatusAction);
            // Registered under the same name as the previous line. The argument's text must be
            // accepted by bool.Parse, such as "True" or "False", or the parse throws.
            MessageReceiver.MessageReceive(this, "UpdateTranslateStatus", Arg => IsSplit = bool.Parse(Arg.ToString()));
            // A new UITransModel is assigned on every message, carrying the raw argument in Pars.
            MessageReceiver.MessageReceive(this, "ToHandleTrans", Arg => MenuModel = new UITransModel { Pars = Arg });
            MessageReceiver.MessageReceive(this, "UpdateTranslateFileType", UpdateTranslateFileTypeAction);
            MessageReceiver.MessageReceive(this, "UpdateTranslatePercent", UpdateTranslatePercentAction);
            MessageReceiver.MessageReceive(this, "UpdateTranslateFileName", UpdateTranslateFileNameAction);
            MessageReceiver.MessageReceive(this, "UpdateFlags", UpdateFlagsAction);
            MessageReceiver.MessageReceive(this, "NoUpdateToMenu", arg => MessageBase.Info(LanguageManager.Lang.StringMsg_IsLastedVersion));
            // If CheckUpdate reports an update, ExcuteUpdate runs. Otherwise this sends
            // "NoUpdateToMenu", and the handler registered just above answers it with the
            // latest-version info message.
            MessageReceiver.MessageReceive(this, "ChcekUpdate", async arg =>
            {
                if (await Client.Service.WcfService.LocalClientService.CheckUpdate())
                {
                    Client.Service.WcfService.LocalClientService.ExcuteUpdate();
                }
                else
                {
                    MessageBase.Notify("NoUpdateToMenu");
                }
            });
                MessageReceiver.MessageReceive(this, "CloseFirstMemory", CloseFirstMemoryAction);
            MessageReceiver.MessageReceive(this, "ToFailedLogin", ToFailedLoginAction);
            MessageReceiver.MessageReceive(this, "ClientManager_DisConnected", Arg=> CanExitAction());
            
            //显示翻译结果    换语言  和   登录的时候请求最新语言
            MessageReceiver.MessageReceive(this, "UpdateLangMenus", async Arg =>
            {
                // The order matters: the UI language is set from the argument first, so the
                // rebuilt context menu, notification menus and flags all pick up the new language.
                // Only then is "UpdateLangMenusMF" sent, with an empty string.
                this.SetUILang(null, Arg.ToString());
                await InitContextMenu(false);
                // Assigns the property its own value, which runs its setter again after the
                // language change.
                CacheService.Current.TranslateMode = CacheService.Current.TranslateMode;
                SetNotifyMenus(false);
                UpdateFlagsAction(null);
                MessageBase.Notify("UpdateLangMenusMF", "");
            });
            MessageReceiver.MessageReceive(this, "UpdateUserConfigrations", Arg =>
            {
                this.UpdateUserCfg(Arg);
            });
            //修改视图的双语显示的开关
            MessageReceiver.MessageReceive(this, "UpdateMenuDoubleLang",Arg=> {
                // The user configuration is matched on the key, compared in lower case with the
                // current user name; the second lambda parameter is ignored.
                // CacheService.Current.User must be set.
                var userConfig = LocalClientService.GetUserConfiguration((Y, K) => Y.ToLower() == CacheService.Current.User.UserName.ToLower());
                // The first lookup finds a top-level menu by its Tag text. The second flattens the
                // Items of every menu that has children and searches them by Tag text.
                LocalClientService.UpdateMenuDoubleLang(userConfig, str => Menus.FirstOrDefault(T => T.Tag.ToString() == str),
                         str => Menus.Where(X => X.Items != null && X.Items.Count > 0).SelectMany(X => X.Items).ToList().FirstOrDefault(T => T.Tag.ToString() == str));
            });
            MessageReceiver.MessageReceive(this, "UpdateMenuTranslateMode", Arg => {
                var userConfig = LocalClientService.GetUserConfiguration((Y, K) => Y.ToLower() == CacheService.Current.User.UserName.ToLower());
                LocalClientService.UpdateMenuTranslateMode(userConfig, str => Menus.FirstOrDefault(T => T.Tag.ToString() == str),
                         str => Menus.Where(X => X.Items != null && X.Items.Count > 0).SelectMany(X => X.Items).ToList().FirstOrDefault(T => T.Tag.ToString() == str));
            });

            // Rebuilds the same two menus as the language handler, but without changing the UI
            // language.
            MessageReceiver.MessageReceive(this, "UpdateUserImageTransparent", async Arg=> {
                await InitContextMenu(false);
                SetNotifyMenus(false);
            });

            // Both connection flags take the argument's text through bool.Parse.
            MessageReceiver.MessageReceive(this, "ClientServerFinished", Arg => IsClientConnecting = bool.Parse(Arg.ToString()));
            MessageReceiver.MessageReceive(this, "UpdateServerFinished", Arg => IsUpdateConnecting = bool.Parse(Arg.ToString()));
            MessageReceiver.MessageReceive(this, "NetDisConnected", Arg => ChangeDisConnected(Arg));
            

            // ReConnected is set before LoginAction runs, so that run sees the login as a
            // reconnection.
            MessageReceiver.MessageReceive(this, "LoginAction", Arg => { ReConnected = true; LoginAction(); });
            MessageReceiver.MessageReceive(this, "ChangeSourceLang", Arg =>
            {
                // If no flag has the given LangCode, the command receives null.
                var model = FlagLists.FirstOrDefault(f => f.LangCode == Arg.ToString());
                ChangeLeftLangCommand.Execute(model);
            });
            MessageReceiver.MessageReceive(this, "PlaySound", Arg =>
            {
                LocalClientService.PlaySound();
            });
            MessageReceiver.MessageReceive(this, "ShowSplitTranslated", Arg =>
            {
                SplitTranslatedFileName = Arg.ToString();
                // This handler only ever turns the panel on; it never sets it back to false.
                if (!ShowSplitTranslatedInfo)
                {
                    ShowSplitTranslatedInfo = true;
                }
                SplitFileModel = new UISplitModel();
            });
         
            // Passes a snapshot list of Menus rather than the collection itself.
            MessageReceiver.MessageReceive(this, "UpdateOpenPath", Arg => 
                LocalClientService.UpdateOpenPath(Menus.ToList()));
            MessageReceiver.MessageReceive(this, "HandleRestart", Arg => HandleRestart());
            MessageReceiver.MessageReceive(this, "ShowSelectLangCommand", Arg => ShowSelectLangCommand.Execute(null));
            MessageReceiver.MessageReceive(this, "ShowSettingCommand", Arg => ShowSettingCommand.Execute(null));
            MessageReceiver.MessageReceive(this, "ShowModifyPassCommand", Arg => ShowModifyPassCommand.Execute(null));

            MessageReceiver.MessageReceive(this, "BeginBatchFiles", Arg =>
            {
                BatchPercent = 0;
                BatchIndex = 1;
                
                // If the argument is not a string array, the counters are still reset but
                // CurrentBatchFiles is left unchanged.
                if (Arg is string[] files)
                {
                    // Example: for the paths "C:\a\x.docx" and "C:\b\y.pdf", the entries get Name
                    // "x.docx" and "y.pdf", Index 1 and 2, and EventType "Init". IndexOf returns
                    // the first match, so duplicate paths share one Index.
                    CurrentBatchFiles = new ObservableCollection<LocalTransModel>(files.Select(x => new LocalTransModel
                    {
                        Name = Path.GetFileName(x),
                        Source = x,
                        EventType = "Init",
                        Index = files.ToList().IndexOf(x) + 1
                    }));
                }
            });
            MessageReceiver.MessageReceive(this, "UpdateBatchFiles", Arg =>
            {
                if (CacheService.Current.IsBatchTranslate)  //判断是否批量翻译
                {
                    // The argument must be a boxed (int, string) tuple whose index is zero-based.
                    var (index, eventtype) = ((int, string))Arg;
                    BatchIndex = index + 1;
                    // The double cast avoids integer division. Example: index 1 of 4 files gives
                    // BatchIndex 2 and BatchPercent 2 / 4 * 100 = 50, and Skip(1) selects the
                    // second entry.
                    BatchPercent = (double)BatchIndex / CurrentBatchFiles.Count * 100;
                    var batchmodel = CurrentBatchFiles.Skip(BatchIndex - 1).First();
                    batchmodel.EventType = eventtype;
                    // A failed file has its progress reset to 0.
                    if (eventtype == "Failed")
                    {
                        batchmodel.Percent = 0;
                    }
                   
                }
            });
            MessageReceiver.MessageReceive(this, "UpdateLocalTranslatePercent", Arg =>
            {
                if (CacheService.Current.IsBatchTranslate)  //判断是否批量翻译
                {
                     // The argument must be a (LocalEventModel, string) tuple. The model's Info
                     // JSON supplies Source, which must equal the Source of one batch entry, and
                     // the percent text must parse as a double.
                     var (model, percent) = ((LocalEventModel, string))Arg;
                    var info=JsonHelper.DeserializeAnonymousType(model.Info, new { Source = "", Target = "" });
                    var batchmodel = CurrentBatchFiles.First(X => X.Source == info.Source);
                    batchmodel.Percent =  double.Parse(percent);
                    batchmodel.EventType = "Ing";
                }
            });
            
            MessageReceiver.MessageReceive(this, "BatchTranslateEnd", Arg =>
            {
                // Clears the split flag that "UpdateTranslateStatus" sets.
                IsSplit = false;
            });

            MessageReceiver.MessageReceive(this, "ChangeTranslateMode",Arg=> {
                // Acts only when a top-level menu tagged "translatemode" exists. The sub-item
                // whose Tag equals the argument then runs its own ActionCommand, with itself as
                // the parameter.
                if (Menus.Any(x => x.Tag.ToString() == "translatemode"))
                {
                    var menuitem = Menus.First(x => x.Tag.ToString() == "translatemode")
                        .Items.FirstOrDefault(x => x.Tag.ToString() == Arg.ToString());
                    menuitem.ActionCommand.Execute(menuitem);
                }
            });
        }

    
        
        #endregion
    }
}

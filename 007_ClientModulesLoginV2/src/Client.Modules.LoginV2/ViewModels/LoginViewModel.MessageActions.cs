/*
 * Assigns the login view model's delegate properties, which other parts of the client call to show
 * dialogs, swap translate menu items, change themes and save per-user settings. InitMessageActions
 * only stores the lambdas and runs none of them, so it has to run before any of these properties
 * is invoked. Dialog delegates raise Prism interaction requests whose Content is a view model
 * built from the argument. Other delegates change the shared Menus collection or the
 * CacheService.Current entry, or call LocalClientService for themes and stored user data.
 */
using System;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reactive.Linq;
using Prism.Interactivity.InteractionRequest;
using Client.Basic;
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.Service.WcfService;
using Client.MapModels;
using Client.Service;
using Client.Service.StaticService;
using Client.Common;
using Client.Controls.Themes;
using System.Windows.Interactivity;
using Microsoft.Expression.Interactivity.Layout;
using Client.Controls.ViewModel;
using Client.EntityModels.Login;
using System.Linq;
using System.Speech.Synthesis;
using Client.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using Client.EntityModels;
using Client.Common.Extessions;
using System.Windows.Forms;
using Microsoft.Win32;
using Client.Modules.LoginV2.Views;
using Newtonsoft.Json;
using StaticService = Client.Service.StaticService;

namespace Client.Modules.LoginV2.ViewModels
{
    partial class LoginViewModel
    {
        /// <summary>
        /// Each assignment replaces whatever delegate the property held, so calling this again
        /// rebuilds every action rather than stacking them.
        /// </summary>
        private void InitMessageActions()
        {
            // The warning and tip dialogs differ only in their localized title, and both pass a
            // null callback, so nothing runs after they close.
            this.ShowTipsInfoAction = Arg => this.EnsureNotification.Raise(new EnsureNotification()
            {
                Title = LanguageManager.Lang.StringMsg_Warnning,
                Content = new EnsureViewModel()
                {
                    Title = LanguageManager.Lang.StringMsg_Warnning,
                    Message =  Arg
                }
            }, null);


            this.ShowMessageInfoAction = Arg => this.EnsureNotification.Raise(new EnsureNotification()
            {
                Title = LanguageManager.Lang.StringMsg_Tip,
                Content = new EnsureViewModel()
                {
                    Title = LanguageManager.Lang.StringMsg_Tip,
                    Message = Arg
                }
            }, null);
            // The checkbox is shown only for Confirm messages, and the request callback is empty,
            // so any follow-up work runs through FinishInteraction or CheckedAction on the
            // EnsureViewModel.
            this.ShowEnsureMessageInfo = Arg => this.EnsureNotification.Raise(new EnsureNotification()
            {
                Title = LanguageManager.Lang.StringMsg_Tip,
                Content = new EnsureViewModel()
                {
                    Title = LanguageManager.Lang.StringMsg_Tip,
                    Message = Arg.Message,
                    FinishInteraction = Arg.Action,
                    MessageType = Arg.MessageType,
                    IsShowChecked = Arg.MessageType == MessageType.Confirm,
                    CheckedAction = Arg.CheckedAction,
                    IsChecked = Arg.IsChecked

                }
            }, r =>
            {
            });
            // Every option is copied onto the MessageViewModel, whose Action, FalseAction and
            // CloseAction handle the outcome, because the request callback itself is null.
            this.ConfirmMessageInfoAction = Arg => this.ConfirmRequest.Raise(new MessageNotification
            {
                Title = LanguageManager.Lang.StringMsg_Tip,
                Content = new MessageViewModel()
                {
                    Title = LanguageManager.Lang.StringMsg_Tip,
                    Message = Arg.Message,
                    Action = Arg.Action,
                    FalseAction= Arg.FalseAction,
                    IsSepical=Arg.IsSepical,
                    IsCustom=Arg.IsCustom,
                    OkContent=Arg.OkContent,
                    CancelContent=Arg.CancelContent,
                    FalseActionWhenClose=Arg.FalseActionWhenClose,
                    CloseAction=Arg.CloseAction
                }
            }, null);

            // The context menu rebuild is awaited before both first-memory flags are cleared.
            this.CloseFirstMemoryAction = async Arg =>
            {
                await this.InitContextMenu(false);
                this.ShowFirstMemory = false;
                IsFirstMemoryShow = false;
            };
            // Bubbles are shown before the failed-login handling runs.
            this.ToFailedLoginAction = Arg =>
            {
                this.ToBubbles();
                this.LoginFailed();
            };
            // Arg must be text that bool.Parse accepts, such as "True" or "false", because a
            // FormatException is thrown before either the cache or the menu is touched.
            this.UpdateTranslateStatusAction = Arg =>
            {
                StaticService.CurrentInfo userCacheInfo = StaticService.CacheService.Current;
                userCacheInfo.IsTranslating = this.IsTranslating = bool.Parse(Arg.ToString());
                var menu = this.Menus;
                // While translating, any open-file item is dropped and a cancel item is put at
                // index 0 unless one already exists, so repeated true calls add only one.
                if (this.IsTranslating)
                {
                    if (Menus.FirstOrDefault(X => X.Tag.ToString() == "opentranslatefile") != null)
                    {
                        var menu1 = Menus.First(X => X.Tag.ToString() == "opentranslatefile");
                        menu1.ActionCommand = null;
                        Menus.Remove(menu1);
                    }
                    if (!Menus.Any(X => X.Tag.ToString() == "canceltranslate"))
                    {
                        Menus.Insert(0, MenuInfoMapper.MapEntityToVModel(LocalClientService.GetCancelTranslateMenu(obj =>
                         {
                             MessageBase.Notify("CancelTranslate");
                         })));
                    }
                }
                else
                {
                    // Only the first item is checked, since the cancel item is always inserted at
                    // index 0; an empty Menus makes First throw InvalidOperationException.
                    if (Menus.First().Tag.ToString() == "canceltranslate")
                    {
                        Menus.First().ActionCommand = null;
                        Menus.RemoveAt(0);
                    }

                    if (Menus.FirstOrDefault(X => X.Tag.ToString() == "opentranslatefile") != null)
                    {
                        var menu2 = Menus.First(X => X.Tag.ToString() == "opentranslatefile");
                        menu2.ActionCommand = null;
                        Menus.Remove(menu2);
                    }
                    // Any old open-file item was removed just above, so repeated false calls leave
                    // exactly one; for example [cancel, A, B] becomes [A, B] and then [open, A,
                    // B].
                    Menus.Insert(0, MenuInfoMapper.MapEntityToVModel(LocalClientService.GetOpenTranslateFileMenu(obj =>
                    {
                        OpenTransFile();
                    })));
                }
            };
            this.UpdateTranslateFileTypeAction = HandleTranslateFile;
            this.UpdateTranslatePercentAction = HandleTranslatePercent;
            this.UpdateTranslateFileNameAction = HandleFileName;
            this.ShowLocalEvents = Arg =>
            {
                // The window type must match exactly; if such a window is already open it is
                // brought forward and Arg is ignored, so only one events window exists at a time.
                Window isOpenedWindow = System.Windows.Application.Current.Windows.Cast<Window>().FirstOrDefault(t => t.GetType() == typeof(LocalEventsView));
                if (isOpenedWindow != null)
                {
                    isOpenedWindow.Activate();
                    return;
                }
                // Window creation goes through the UI dispatcher, and Invoke blocks the caller
                // until the window has been shown.
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    LocalEventsViewModel dataContext = new LocalEventsViewModel(Arg.ToString());
                    LocalEventsView messageWindow = new LocalEventsView()
                    {
                        DataContext = dataContext
                    };
                    // The Closed handler clears the captured locals so the lambda stops
                    // referencing the window and its view model.
                    messageWindow.Closed += (ss, ee) => { messageWindow = null; dataContext = null; };
                    messageWindow.Show();
                }));
            };
            this.ShowSettingAction = Arg =>
            {
                // Settings, About and Password dialogs share this pattern: MessageTag picks the
                // dialog and the confirm callback does nothing.
                this.CallSettingRequest.Raise(new CallBackNotification() { Title = LanguageManager.Lang.StringWindow_Settings, MessageTag = "Settings" }, r =>
                {
                    r.Confirmed.TrueAction(() => {; });
                });
            };
            this.ShowAboutTELBEZOAction = Arg =>
            {
                // "TELBEZO" is appended to the title only for the foreign version when SepicalLang
                // is exactly "en-US", compared case-sensitively.
                this.CallAboutTELBEZORequest.Raise(new CallBackNotification() { Title = LanguageManager.Lang.StringWindow_About + (StaticService.CacheService.Current.IsForeignVersion && StaticService.CacheService.Current.SepicalLang == "en-US" ? "TELBEZO" : ""), MessageTag = "About" }, r =>
                {
                    r.Confirmed.TrueAction(() => {; });
                });
            };

            this.ShowModifyPasswordAction = Arg =>
            {
                this.CallModifyPasswordRequest.Raise(new CallBackNotification() { Title = LanguageManager.Lang.StringWindow_ModifyPassword, MessageTag = "Password" }, r =>
                {
                    r.Confirmed.TrueAction(() => {; });
                });
            };
            this.ShowChatAddressAction = Arg =>
            {
                LocalClientService.HandleChatAddress();
            };
            this.ShowMemoriesAndFilesAction = Arg =>
            {
                StaticService.CurrentInfo userCacheInfo = StaticService.CacheService.Current;
                // Arg.Para is parsed into IsShowWithMemory before the dialog opens, and the same
                // Para is passed on to the dialog.
                userCacheInfo.IsShowWithMemory = bool.Parse(Arg.Para.ToString());
                this.CallMemoriesAndFilesRequest.Raise(new CallBackNotification()
                {
                    Para = Arg.Para,
                    Title = Arg.Title,
                    MessageTag = "MemoriesAndFiles"
                }, r =>
                {
                    r.Confirmed.TrueAction(() => {; });
                });
            };
            this.ShowSetLangAction = Arg =>
            {
                this.CallSelectLangRequest.Raise(new CallBackNotification { Title = LanguageManager.Lang.StringWindow_SetLang, MessageTag = "SetLang" }, r =>
                {
                    r.Confirmed.TrueAction(() =>
                    {
                        // On confirm, FlagLists becomes a new collection built from CallBackItems,
                        // keeping the current list when that is null; Cast throws
                        // InvalidCastException on any item that is not a FlagInfoVModel.
                        // Arg.Action then receives the notification, while a cancel does nothing.
                        FlagLists =
                            r.CallBackItems != null ? new ObservableCollection<FlagInfoVModel>(
                                r.CallBackItems.Cast<FlagInfoVModel>().ToList()) : FlagLists;
                        Arg.Action(r);
                    });
                });
            };
            // SaveFlags runs only after UpdateFlags finishes, so it sees the updated flags.
            this.UpdateFlagsAction = async Arg =>
            {
                await this.UpdateFlags();
                await SaveFlags();
            };
            this.SetThemeAction = Arg =>
            {
                // ChangeTheme always runs first; users marked custom then get HandleCustomColor,
                // and others get a palette loaded from XAML using the value UpdateUserTheme
                // returns.
                LocalClientService.ChangeTheme(Arg.ToString());
                if (StaticService.CacheService.Current.IsCustom)
                {
                    this.HandleCustomColor();
                }
                else
                {
                    LocalClientService.ChangePalletteByXaml(Arg.ToString(), this.UpdateUserTheme(Arg.ToString()));
                }
            };
            this.SetThemeColorAction = Arg =>
            {
                var a = Arg;
                // Item3 decides the path: true updates the color and writes custom XAML under the
                // lowercased user name. False updates the color and uses custom handling only when
                // the user is custom and Item2 equals DomainType's text; for example IsCustom true
                // with a different Item2 loads the XAML palette instead.
                if (bool.Parse(a.Item3.ToString()))
                {
                    this.UpdateThemeColor(a.Item1.ToString(), a.Item2.ToString());
                    this.ChangeUserCustomXaml(StaticService.CacheService.Current.User.UserName.ToLower(), a.Item1.ToString(), a.Item2.ToString());
                }
                else
                {
                    this.UpdateThemeColor(a.Item1.ToString(), a.Item2.ToString());
                    if (StaticService.CacheService.Current.IsCustom && a.Item2.ToString() == StaticService.CacheService.Current.DomainType.ToString())
                    {
                        this.HandleCustomColor();
                    }
                    else
                    {
                        LocalClientService.ChangePalletteByXaml(a.Item1, a.Item2);
                    }
                }
            };
            this.SetEnableAniAction = async Arg =>
            {
                // Read-modify-write of stored user info keyed on the lowercased user name; the
                // load is awaited before the save, and the setting is parsed from Arg with
                // bool.Parse.
                VersionModel duserinfo = await LocalClientService.GetDomainUserInfo(StaticService.CacheService.Current.User.UserName.ToLower());
                duserinfo.EnabledAni = bool.Parse(Arg.ToString());
                await LocalClientService.SetDomainUserInfo(StaticService.CacheService.Current.User.UserName.ToLower(), duserinfo);
                // Both timing switches get the inverse of EnabledAni, so enabling animation sets
                // IsZero to false; the HandleRepeatAni notice is sent only after they change.
                TimeSpanManager.TimeManger.IsZero = !duserinfo.EnabledAni;
                LocalClientService.ChangeTimeSpan(!duserinfo.EnabledAni);
                MessageBase.Notify("HandleRepeatAni");
            };

            this.ShowAddMemoryAction = Arg =>
            {
                // The first-memory prompt flag is cleared before the new-memory flow starts.
                IsAddFirstMemory = false;
                this.CallNewMemory();
            };
        }
    }
}

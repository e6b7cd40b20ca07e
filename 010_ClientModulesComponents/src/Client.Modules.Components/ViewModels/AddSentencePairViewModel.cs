/*
 * Dialog view model that adds one source/target sentence pair to the memory library currently held
 * in the cache. On load it clears both texts, reads the language flags, and builds a source list
 * and a target list. The target list shrinks to a single fixed entry on off-version builds.
 * Default selections come from the cached source and target flags and are then replaced by the
 * codes last used in this dialog. OK validates both texts, saves through the service proxy,
 * remembers the chosen codes in the cache, confirms the notification and closes. Cancel closes
 * without saving.
 */
using Client.Basic;
using Client.Common;
using Client.Common.ViewModel;
using Client.Common.Base;
using Client.Controls.Controls;
using Client.EntityModels.Login;
using Client.MapModels;
using Client.Service;
using Client.Service.StaticService;
using Client.Service.WcfService;
using Core.Model;
using Lib.Log;
using Prism.Interactivity.InteractionRequest;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using Core.ClientService.Client;

namespace Client.Modules.Components.ViewModels
{
    public class AddSentencePairViewModel : ViewModelBase, IInteractionRequestAware
    {
        #region 构造函数
        /// <summary>
        /// The "UpdateLangMenus" subscription has an empty handler. IsOffVersion is copied from the
        /// cache once, here, and LoadedAction later reads this copy to choose the target.
        /// </summary>
        public AddSentencePairViewModel()
        {
            InitCommand();
            SourceLangCBModel = new MenuInfoVModel();
            TargetLangCBModel = new MenuInfoVModel();
            MessageReceiver.MessageReceive(this, "UpdateLangMenus", Arg =>
            { 

            });
            IsOffVersion = CacheService.Current.IsOffVersion;
        }

        #region 命令

        private void InitCommand()
        {
            this.OKCommand = new RelayCommand(async () =>
            {
                // Rejects null, empty or whitespace-only text in either box. For example, a source
                // of "   " shows a message and nothing is saved.
                if (string.IsNullOrWhiteSpace(SourceText) || string.IsNullOrWhiteSpace(TargetText) || string.IsNullOrWhiteSpace(SourceText.TrimEnd(' ').TrimStart(' ')) || string.IsNullOrWhiteSpace(TargetText.TrimEnd(' ').TrimStart(' ')))
                {
                    MessageBase.Info(LanguageManager.Lang.StringMsg_EnterNullText);
                    return;
                }
                // The codes are stored and the dialog confirmed only after the save's await
                // returns. The caller sees an empty CallBackItems list on OK and null on Cancel.
                await SaveSentence();
                // These cached codes outlive the dialog and preselect both lists the next time
                // LoadedAction runs.
                CacheService.Current.AddPairSourceCode = SourceLangCBModel.Tag.ToString();
                CacheService.Current.AddPairTargetCode = TargetLangCBModel.Tag.ToString();
                _notification.Confirmed = true;
                _notification.CallBackItems = new System.Collections.Generic.List<object> { };
                if (this.FinishInteraction != null)
                {
                    this.FinishInteraction();
                }
            }, () =>
            {
                return true;
            });
            this.CancelCommand = new RelayCommand(() =>
            {
                // Cancel saves nothing. It sets CallBackItems to null and Confirmed to false
                // before finishing the interaction.
                _notification.CallBackItems = null;
                _notification.Confirmed = false;
                if (this.FinishInteraction != null)
                {
                    this.FinishInteraction();
                }
            });
        }
        #endregion
        #region 添加句对逻辑
        /// <summary>
        /// Collects the arguments into an anonymous object so that one instance is both logged
        /// through its ToString and passed to the proxy. Enum.Parse needs each list Tag string to
        /// name a LanguageType member, or it throws. The memory library Tag must be boxed as a
        /// ulong for the unboxing cast to succeed.
        /// </summary>
        private async Task SaveSentence()
        {
            var updateMemoryItemInfo = new
            {
                memoryLibId = (ulong)CacheService.Current.MemoryLib.Tag,
                srcLanguageType = (LanguageType)System.Enum.Parse(typeof(LanguageType), SourceLangCBModel.Tag.ToString()),
                tgtLanguageType = (LanguageType)System.Enum.Parse(typeof(LanguageType), TargetLangCBModel.Tag.ToString()),
                srcContent = SourceText == null ? "" : SourceText,
                tgtContent = TargetText == null ? "" : TargetText
            };
            // Logs the request, awaits the proxy call through ExecuteRequestAsync, and logs the
            // result only after that await completes.
            LogRequest("AddOrUpdateMemoryItemAsync", updateMemoryItemInfo.ToString());
            await this.ExecuteRequestAsync(ClientManager.Proxy.AddOrUpdateMemoryItemAsync(updateMemoryItemInfo.memoryLibId, updateMemoryItemInfo.srcLanguageType, updateMemoryItemInfo.tgtLanguageType, updateMemoryItemInfo.srcContent, updateMemoryItemInfo.tgtContent), "AddOrUpdateMemoryItemAsync");
            LogResult("AddOrUpdateMemoryItemAsync");
        }
        #endregion
        #endregion
        #region 属性
        /// <summary>
        /// Selected source language; it must be an item of LangLists for the lookups below to have
        /// matched it.
        /// </summary>
        private MenuInfoVModel _SourceLangCBModel;
        public MenuInfoVModel SourceLangCBModel
        {
            get { return _SourceLangCBModel; }
            set
            {
                _SourceLangCBModel = value;
                base.RaisePropertyChanged("SourceLangCBModel");
            }
        }
        private CBViewModel _SourceLangCBModels;
        public CBViewModel SourceLangCBModels
        {
            get { return _SourceLangCBModels; }
            set
            {
                _SourceLangCBModels = value;
                base.RaisePropertyChanged("SourceLangCBModels");
            }
        }
        private MenuInfoVModel _TargetLangCBModel;
        public MenuInfoVModel TargetLangCBModel
        {
            get { return _TargetLangCBModel; }
            set
            {
                _TargetLangCBModel = value;
                base.RaisePropertyChanged("TargetLangCBModel");
            }
        }
        private CBViewModel _TargetLangCBModels;
        public CBViewModel TargetLangCBModels
        {
            get { return _TargetLangCBModels; }
            set
            {
                _TargetLangCBModels = value;
                base.RaisePropertyChanged("TargetLangCBModels");
            }
        }
        private string _sourceText;
        public string SourceText
        {
            get { return _sourceText; }
            set
            {
                _sourceText = value;
                base.RaisePropertyChanged("SourceText");
            }
        }
        private string _targetText;
        public string TargetText
        {
            get { return _targetText; }
            set
            {
                _targetText = value;
                base.RaisePropertyChanged("TargetText");
            }
        }
        /// <summary>
        /// Source-language choices, all built unchecked; LangLists2 holds the target choices.
        /// </summary>
        private ObservableCollection<MenuInfoVModel> _LangLists;
        public ObservableCollection<MenuInfoVModel> LangLists
        {
            get { return _LangLists; }
            set
            {
                _LangLists = value;
                base.RaisePropertyChanged("LangLists");
            }
        }
        private ObservableCollection<MenuInfoVModel> _LangLists2;
        public ObservableCollection<MenuInfoVModel> LangLists2
        {
            get { return _LangLists2; }
            set
            {
                _LangLists2 = value;
                base.RaisePropertyChanged("LangLists2");
            }
        }
        private bool _IsOffVersion;
        public bool IsOffVersion
        {
            get { return _IsOffVersion; }
            set
            {
                _IsOffVersion = value;
                base.RaisePropertyChanged("IsOffVersion");
            }
        }
        #endregion

        #region 属性
        private ICallBackNotification _notification;
        public RelayCommand OKCommand { get; private set; }
        public RelayCommand CancelCommand { get; private set; }
        public Action FinishInteraction { get; set; }
        public INotification Notification
        {
            get { return _notification; }
            set { this.SetProperty(ref _notification, (ICallBackNotification)value, "Notification"); }
        }
        private LocalClientService LocalClientService = new LocalClientService();
        #endregion
        public override async void LoadedAction()
        {
            base.LoadedAction();
            // Clearing both texts on every load means a reopened dialog starts empty.
            SourceText = TargetText = null;
            var locals = await LocalClientService.GetAllFlags();
            var flags = CacheService.Current.Flags;
            LocalClientService.FlagInfo4Lang(locals);
            // The query runs over a clone of the local flags. It is lazy and is only enumerated
            // when LangLists is built below.
            var langs =
             locals
             .Clone()
             .Select(flag => new MenuInfoVModel()
             {
                 Tag = flag.LangCode,
                 Name = flag.Name,
                 IsChecked = false
             });
            // Defaults come from the cached flags, not the local list. Either one is null when no
            // cached flag carries the matching role.
            var srcFlag = flags.FirstOrDefault(T => T.IsSourceLang);
            var tgtFlag = flags.FirstOrDefault(T => T.IsTargetLang);

            this.LangLists = new System.Collections.ObjectModel.ObservableCollection<MenuInfoVModel>(langs);
            if (CacheService.Current.IsOffVersion)
            {
                // Off version: the single target entry has code "zs". Its name is read by
                // reflection from the LangUnit property "StringFlags_" plus the upper-cased code,
                // here "StringFlags_ZS", on LanguageManager.Lang.
                string code = "zs";
                var offModels = new System.Collections.Generic.List<MenuInfoVModel>();
                offModels.Add(new MenuInfoVModel() { Tag = code, Name = typeof(LangUnit).GetProperties().FirstOrDefault(T => T.Name == "StringFlags_" + code.ToUpper()).GetValue(LanguageManager.Lang).ToString(), IsChecked = true });
                this.LangLists2 = new System.Collections.ObjectModel.ObservableCollection<MenuInfoVModel>(offModels);
            }
            else
            {
                // Otherwise the target list mirrors the local flags and keeps each flag's
                // IsSelected state as the checked state.
                this.LangLists2 = new System.Collections.ObjectModel.ObservableCollection<MenuInfoVModel>((from flag in locals.Clone()
                                                                                                           select new MenuInfoVModel()
                                                                                                           {
                                                                                                               Tag = flag.LangCode,
                                                                                                               Name = flag.Name,
                                                                                                               IsChecked = flag.IsSelected,
                                                                                                           }).ToList());
            }

            // Matches on the Tag string against the flag's LangCode. No match leaves the selection
            // null.
            SourceLangCBModel = LangLists.FirstOrDefault(X => X.Tag.ToString() == srcFlag.LangCode);
            if (IsOffVersion)
            {
                // Off version takes the only entry in the single-item target list.
                TargetLangCBModel = LangLists2.First();
            }
            else
            {
                TargetLangCBModel = LangLists2.FirstOrDefault(X => X.Tag.ToString() == tgtFlag.LangCode);
            }
            // Runs after the defaults so the last-used codes win. A stored code that is missing
            // from the list sets the selection to null.
            if (CacheService.Current.AddPairSourceCode != null)
            {
                SourceLangCBModel = LangLists.FirstOrDefault(X => X.Tag.ToString() == CacheService.Current.AddPairSourceCode);
            }
            if (CacheService.Current.AddPairTargetCode != null)
            {
                TargetLangCBModel = LangLists2.FirstOrDefault(X => X.Tag.ToString() == CacheService.Current.AddPairTargetCode);
            }
        }
    }
}

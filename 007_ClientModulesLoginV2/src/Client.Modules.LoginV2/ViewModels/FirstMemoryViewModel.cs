/*
 * Drives a dialog for picking a domain and adding a memory library for it. The constructor wires
 * the commands and subscribes to three messages; each one reloads the domain tree from the server
 * through InitData, which resets the selection to a localized placeholder and rebuilds
 * DomainCBModels and DomainModels. SelectedValueChangedCommand records the pick. OKCommand checks
 * it, calls CreateMemoryLib, broadcasts UpdateMemoryLibs and runs Action, then marks the
 * notification confirmed and invokes FinishInteraction.
 */
using Client.Basic;
using Client.Common;
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.Controls.Controls;
using Client.MapModels;
using Core.ClientService.Client;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace Client.Modules.LoginV2.ViewModels
{
    public class FirstMemoryViewModel : ViewModelBase, Prism.Interactivity.InteractionRequest.IInteractionRequestAware
    {
        private CallBackNotification _notification;
        public Action FinishInteraction { get; set; }

        public Prism.Interactivity.InteractionRequest.INotification Notification
        {
            get => _notification;
            // The cast makes any Notification that is not a CallBackNotification throw
            // InvalidCastException; OKCommand later writes Confirmed on the stored instance.
            set => SetProperty(ref _notification, (CallBackNotification)value, "Notification");
        }

        private Action _Action;
        public Action Action { get { return _Action; } set { _Action = value; RaisePropertyChanged("Action"); } }

        private Action _falseAction;
        public Action FalseAction { get { return _falseAction; } set { _falseAction = value; RaisePropertyChanged("FalseAction"); } }

        public RelayCommand OKCommand { get; private set; }

        private MenuInfoVModel _domainCBModel;

        public MenuInfoVModel DomainCBModel
        {
            get { return _domainCBModel; }
            set { _domainCBModel = value; RaisePropertyChanged("DomainCBModel"); }
        }

        public RelayCommand SelectedValueChangedCommand { get; set; }

        /// <summary>
        /// FromOK is set when OK is pressed without a valid domain and after a successful add;
        /// AddOK is set only after the add and gates the Action callback. Nothing here sets either
        /// back to false.
        /// </summary>
        public bool FromOK;
        public bool AddOK;

        private ObservableCollection<MenuInfoVModel> _domainModels;

        public ObservableCollection<MenuInfoVModel> DomainModels
        {
            get { return _domainModels; }
            set { _domainModels = value; RaisePropertyChanged("DomainModels"); }
        }
        private CBViewModel _DomainCBModels;

        public CBViewModel DomainCBModels
        {
            get { return _DomainCBModels; }
            set { _DomainCBModels = value; RaisePropertyChanged("DomainCBModels"); }
        }

        private bool _isfirst;

        public bool IsFirst
        {
            get { return _isfirst; }
            set { _isfirst = value; RaisePropertyChanged("IsFirst"); }
        }

        public FirstMemoryViewModel()
        {
            InitCommand();
            InitAggs();
        }



        public void InitAggs()
        {
            // Both load messages reload the list first and then take IsFirst from the argument's
            // string form, so bool.Parse throws unless that text reads "True" or "False", ignoring
            // case.
            MessageReceiver.MessageReceive(this, "AddMemoryLoaded", async (Arg) =>
            {
                await InitData();

                IsFirst = bool.Parse(Arg.ToString());
            });
            MessageReceiver.MessageReceive(this, "FirstMemoryLoaded", async (Arg) =>
            {
                await InitData();

                IsFirst = bool.Parse(Arg.ToString());
            });

            // A language change rebuilds the list, so the placeholder label is re-read from
            // LanguageManager.Lang, and it always leaves IsFirst false.
            MessageReceiver.MessageReceive(this, "UpdateLangMenus", async (Arg) =>
            {
                await InitData();
                IsFirst = false;
            });
        }

        private void InitCommand()
        {
            SelectedValueChangedCommand = new RelayCommand(obj =>
            {
                var model = obj as MenuInfoVModel;
                DomainCBModel = model;
            });

            OKCommand = new RelayCommand(async () =>
            {
                var model = DomainCBModel;
                // The pick is rejected when it is missing, has no name, or is still the
                // placeholder from InitData, detected by comparing Name with the localized label;
                // a real domain named exactly like that label would be rejected too.
                if (DomainCBModel == null || DomainCBModel.Name == null || DomainCBModel.Name == LanguageManager.Lang.StringLabel_SelectYourDomain)
                {
                    MessageBase.Info(LanguageManager.Lang.StringMsg_SelectDefaultDomainType);
                    FromOK = true;
                    return;
                }

                await CreateMemoryLib(model);

                MessageBase.Notify("UpdateMemoryLibs", "");

                if (AddOK)
                {
                    Action?.Invoke();
                }



                // Confirmed is set before FinishInteraction so the caller sees a confirmed result
                // once the interaction ends.
                _notification.Confirmed = true;
                FinishInteraction?.Invoke();
            }, () => { return true; });
        }

        public async Task CreateMemoryLib(MenuInfoVModel model)
        {
            LogRequest("AddMemoryLibAsync", model.ID.ToString());
            await this.ExecuteRequestAsync(ClientManager.Proxy.AddMemoryLibAsync(model.ID), "AddMemoryLibAsync", () => { });
            LogResult("AddMemoryLibAsync");
            FromOK = AddOK = true;
        }

        public override void LoadedAction()
        {
            base.LoadedAction();
        }

        public async Task InitData()
        {
            FalseAction = () => { MessageBase.Notify("DisposeNotify", ""); };
            DomainCBModel = new MenuInfoVModel() { Name = LanguageManager.Lang.StringLabel_SelectYourDomain };


            LogRequest("GetDomainsAsync");
            var domains = await this.ExecuteRequestAsync(ClientManager.Proxy.GetDomainsAsync(), "GetDomainsAsync");

            // MenuSource only formats the server result for the log, relying on anonymous-type
            // ToString: a child with Id 5, Depth 1 and Content "A" renders as "{ Id = 5, Depth =
            // 1, Content = A }", and siblings are joined by commas.
            var MenuSource = domains.Select(X => new
            {
                X.Id,
                X.Depth,
                X.Content,
                Domains = X.Domains == null ? "" : string.Join(",", X.Domains?.Select(Y => new
                {
                    Y.Id,
                    Y.Depth,
                    Y.Content
                }))
            }).ToList();

            LogResult($"GetDomainsAsync{string.Join("\r\n", MenuSource.Select(X => X.ToString()))}");

            var models = new List<MenuInfoVModel>();

            // A null child list gives a flat entry, a non-empty one gives a grouped entry with one
            // Items child per domain, and an empty list is dropped; for A (null), B (empty) and C
            // (two children) the result is A flat and C with two items.
            domains.ForEach(domain =>
            {
                if (domain.Domains != null)
                {
                    if(domain.Domains.Count!=0)
                    models.Add(new MenuInfoVModel
                    {
                        Name = domain.Content,
                        ID=domain.Id,
                        Items = new ObservableCollection<MenuInfoVModel>
                        (domain.Domains.Select(d =>
                        new MenuInfoVModel
                        {
                            Name = d.Content,
                            ID=d.Id
                        }).ToList())
                    });
                }

                else
                {
                    models.Add(new MenuInfoVModel
                    {
                        Name = domain.Content,
                        ID = domain.Id
                    });
                }
            });

            // On an empty result the previous DomainCBModels and DomainModels are kept, although
            // DomainCBModel has already been reset to the placeholder above.
            if (models.Count == 0)
            {
                LogResult("GetDomainsAsync", "Failed!");

                MessageBase.Info("Get Domains Failed!");
                return;
            }

            DomainCBModels = new CBViewModel(models, "Menu");
            DomainModels = new ObservableCollection<MenuInfoVModel>(models);
        }
    }
}

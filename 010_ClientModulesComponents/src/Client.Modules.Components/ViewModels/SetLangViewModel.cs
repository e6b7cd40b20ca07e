/*
 * Lets the user choose a set of languages from a list of flags inside a Prism interaction-request
 * dialog. When the "SetLangLoaded" message arrives, it loads every flag and the user's saved
 * flags, then marks which ones are selected and which are the source and target languages before
 * building FlagLists. CheckedCommand caps the selection near twelve by deselecting another item.
 * OKCommand hands the selection back through the notification, saves it and closes only on
 * success, while CancelCommand clears the result and closes.
 */
using Client.Common;
using Client.Common.Extessions;
using Client.Common.ViewModel;
using Prism.Interactivity.InteractionRequest;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Client.Service.WcfService;
using Client.MapModels;
using Client.Common.Base;

namespace Client.Modules.Components.ViewModels
{
    public class SetLangViewModel : ViewModelBase, IInteractionRequestAware
    {
        LocalClientService LocalClientService = new LocalClientService();
        private ICallBackNotification _notification;

        public RelayCommand CheckedCommand { get; private set; }
        public RelayCommand OKCommand { get; private set; }
        public RelayCommand CancelCommand { get; private set; }
        public Action FinishInteraction { get; set; }

        public INotification Notification
        {
            get { return _notification; }
            set
            {
                // The cast throws InvalidCastException unless the request was raised with an
                // ICallBackNotification, and both commands depend on that object.
                SetProperty(ref _notification, (ICallBackNotification)value);
            }
        }

        private ObservableCollection<FlagInfoVModel> _FlagLists;
        public ObservableCollection<FlagInfoVModel> FlagLists
        {
            get { return _FlagLists; }
            set { _FlagLists = value; RaisePropertyChanged("FlagLists"); }
        }

        public SetLangViewModel()
        {
            OKCommand = new RelayCommand(async () =>
            {
                // FlagLists must already be built by InitData, so this command relies on the
                // "SetLangLoaded" message having arrived first.
                List<FlagInfoVModel> bookSelecteds = FlagLists.Where(t => t.IsSelected == true).ToList();
                // The selection is stored on the notification before saving, so it stays there
                // even when the save fails and the dialog remains open.
                _notification.CallBackItems = bookSelecteds;
                var r = await LocalClientService.SaveUserFlags(bookSelecteds.ToList().Select(t => FlagInfoMapper.MapVmodelToEntity(t)).ToList());
                // On a true result the dialog confirms and closes; on false only a message is
                // shown and the user can retry or cancel.
                r.TrueAction(() =>
                {
                    _notification.Confirmed = true;
                    FinishInteraction?.Invoke();
                }).FalseAction(() => { MessageBase.Info("Save Failed!"); });


            }, () => { return true; });
            CancelCommand = new RelayCommand(() =>
            {
                _notification.CallBackItems = null;
                _notification.Confirmed = false;
                FinishInteraction?.Invoke();
            });

            // Data loads on this message rather than in the constructor, so FlagLists stays null
            // until the view reports it has loaded.
            MessageReceiver.MessageReceive(this, "SetLangLoaded", async (data) =>
            {
                await this.ExecuteRequestAsync(InitData(), "InitData", () => { });
            });

            InitCommand();
        }

        private void InitCommand()
        {
            CheckedCommand = new RelayCommand((obj) =>
            {
                var item = obj as FlagInfoVModel;
                // Source and target languages are ignored here. If more than twelve items are
                // selected, one other item is deselected; for example, with 13 selected including
                // the clicked item, one is removed and 12 remain.
                item?.Action(() => {
                    (!item.IsSourceLang && !item.IsTargetLang)
                    .TrueAction(() =>
                    {
                        (FlagLists.Where(t => t.IsSelected).Count() > 12).TrueAction(() =>
                        {
                            // This takes the last eligible selected item in list order, never the
                            // source, the target or the clicked item itself; if none qualifies,
                            // nothing is removed.
                            FlagInfoVModel canremoveitem = FlagLists.LastOrDefault(t => t.IsSelected
                            && !t.IsSourceLang
                            && !t.IsTargetLang
                            && t.LangCode != item.LangCode);
                            canremoveitem?.Action(() => {
                                canremoveitem.IsSelected = false;
                                if (!FlagLists.Any(t => t.IsSelected && t.LangCode == item.LangCode))
                                {
                                    item.IsSelected = true;
                                }
                            });


                            (FlagLists.Where(t => t.IsSelected).Count() < 12).TrueAction(() =>
                            {
                                item.IsSelected = true;
                            });
                        });
                    })
                    .FalseAction(() => { });
                });
            });
        }


        private async Task InitData()
        {
            List<Client.EntityModels.Login.FlagInfo> LangQueryResults = await LocalClientService.GetAllFlags();
            List<Client.EntityModels.Login.FlagInfo> allLangs = LangQueryResults;
            // Clears the markers on the full list so that only the user's saved source and target
            // set them below.
            allLangs.ForEach((x) => { x.IsSourceLang = x.IsTargetLang = false; });

            LangQueryResults = await LocalClientService.GetUserFlags();
            List<Client.EntityModels.Login.FlagInfo> UserFlags = LangQueryResults;
            Client.EntityModels.Login.FlagInfo sourceLang = UserFlags.FirstOrDefault(T => T.IsSourceLang);
            Client.EntityModels.Login.FlagInfo targetLang = UserFlags.FirstOrDefault(T => T.IsTargetLang);
            UserFlags.ForEach(flag =>
            {
                // A saved flag with no matching code makes FirstOrDefault return null, and the
                // resulting exception is swallowed so that flag is skipped.
                try { allLangs.FirstOrDefault(T => T.LangCode == flag.LangCode).IsSelected = true; }
                catch (Exception) { }
            });

            // Only the first saved source and the first saved target are carried over to the
            // matching entries in the full list.
            Client.EntityModels.Login.FlagInfo sourceFlag = sourceLang == null ? null : allLangs.FirstOrDefault(T => T.LangCode == sourceLang.LangCode);
            if (sourceFlag != null) sourceFlag.IsSourceLang = true;
            Client.EntityModels.Login.FlagInfo targetFlag = targetLang == null ? null : allLangs.FirstOrDefault(T => T.LangCode == targetLang.LangCode);
            if (targetFlag != null) targetFlag.IsTargetLang = true;

            FlagLists = new ObservableCollection<FlagInfoVModel>(LocalClientService.FlagInfo4Lang(allLangs).Select(t => FlagInfoMapper.MapEntityToVModel(t)));
            string langresult = string.Join(",", FlagLists.Select(X => X.LangCode));
            System.Console.WriteLine("FlagLists->" + langresult);
        }

        public override void LoadedAction()
        {
        }
    }
}

/*
 * Supports a callback dialog and the view model that raises one. SelectLangViewModel is the dialog
 * side: its OK and Cancel commands write the user's answer to the Confirmed flag on the received
 * notification and then end the interaction. TestViewViewModel is the requesting side: it raises a
 * Prism InteractionRequest with a CallBackNotification and gets a callback when the interaction
 * returns.
 */
namespace Client.Modules.LoginV2.ViewModels
{
    using Client.Common.Base;
    using Client.Common.ViewModel;
    using Client.EntityModels.Enums;
    using Client.EntityModels.Login;

    public partial class LoginViewModel : ViewModelBase
    {
    }

    /// <summary>
    /// 選擇語言 相關
    /// </summary>
    public class SelectLangViewModel : Client.Controls.ViewModel.CallBackViewModel
    {
        private string _test;
        public string Test
        {
            get { return _test; }
            set
            {
                _test = value;
                // The name passed must match the property name, or bindings to Test will not
                // refresh.
                this.RaisePropertyChanged("Test");
            }
        }

        public SelectLangViewModel()
        {
            this.Test = "adasdas$$";
            // Confirmed is set before FinishInteraction is invoked, so whatever reads the
            // notification after the interaction ends sees the choice; the null-conditional skips
            // closing when nothing is attached.
            this.OKCommand = new RelayCommand(() =>
            {
                var cbNotification = this.Notification as Common.ViewModel.ICallBackNotification;
                cbNotification.Confirmed = true;
                this.FinishInteraction?.Invoke();
            });

            // Mirrors OK but sets Confirmed to false, then shows a message through
            // MessageBase.ConfirmSepical with an empty callback.
            this.CancelCommand = new RelayCommand(() =>
            {
                var cbNotification = this.Notification as Common.ViewModel.ICallBackNotification;
                cbNotification.Confirmed = false;
                this.FinishInteraction?.Invoke();
                Client.Common.Base.MessageBase.ConfirmSepical("ASDASD", () => { });
            });
        }

    }

    /// <summary>
    /// 界面 相关
    /// </summary>
    public class TestViewViewModel : Client.Common.ViewModel.ViewModelBase
    {

        public Prism.Interactivity.InteractionRequest.InteractionRequest<Client.Common.ViewModel.ICallBackNotification> CallMemoriesAndFilesRequest { get; set; }
        public Client.Common.ViewModel.RelayCommand TestCommand { get; set; }

        public TestViewViewModel()
        {
            // Created in the constructor so the view can bind a trigger to it before TestCommand
            // raises it.
            this.CallMemoriesAndFilesRequest = new Prism.Interactivity.InteractionRequest.InteractionRequest<Client.Common.ViewModel.ICallBackNotification>();

            this.TestCommand = new Client.Common.ViewModel.RelayCommand(() =>
            {
                // Para, Title and MessageTag travel to the handler on the notification; the
                // callback receives r when the interaction returns, and its body is empty.
                this.CallMemoriesAndFilesRequest.Raise(new Client.Common.ViewModel.CallBackNotification { Para = "Arg.Para", Title = "Arg.Title", MessageTag = "MemoriesAndFiles" },
                    r =>
                    {

                    });
            });
        }
    }
}

/*
 * Confirm/cancel dialog view model for Prism interaction requests. OK and Cancel set Confirmed to
 * true or false on whichever notifications are assigned, then call FinishInteraction, so the
 * raiser's callback reads the choice.
 */
using Client.Common.ViewModel;
using Prism.Commands;
using Prism.Interactivity.InteractionRequest;
using System;
using System.Windows.Input;

namespace Client.Controls.ViewModel
{
    public class CallBackViewModel : ViewModelBase, IInteractionRequestAware
    {
        private ICallBackNotification _notification;
        private ICallBackNotification<string> _notificationT;
        public virtual ICommand OKCommand { get; set; }
        public virtual ICommand CancelCommand { get; set; }
        public Action FinishInteraction { get; set; }

        public INotification Notification
        {
            get { return _notification; }
            // The setter casts, so assigning a notification that is not an ICallBackNotification
            // throws InvalidCastException; null passes.
            set { SetProperty(ref _notification, (ICallBackNotification) value); }
        }
        public INotification NotificationT
        {
            get { return _notificationT; }
            // Same cast rule, for the string-typed callback notification.
            set { SetProperty(ref _notificationT, (ICallBackNotification<string>)value); }
        }

    

        public CallBackViewModel()
        {

            // Both notifications can be set at once; each non-null one receives the same Confirmed
            // value before FinishInteraction runs.
            OKCommand = new DelegateCommand(() =>
            {
                if (_notification != null) _notification.Confirmed = true;
                if (_notificationT != null) _notificationT.Confirmed = true;
                FinishInteraction?.Invoke();

            });
            CancelCommand = new DelegateCommand(() =>
            {
                if (_notification != null) _notification.Confirmed = false;
                if (_notificationT != null) _notificationT.Confirmed = false;
                FinishInteraction?.Invoke();
            });
        }
    }
}

/*
 * Backs the change-password dialog opened through a Prism interaction request. OKCommand validates
 * the three password properties, then sends the old and new password to the client proxy through
 * ExecuteRequestAsync, whose callback reports success, marks the notification confirmed and ends
 * the interaction. CancelCommand marks it not confirmed and ends it. A "ModifyPasswordLoaded"
 * message clears all three fields so the dialog starts empty each time. Notification must be set
 * by the interaction host before either command runs, because both write to it.
 */
using Client.Basic;
using Client.Common.Base;
using Client.Common.Validation;
using Client.Common.ViewModel;
using Core.ClientService.Client;
using Prism.Interactivity.InteractionRequest;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Client.Modules.Components.ViewModels
{
    /// <summary>
    /// 修改密码：旧密码、新密码、确认新密码
    /// </summary>
    public class PasswordViewModel : ViewModelBase, IInteractionRequestAware
    {
        private ICallBackNotification _notification;

        public RelayCommand OKCommand { get; private set; }
        public RelayCommand CancelCommand { get; private set; }
        public Action FinishInteraction { get; set; }

        public INotification Notification
        {
            get { return _notification; }
            // The cast means any notification that is not an ICallBackNotification throws
            // InvalidCastException here; null passes through.
            set { SetProperty(ref _notification, (ICallBackNotification)value); }
        }

        private string _OldPass;
        [CheckPassword(ValidateName = "OldPass")]
        public string OldPass
        {
            get { return _OldPass; }
            set { _OldPass = value; RaisePropertyChanged("OldPass"); }
        }

        private string _NewPass;
        [CheckPassword1(ValidateName = "NewPass")]
        public string NewPass
        {
            get { return _NewPass; }
            set { _NewPass = value; RaisePropertyChanged("NewPass"); }
        }

        private string _EnsureNewPass;
        [CheckPassword2(ValidateName = "EnsureNewPass")]
        public string EnsureNewPass
        {
            get { return _EnsureNewPass; }
            set { _EnsureNewPass = value; RaisePropertyChanged("EnsureNewPass"); }
        }

        public PasswordViewModel()
        {
            OKCommand = new RelayCommand(async () =>
            {
                var results = new List<ValidationResult>();
                // validateAllProperties is true, so every validation attribute on the properties
                // is checked, not only Required ones; only the first error is shown and nothing is
                // sent.
                if (!Validator.TryValidateObject(this, new ValidationContext(this), results, true))
                {
                    MessageBase.Info(results[0].ErrorMessage);
                    return;
                }
                // The request task is started here and handed to ExecuteRequestAsync together with
                // a label and the callback below.
                await this.ExecuteRequestAsync(ClientManager.Proxy.ChangePasswordAsync(OldPass, NewPass), "ChangePasswordAsync", () =>
                {
                    MessageBase.Info(LanguageManager.Lang.StringMsg_ModifyPasswordSuccessed);
                    _notification.Confirmed = true;
                    FinishInteraction?.Invoke();
                });
            });
            CancelCommand = new RelayCommand(() =>
            {
                _notification.Confirmed = false;
                FinishInteraction?.Invoke();
            });
            MessageReceiver.MessageReceive(this, "ModifyPasswordLoaded", data =>
            {
                // Assignment runs right to left, so EnsureNewPass, NewPass and OldPass each get an
                // empty string and each raise PropertyChanged.
                OldPass = NewPass = EnsureNewPass = string.Empty;
            });
        }
    }
}

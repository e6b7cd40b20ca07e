/*
 * View model for an add-color dialog that keeps the interaction notification it is given. Neither
 * command is assigned in the constructor.
 */
using Client.Basic;
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.MapModels;
using Client.Service.StaticService;
using Prism.Interactivity.InteractionRequest;
using System;

namespace Client.Modules.Components.ViewModels
{
    public class AddColorViewModel : ViewModelBase, IInteractionRequestAware
    {
        private ICallBackNotification _notification;
        public RelayCommand OKCommand { get; private set; }
        public RelayCommand CancelCommand { get; private set; }
        public Action FinishInteraction { get; set; }
        public INotification Notification
        {
            get { return _notification; }
            // The incoming notification is cast to ICallBackNotification. Any other INotification
            // type throws an InvalidCastException here.
            set { this.SetProperty(ref _notification, (ICallBackNotification)value, "Notification"); }
        }

        #region 构造函数
        public AddColorViewModel()
        {
        }
        #endregion
    }
}

/*
 * View model for an ensure popup backed by an EnsureNotification. It exposes the message text and
 * the check-box state for binding, and its OK command exists only after LoadedAction has run.
 */
using Client.Common.Base;
using Client.Common.ViewModel;
using Prism.Interactivity.InteractionRequest;
using System;

namespace Client.Controls.ViewModel
{
    public partial class EnsureViewModel : ViewModelBase, IInteractionRequestAware
    {
        /// <summary>
        /// Stays null until InitData runs from LoadedAction; the command it then creates does
        /// nothing when executed.
        /// </summary>
        private RelayCommand _okCommand;
        private EnsureNotification _notification;
        private string _content;
        private bool _ischecked;
        private bool _isshowchecked;
        public EnsureViewModel() { }
        public Client.Common.Base.MessageType MessageType { get; set; }
        
        /// <summary>
        /// 确定命令
        /// </summary>
        public RelayCommand OKCommand
        {
            get { return _okCommand; }
            set { SetProperty(ref _okCommand, value); }
        }

        private void InitData()
        {
            OKCommand = new RelayCommand(() => {  });
        }

        public Action FinishInteraction { get; set; }

        public INotification Notification
        {
            get { return _notification; }
            // The setter casts, so any notification other than an EnsureNotification throws
            // InvalidCastException.
            set { SetProperty(ref _notification, (EnsureNotification)value); }
        }


        public string Message
        {
            get { return _content; }
            set
            {
                _content = value;
                RaisePropertyChanged("Message");
            }
        }
        public Action<bool> CheckedAction { get; set; }
        /// <summary>
        /// Each setter raises change notification by a literal name, so a renamed property needs
        /// its string updated too.
        /// </summary>
        public bool IsChecked {
            get { return _ischecked; }
            set {
                _ischecked = value;
                RaisePropertyChanged("IsChecked");
            }
        }
        public bool IsShowChecked {
            get { return _isshowchecked; }
            set
            {
                _isshowchecked = value;
                RaisePropertyChanged("IsShowChecked");
            }
        }


        /// <summary>
        /// Base loading work runs first; each call then replaces OKCommand with a new empty command
        /// through SetProperty.
        /// </summary>
        public override void LoadedAction()
        {
            base.LoadedAction();
            InitData();
        }
    }
}

/*
 * Message-box view model that holds the title, message and button captions for binding, plus
 * optional callbacks. OK and Cancel both just call FinishInteraction, and neither touches the
 * notification. The Action, CloseAction and FalseAction callbacks, along with the flags, are only
 * stored here and announced to bindings.
 */
using Client.Common.Base;
using Client.Common.ViewModel;
using Prism.Commands;
using Prism.Interactivity.InteractionRequest;
using System;

namespace Client.Controls.ViewModel
{
    public class MessageViewModel : ViewModelBase, IInteractionRequestAware
    {
        private IMessageNotification _notification;


        /// <summary>
        /// A public field rather than a property, so changes raise no notification and bindings do
        /// not see them.
        /// </summary>
        public bool FalseActionWhenClose = false;


        /// <summary>
        /// 消息内容
        /// </summary>
        private string _content;




        private string _title;
        /// <summary>
        /// 消息框标题
        /// </summary>
        public string Title
        {
            get { return _title; }
            set
            {
                // Change notifications use string literals that match the property names; renaming
                // a property without its string silently breaks its bindings.
                _title = value;
                RaisePropertyChanged("Title");
            }
        }

        private Action _Action;
        public Action Action
        {
            get
            {
                return _Action;
            }

            set
            {
                _Action = value;
                RaisePropertyChanged("Action");
            }
        }

        private Action _CloseAction;
        public Action CloseAction
        {
            get
            {
                return _CloseAction;
            }

            set
            {
                _CloseAction = value;
                RaisePropertyChanged("CloseAction");

            }
        }

        private Action _falseAction;
        public Action FalseAction
        {
            get
            {
                return _falseAction;
            }

            set
            {
                _falseAction = value;
                RaisePropertyChanged("FalseAction");
            }
        }

        /// <summary>
        /// 确定命令
        /// </summary>
        public DelegateCommand OKCommand
        {
            // Assigned only in the constructor.
            get; private set;
        }

        /// <summary>
        /// 取消命令
        /// </summary>
        public DelegateCommand CancelCommand
        {
            get; private set;
        }

        public Action FinishInteraction { get; set; }

        public INotification Notification
        {
            get { return _notification; }
            // The setter casts, so a notification that is not an IMessageNotification throws
            // InvalidCastException.
            set { SetProperty(ref _notification, (IMessageNotification)value); }
        }


        /// <summary>
        /// 消息内容。
        /// </summary>
        public string Message
        {
            get { return _content; }
            set
            {
                _content = value;
                RaisePropertyChanged("Message");
            }
        }

        private bool _IsSepical;
        /// <summary>
        /// 特殊问题处理
        /// </summary>
        public bool IsSepical
        {
            // Plain bindable flag; this class reads it nowhere.
            get { return _IsSepical; }
            set
            {
                _IsSepical = value;
                RaisePropertyChanged("IsSepical");
            }
        }

        private bool _IsCustom;
        /// <summary>
        /// 是否自定义消息弹出窗口
        /// </summary>
        public bool IsCustom
        {
            get { return _IsCustom; }
            set
            {
                _IsCustom = value;
                RaisePropertyChanged("IsCustom");
            }
        }

        private string _OkContent;
        /// <summary>
        /// Caption text for the OK button, supplied by whoever sets up the dialog.
        /// </summary>
        public string OkContent
        {
            get { return _OkContent; }
            set
            {
                _OkContent = value;
                RaisePropertyChanged("OkContent");
            }
        }

        private string _CancelContent;
        /// <summary>
        /// Caption text for the Cancel button.
        /// </summary>
        public string CancelContent
        {
            get { return _CancelContent; }
            set
            {
                _CancelContent = value;
                RaisePropertyChanged("CancelContent");
            }
        }
        /// <summary>
        /// Both commands behave the same: they call FinishInteraction when it has been set and
        /// otherwise do nothing.
        /// </summary>
        public MessageViewModel()
        {
            OKCommand = new DelegateCommand(()=>{ FinishInteraction?.Invoke(); });
            CancelCommand = new DelegateCommand(() => { FinishInteraction?.Invoke();});
        }
    }
}

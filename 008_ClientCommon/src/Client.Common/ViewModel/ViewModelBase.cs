/*
 * Base for the client's view models: bindable properties for translation state, a LoadedCommand
 * that calls the overridable LoadedAction, and the message subscriptions that UnLoadedAction
 * disposes. It also holds logging helpers used by AsyncExtessions. Subscriptions made through
 * MessageReceive live until UnLoadedAction runs, so overrides of UnLoadedAction should call the
 * base method.
 */
using Client.Common.Prism;
using Client.EntityModels.Enums;
using Lib.Log;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Collections.Generic;

namespace Client.Common.ViewModel
{
    public partial class ViewModelBase : BindableBase
    {
        /// <summary>
        /// A public field and not a property, because MessageEventExtessions.Register takes it by
        /// ref.
        /// </summary>
        public List<SubscriptionToken> SubscriptionTokens = new List<SubscriptionToken>();

        private bool _IsTranslating;
        private string _TransFileName;
        private TransFileType _TransFileType;

        public ViewModelBase()
        {
            LoadedCommand = new RelayCommand(LoadedAction);
        }

        public bool IsTranslating { get { return _IsTranslating; } set { _IsTranslating = value; RaisePropertyChanged("IsTranslating"); } }

        /// <summary>
        /// 当前翻译的文件
        /// </summary>
        public string TransFileName { get { return _TransFileName; } set { _TransFileName = value; RaisePropertyChanged("TransFileName"); } }

        public TransFileType TransFileType { get { return _TransFileType; } set { _TransFileType = value; RaisePropertyChanged("TransFileType"); } }

        public bool IsLoadedReady { get; set; }

        public RelayCommand LoadedCommand { get; set; }

        public virtual void LoadedAction()
        {
        }

        public virtual void UnLoadedAction()
        {
            // Disposing each token unsubscribes it; clearing the list keeps a second unload from
            // disposing the same tokens again.
            SubscriptionTokens.ForEach(token => token.Dispose());
            SubscriptionTokens.Clear();
        }

        /// <summary>
        /// 绑定消息事件
        /// </summary>
        public virtual void InitAggs()
        {
        }

        public void MessageReceive(string messageName, Action<dynamic> action)
        {
            MessageReceiver.MessageReceive(this, messageName, action);
        }

        public void LogRequest(string name, string info = null)
        {
            // Log line shape: LogRequest("Upload", "a.docx") writes "Upload Request->a.docx"; with
            // no info the text ends at "->".
            Log.Info(string.Format("{0} Request->{1}", name, info));
        }

        public void LogResult(string name, string info = null)
        {
            Log.Info(string.Format("{0} Result->{1}", name, info));
        }

        public void LogException(string message, Exception ex)
        {
            Log.Error(message, ex);
        }
    }
}

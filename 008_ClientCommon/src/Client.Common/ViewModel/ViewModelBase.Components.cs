/*
 * Adds the busy-indicator flag to ViewModelBase; each set raises PropertyChanged, even when the
 * value does not change.
 */
namespace Client.Common.ViewModel
{
    public partial class ViewModelBase
    {
        private bool _IsShowWaiting;

        /// <summary>
        /// 是否显示等待
        /// </summary>
        public bool IsShowWaiting { get { return _IsShowWaiting; } set { _IsShowWaiting = value; RaisePropertyChanged("IsShowWaiting"); } }
    }
}

/*
 * Adds a Title string to EnsureViewModel, raising a change notification for "Title" on every set.
 */
namespace Client.Controls.ViewModel
{
    public partial class EnsureViewModel
    {
        private string _title;
        /// <summary>
        /// 消息框标题
        /// </summary>
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                RaisePropertyChanged("Title");
            }
        }
    }
}

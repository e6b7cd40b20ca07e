/*
 * View model holding only a web address for views to bind, updated through SetProperty.
 */
using Client.Common.ViewModel;

namespace Client.Controls.ViewModel
{
    public class WebExplorerViewModel : ViewModelBase
    {
        private string _address;
        public string Address
        {
            get { return _address; }
            set { SetProperty(ref _address, value); }
        }
        public WebExplorerViewModel()
        {
        }
    }
}

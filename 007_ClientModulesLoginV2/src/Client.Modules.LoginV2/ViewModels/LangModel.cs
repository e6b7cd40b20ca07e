/*
 * Holds one bindable language option with a display Name, a Tag and an IsChecked flag; each setter
 * stores its value and then raises the change for that property name, with no validation and no
 * link between the properties.
 */
using Client.Common.ViewModel;
using Core.ClientService.Client;
using STSdb4.Data;

namespace Client.Modules.LoginV2.ViewModels
{
    public class LangModel : ViewModelBase
    {
        private string _Name;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; RaisePropertyChanged("Name"); }
        }

        private string _Tag;

        public string Tag
        {
            get { return _Tag; }
            set { _Tag = value; RaisePropertyChanged("Tag"); }
        }

        private bool _IsChecked;

        public bool IsChecked
        {
            get { return _IsChecked; }
            set { _IsChecked = value; RaisePropertyChanged("IsChecked"); }
        }
    }
}

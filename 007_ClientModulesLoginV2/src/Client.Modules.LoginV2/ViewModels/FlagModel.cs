/*
 * Holds one bindable flag entry for a language: a name, a language code, an image path, and
 * separate checked states for the source and target sides, each raising a change notification when
 * set. SourceCommand and TargetCommand are assignable properties, so whatever builds the entry
 * supplies the behavior for each side.
 */
using Client.Common.ViewModel;
using System.Windows.Input;

namespace Client.Modules.LoginV2.ViewModels
{
    public class FlagModel: ViewModelBase
    {

        private string _Name;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; RaisePropertyChanged("Name"); }
        }

        private string _LangCode;
        public string LangCode
        {
            get { return _LangCode; }
            set { _LangCode = value; RaisePropertyChanged("LangCode"); }
        }


        /// <summary>
        /// The source and target checks are independent fields, and nothing in this class makes
        /// them exclusive, so one entry can be checked on both sides.
        /// </summary>
        private bool _IsSourceChecked;

        public bool IsSourceChecked
        {
            get { return _IsSourceChecked; }
            set { _IsSourceChecked = value; RaisePropertyChanged("IsSourceChecked"); }
        }

        private bool _IsTargetChecked;

        public bool IsTargetChecked
        {
            get { return _IsTargetChecked; }
            set { _IsTargetChecked = value; RaisePropertyChanged("IsTargetChecked"); }
        }

        private string _ImageUrl;
        public string ImageUrl
        {
            get { return _ImageUrl; }
            set { _ImageUrl = value; RaisePropertyChanged("ImageUrl"); }
        }


        private ICommand _SourceCommand;

        public ICommand SourceCommand
        {
            get { return _SourceCommand; }
            set { _SourceCommand = value;RaisePropertyChanged("SourceCommand"); }
        }

        private ICommand _TargetCommand;

        public ICommand TargetCommand
        {
            get { return _TargetCommand; }
            set { _TargetCommand = value; RaisePropertyChanged("TargetCommand"); }
        }


    }
}

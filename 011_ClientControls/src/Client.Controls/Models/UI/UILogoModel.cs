/*
 * A UI model with one change-notifying flag, IsToNormalColor, which starts false; every set raises
 * PropertyChanged even when the value is unchanged.
 */
using Client.Common.ViewModel;

namespace Client.Controls.Base
{
    public class UILogoModel : UIModel
    {
        private bool _IsToNormalColor;
        public bool IsToNormalColor
        {
            get { return _IsToNormalColor; }
            set
            {
                _IsToNormalColor = value;
                RaisePropertyChanged(nameof(IsToNormalColor));
            }
        }
        public UILogoModel() : base()
        {
            IsToNormalColor = false;
        }

    }
}

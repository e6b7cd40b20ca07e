/*
 * A UI model with two change-notifying flags, BubblesStart and IsToNormalColor, both set to true
 * in the constructor so bindings see true from the start.
 */
using Client.Common.ViewModel;

namespace Client.Controls.Base
{
    public class UIBubblesModel : UIModel
    {
        private bool _BubblesStart;
        private bool _IsToNormalColor;
        public bool BubblesStart
        {
            get { return _BubblesStart; }
            set
            {
                // Every set raises PropertyChanged, even when the value is unchanged.
                _BubblesStart = value;
                RaisePropertyChanged(nameof(BubblesStart));
            }
        }
        public UIBubblesModel()
        {
            BubblesStart = true;
            IsToNormalColor = true;
        }

        public bool IsToNormalColor
        {
            get { return _IsToNormalColor; }
            set
            {
                _IsToNormalColor = value;
                RaisePropertyChanged(nameof(IsToNormalColor));
            }
        }
    }

}

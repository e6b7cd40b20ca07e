/*
 * A view model with three bindable values: IsShow, ZIndex and ImagePath. Each setter stores the
 * value and raises PropertyChanged with the property name, even when the value does not change.
 */
using Client.Common.ViewModel;

namespace Client.Controls.Base
{
    public class DemoModel : ViewModelBase
    {

        bool _isShow;
        /// <summary>
        /// 是否点击了选择样式
        /// </summary>
        public bool IsShow
        {
            get { return _isShow; }

            set
            {
                _isShow = value;
                RaisePropertyChanged(nameof(IsShow));
            }
        }

        /// <summary>
        /// ZIndex starts at 0 and ImagePath at null until they are set.
        /// </summary>
        int _zindex;
        public int ZIndex
        {
            get { return _zindex; }
            set
            {
                _zindex = value;
                RaisePropertyChanged(nameof(ZIndex));
            }
        }

        string _imagePath;
        public string ImagePath
        {
            get { return _imagePath; }
            set
            {
                _imagePath = value;
                RaisePropertyChanged(nameof(ImagePath));
            }
        }
    }


}

/*
 * Marker and data models for UI regions, all deriving from UIModel; most add no members and act
 * only as distinct types. A few carry data: UILogedMenuModel holds a nullable FileType,
 * UIPercentModel a text percentage, and SmallNotifyUIModel a timestamp, kind and message for
 * notifications.
 */
using Client.Common.ViewModel;
namespace Client.Controls.Base
{
    public class LoginInputUIModel : UIModel
    {


    }
    public class UIMenuModel : UIModel
    {


    }

    public class UITransModel : UIModel
    {
        /// <summary>
        /// Pars is a plain auto-property, so changing it does not notify bindings.
        /// </summary>
        public object Pars { get; set; }
    }


    public class UISplitModel : UIModel
    {


    }

    /// <summary>
    /// UI空白
    /// </summary>
    public class UINoneModel : UIModel
    {


    }

    public class UILogedMenuModel : UIModel
    {
        public bool FromMenu { get; set; }

        /// <summary>
        /// FileType is nullable, so it can be left unset; each set raises PropertyChanged for
        /// FileType.
        /// </summary>
        Client.EntityModels.Enums.TransFileType? _FileType;
        public Client.EntityModels.Enums.TransFileType? FileType
        {
            get { return _FileType; }

            set
            {
                _FileType = value;
                RaisePropertyChanged(nameof(FileType));
            }
        }


    }

    public class UIDefaultLogoModel : UIModel
    {


    }
    public class UIRightConnectingModel : UIModel
    {

    }

    public class UIRightGridModel : UIModel
    {

    }

    public class UILeftGridModel : UIModel
    {

    }
    public class UITopGridModel : UIModel
    {

    }
    public class UILogoModel1 : UIModel
    {

    }
    public class UILogoModel2 : UIModel
    {

    }
    public class UILogoModel3 : UIModel
    {

    }
    public class UILogoModel4 : UIModel
    {

    }
    public class UILogoModel5 : UIModel
    {

    }
    public class UIFiveModel : UIModel
    {

    }
    public class UIFireLogoModel : UIModel
    {

    }
    public class UIFireSGLogoModel : UIModel
    {

    }

    public class UIFourMenuModel : UIModel
    {

    }

    public partial class UICornerModel : UIModel
    {

    }
    public class SmallNotifyUIModel : UIModel
    {
        /// <summary>
        /// Time is fixed as local time to the millisecond when the object is created and is not
        /// updated afterwards; NotifyType and Message do not notify bindings.
        /// </summary>
        public string Time { get; set; } = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss .fff");
        public Client.MapModels.NotifyType NotifyType { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// Inherits the timestamp, kind and message unchanged.
    /// </summary>
    public class TranslatelNotifyUIModel : SmallNotifyUIModel
    {

    }


    public class UIPercentModel : UIModel
    {

        /// <summary>
        /// Percent is kept as text starting at "0", and each set raises PropertyChanged.
        /// </summary>
        string _Percent = "0";
        public string Percent
        {

            get { return _Percent; }

            set
            {
                _Percent = value;
                RaisePropertyChanged(nameof(Percent));
            }

        }


    }

}

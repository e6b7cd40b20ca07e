/*
 * Adds a string TranslatePercent, starting as "0", to UICornerModel; every set raises a change
 * notification, even when the value is unchanged.
 */
namespace Client.Controls.Base
{
    public partial class UICornerModel
    {
        string _TranslatePercent = "0";
        /// <summary>
        /// 边角菜单显示的翻译进度
        /// </summary>
        public string TranslatePercent
        {
            get { return _TranslatePercent; }
            set
            {
                _TranslatePercent = value;
                RaisePropertyChanged(nameof(TranslatePercent));
            }
        }
    }
}

/*
 * Bindable user settings: login name, password and remember flag, export path, start location, and
 * switches for bilingual output, paragraph placement, animation and images.
 */
using Client.EntityModels.Enums;
using Client.EntityModels.Login;
using Prism.Mvvm;

namespace Client.MapModels
{
    /// <summary>
    /// 用户设置
    /// </summary>
    public class UserConfigVModel : BindableBase
    {
        private string _UserName;
        public string UserName { get { return _UserName; } set { SetProperty(ref _UserName, value); } }

        /// <summary>
        /// Holds whatever text the caller sets, with no encoding here.
        /// </summary>
        private string _Password;
        public string Password { get { return _Password; } set { SetProperty(ref _Password, value); } }

        private bool _IsRemembered;
        public bool IsRemembered { get { return _IsRemembered; } set { SetProperty(ref _IsRemembered, value); } }

        private string _ExportPath;
        public string ExportPath { get { return _ExportPath; } set { SetProperty(ref _ExportPath, value); } }

        /// <summary>
        /// Same LocationEnum type as StartLocation on UserConfigurationVModel.
        /// </summary>
        private LocationEnum _Location;
        public LocationEnum Location { get { return _Location; } set { SetProperty(ref _Location, value); } }

        private bool _IsDoubleLang;
        public bool IsDoubleLang { get { return _IsDoubleLang; } set { SetProperty(ref _IsDoubleLang, value); } }

        /// <summary>
        /// IsBeforePagrah is a plain flag; nothing here links it to IsDoubleLang, so it can be set
        /// while bilingual output is off.
        /// </summary>
        private bool _IsBeforePagrah;
        public bool IsBeforePagrah { get { return _IsBeforePagrah; } set { SetProperty(ref _IsBeforePagrah, value); } }

        private bool _EnableAni;
        public bool EnableAni { get { return _EnableAni; } set { SetProperty(ref _EnableAni, value); } }

        private bool _EnableImage;
        public bool EnableImage { get { return _EnableImage; } set { SetProperty(ref _EnableImage, value); } }
    }
}

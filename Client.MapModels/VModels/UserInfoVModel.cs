/*
 * Bindable login form data: user name, password and a remember-password flag.
 */
using Prism.Mvvm;

namespace Client.MapModels
{
    /// <summary>
    /// 登录用户
    /// </summary>
    public class UserInfoVModel : BindableBase
    {
        private string _UserName;
        public string UserName { get { return _UserName; } set { SetProperty(ref _UserName, value); } }

        /// <summary>
        /// A plain string with no handling beyond change notification.
        /// </summary>
        private string _Password;
        public string Password { get { return _Password; } set { SetProperty(ref _Password, value); } }

        private bool _IsRememberPw;
        public bool IsRememberPw { get { return _IsRememberPw; } set { SetProperty(ref _IsRememberPw, value); } }
    }
}

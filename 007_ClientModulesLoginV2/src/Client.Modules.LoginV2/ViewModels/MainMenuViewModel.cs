/*
 * Bindable state for the post-login main menu. Each setter stores its field and raises change
 * notification by a literal name. The two translate commands pass their parameter straight to the
 * ToHandleTrans message for another part of the program to act on.
 */
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.EntityModels.Enums;

namespace Client.Modules.LoginV2.ViewModels
{
    /// <summary>
    /// 登录后的主菜单：四个方向的菜单与译后文件；拖入文件时转到翻译圈
    /// </summary>
    public class MainMenuViewModel : ViewModelBase
    {
        private TransFileType? _FileType;

        private bool _IsHasFile;

        private bool _IsExpandMenu;

        private bool _IsExpandLeft;

        private bool _IsExpandRight;

        private bool _IsShowMenu;

        public MainMenuViewModel()
        {
            // Both commands forward the parameter unchanged under the same message name, so only
            // the parameter's shape tells a single translation from a batch.
            ToTranslateCommand = new RelayCommand(obj => MessageBase.NotifyObject("ToHandleTrans", obj));
            ToBatchTranslateCommand = new RelayCommand(obj => MessageBase.NotifyObject("ToHandleTrans", obj));
        }

        /// <summary>
        /// 单个文件翻译：参数 (源文件, 输出目录, 源语言, 目标语言)
        /// </summary>
        public RelayCommand ToTranslateCommand { get; set; }

        /// <summary>
        /// 批量翻译：参数 (文件列表, 源语言, 目标语言)，翻译中显示批量列表
        /// </summary>
        public RelayCommand ToBatchTranslateCommand { get; set; }

        /// <summary>
        /// Property names given to RaisePropertyChanged are literals and must be edited with any
        /// rename; notification fires even when the value is unchanged.
        /// </summary>
        public TransFileType? FileType { get { return _FileType; } set { _FileType = value; RaisePropertyChanged("FileType"); } }

        public bool IsHasFile { get { return _IsHasFile; } set { _IsHasFile = value; RaisePropertyChanged("IsHasFile"); } }

        public bool IsExpandMenu { get { return _IsExpandMenu; } set { _IsExpandMenu = value; RaisePropertyChanged("IsExpandMenu"); } }

        public bool IsExpandLeft { get { return _IsExpandLeft; } set { _IsExpandLeft = value; RaisePropertyChanged("IsExpandLeft"); } }

        public bool IsExpandRight { get { return _IsExpandRight; } set { _IsExpandRight = value; RaisePropertyChanged("IsExpandRight"); } }

        public bool IsShowMenu { get { return _IsShowMenu; } set { _IsShowMenu = value; RaisePropertyChanged("IsShowMenu"); } }
    }
}

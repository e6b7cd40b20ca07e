using Client.Common.ViewModel;
using Core.Model;

namespace Client.Controls.Base
{
    /// <summary>
    /// Plain auto properties: changes raise no PropertyChanged, so bindings only see values present
    /// when they read.
    /// </summary>
    public class TransModel : ViewModelBase
    {
        /// <summary>
        /// 源语言
        /// </summary>
        public LanguageType SourceLang { get; set; }
        /// <summary>
        /// 目标语言
        /// </summary>
        public LanguageType TargetLang { get; set; }
        /// <summary>
        /// 源文件
        /// </summary>
        public string SourcePath { get; set; }
        /// <summary>
        /// 目标文件
        /// </summary>
        public string TargetPath { get; set; }
    }
}

/*
 * Row model for one sentence pair with a left and a right side, built on Prism's BindableBase. The
 * plain auto-properties hold row data that is filled in when the row is built. The backed
 * properties raise PropertyChanged so a bound view follows edits and display/edit switches on
 * either side.
 */
using Prism.Mvvm;

namespace Client.Service.LocalService
{
    /// <summary>
    /// 记忆库与历史文件句对
    /// </summary>
    public class MFModel : BindableBase
    {
        /// <summary>
        /// Id through IsOdd raise no change notification, so a value changed after binding stays
        /// stale in the view until it rebinds.
        /// </summary>
        public ulong Id { get; set; }
        public int Index { get; set; }
        public string Info { get; set; }
        public string Time { get; set; }
        public string Source { get; set; }
        public string SourceFlag { get; set; }
        public string TargetFlag { get; set; }
        public string LeftName { get; set; }
        public string RightName { get; set; }
        public string Target2 { get; set; }
        public bool IsOdd { get; set; }

        /// <summary>
        /// Each setter raises PropertyChanged on every assignment, even for an equal value. The
        /// name is a string literal, so renaming a property means renaming the literal too, or
        /// bindings stop updating.
        /// </summary>
        private string _Target;
        public string Target { get { return _Target; } set { _Target = value; RaisePropertyChanged("Target"); } }
        private bool _IsChecked;
        public bool IsChecked { get { return _IsChecked; } set { _IsChecked = value; RaisePropertyChanged("IsChecked"); } }
        private bool _IsLeftModify;
        public bool IsLeftModify { get { return _IsLeftModify; } set { _IsLeftModify = value; RaisePropertyChanged("IsLeftModify"); } }
        private bool _IsRightModify;
        public bool IsRightModify { get { return _IsRightModify; } set { _IsRightModify = value; RaisePropertyChanged("IsRightModify"); } }
        /// <summary>
        /// Both sides start with display on and edit off, so a new row is read-only until a caller
        /// flips these flags.
        /// </summary>
        private bool _IsLeftShowDisplay = true;
        public bool IsLeftShowDisplay { get { return _IsLeftShowDisplay; } set { _IsLeftShowDisplay = value; RaisePropertyChanged("IsLeftShowDisplay"); } }
        private bool _IsLeftShowEdit;
        public bool IsLeftShowEdit { get { return _IsLeftShowEdit; } set { _IsLeftShowEdit = value; RaisePropertyChanged("IsLeftShowEdit"); } }
        private bool _IsRightShowDisplay = true;
        public bool IsRightShowDisplay { get { return _IsRightShowDisplay; } set { _IsRightShowDisplay = value; RaisePropertyChanged("IsRightShowDisplay"); } }
        private bool _IsRightShowEdit;
        public bool IsRightShowEdit { get { return _IsRightShowEdit; } set { _IsRightShowEdit = value; RaisePropertyChanged("IsRightShowEdit"); } }
        private bool _IsLeftCenter;
        public bool IsLeftCenter { get { return _IsLeftCenter; } set { _IsLeftCenter = value; RaisePropertyChanged("IsLeftCenter"); } }
        private bool _IsRightCenter;
        public bool IsRightCenter { get { return _IsRightCenter; } set { _IsRightCenter = value; RaisePropertyChanged("IsRightCenter"); } }
    }
}

/*
 * Bindable language entry shown as a flag: language code, name, three image paths for normal,
 * small and checked display, flags marking it as source or target language or selected, and an
 * Index. FlagInfoMapper fills every property except Index.
 */
using Prism.Mvvm;

namespace Client.MapModels
{
    /// <summary>
    /// 语言（国旗）
    /// </summary>
    public class FlagInfoVModel : BindableBase
    {
        private string _LangCode;
        public string LangCode { get { return _LangCode; } set { SetProperty(ref _LangCode, value); } }

        private string _Name;
        public string Name { get { return _Name; } set { SetProperty(ref _Name, value); } }

        private string _ImageUrl;
        public string ImageUrl { get { return _ImageUrl; } set { SetProperty(ref _ImageUrl, value); } }

        private string _ImageUrlSmall;
        public string ImageUrlSmall { get { return _ImageUrlSmall; } set { SetProperty(ref _ImageUrlSmall, value); } }

        private string _ImageUrlChecked;
        public string ImageUrlChecked { get { return _ImageUrlChecked; } set { SetProperty(ref _ImageUrlChecked, value); } }

        /// <summary>
        /// IsSourceLang and IsTargetLang are separate booleans; nothing here stops both from being
        /// true at once.
        /// </summary>
        private bool _IsSourceLang;
        public bool IsSourceLang { get { return _IsSourceLang; } set { SetProperty(ref _IsSourceLang, value); } }

        private bool _IsTargetLang;
        public bool IsTargetLang { get { return _IsTargetLang; } set { SetProperty(ref _IsTargetLang, value); } }

        private bool _IsSelected;
        public bool IsSelected { get { return _IsSelected; } set { SetProperty(ref _IsSelected, value); } }

        /// <summary>
        /// Never copied by FlagInfoMapper, so it stays 0 on mapped flags until set.
        /// </summary>
        private int _Index;
        public int Index { get { return _Index; } set { SetProperty(ref _Index, value); } }
    }
}

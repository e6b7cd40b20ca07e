using System;
using System.Globalization;

namespace Update.Entry.Base
{
    /// <summary>
    /// 升级界面语言
    /// </summary>
    public static class UpdateLanguageManager
    {
        private static UpdateLangUnit _lang;

        /// <summary>
        /// 是否是海外版（语言词中的产品名替换为TELBEZO）
        /// </summary>
        public static bool IsForeignVersion { get; set; }

        /// <summary>
        /// 当前语言包，未设置时按当前界面语言加载
        /// </summary>
        public static UpdateLangUnit Lang
        {
            get
            {
                // Loaded lazily on first read from the current UI culture name, such as "en-US".
                // Assigning null makes the next read load it again.
                return _lang ?? (_lang = new UpdateLangUnit(new Uri(CultureInfo.CurrentUICulture.Name, UriKind.Relative)));
            }
            set
            {
                _lang = value;
            }
        }
    }
}

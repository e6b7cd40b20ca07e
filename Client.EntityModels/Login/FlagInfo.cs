/*
 * Serializable description of one language entry: its code, display name, three image URLs and
 * flags for source language, target language and selection.
 */
using System;

namespace Client.EntityModels.Login
{
    /// <summary>
    /// 语言（国旗）信息
    /// </summary>
    [Serializable]
    public partial class FlagInfo
    {
        public string LangCode { get; set; }

        public string Name { get; set; }

        public string ImageUrl { get; set; }

        public string ImageUrlSmall { get; set; }

        public string ImageUrlChecked { get; set; }

        public bool IsSourceLang { get; set; }

        public bool IsTargetLang { get; set; }

        public bool IsSelected { get; set; }
    }
}

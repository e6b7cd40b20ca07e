using System;

namespace Core.Model.Bll.Report
{
    public class FileTranslateDetailParam : PageParameter
    {
        public Guid? UserId { get; set; }
        public Guid? OrganizationId { get; set; }
        public DateTimeOffset StartDate { get; set; }
        public DateTimeOffset EndDate { get; set; }
        /// <summary>
        /// Nullable so that no filter can be told apart from zs, which is the enum's 0 value.
        /// </summary>
        public LanguageType? SrcLanguageType { get; set; }
        public LanguageType? TgtLanguageType { get; set; }
        public long? FileLibId { get; set; }
        /// <summary>
        /// False unless the caller sets it.
        /// </summary>
        public bool IsCreateTimeDesc { get; set; }
    }

    public class FileTranslateDetailResult
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        public Guid UserId { get; set; }
        /// <summary>
        /// 用户姓名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 组织ID
        /// </summary>
        public Guid OrgId { get; set; }

        /// <summary>
        /// 组织名称
        /// </summary>
        public string OrgName { get; set; }

        /// <summary>
        /// 翻译ID
        /// </summary>
        public long FileId { get; set; }
        /// <summary>
        /// 翻译文件名称
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 翻译类型
        /// </summary>
        public FileType FileType { get; set; }

        /// <summary>
        /// 操作时间
        /// </summary>
        public string OptDate { get; set; }
        /// <summary>
        /// 语言方向
        /// </summary>
        public LanguageType SrcLanguage { get; set; }
        /// <summary>
        /// 语言方向
        /// </summary>
        public LanguageType TgtLanguage { get; set; }

        /// <summary>
        /// 语言方向描述
        /// </summary>
        public string LangDirecDesc
        {
            get
            {
                // Only an explicit undefined source yields "无". An unset SrcLanguage holds zs
                // (value 0), so it still prints a direction. TgtLanguage is never checked. The
                // separator here is "->", while the report language classes use "=>".
                return SrcLanguage != LanguageType.undefined ? SrcLanguage.GetDescription(true) + "->" + TgtLanguage.GetDescription(true) : "无";
            }
        }

        /// <summary>
        /// 消费字数
        /// </summary>
        public int ChangeWordsCount { get; set; }

        /// <summary>
        /// 页数
        /// </summary>
        public int PageNumber { get; set; }

        /// <summary>
        /// 文件大小
        /// </summary>
        public long FileSize { get; set; }
    }
}

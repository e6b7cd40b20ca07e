using System;

namespace Core.Model.Bll.Report
{
    /// <summary>
    /// 全局图形统计参数
    /// </summary>
    public class GeneralViewGraphReportParam : GraphReportParam
    {
        /// <summary>
        /// 组织机构
        /// </summary>
        public Guid? OrgId { get; set; }

        /// <summary>
        /// 日期类型
        /// </summary>
        public DateMode DateType { get; set; }
    }

    /// <summary>
    /// Shared by both the organization and the system overview results.
    /// </summary>
    public class LanguageTop
    {
        /// <summary>
        /// 源语言
        /// </summary>
        public LanguageType SrcLanguage { get; set; }
        /// <summary>
        /// 目标语言
        /// </summary>
        public LanguageType TgtLanguage { get; set; }

        public string LanguageDescription
        {
            get
            {
                // Unlike LangDirecDesc, there is no undefined check here. Every pair, undefined
                // included, gets a description joined with "=>".
                return SrcLanguage.GetDescription(true) + "=>" + TgtLanguage.GetDescription(true);
            }
        }

        /// <summary>
        /// 语言方向次数
        /// </summary>
        public int LanguageCount { get; set; }

        /// <summary>
        /// 占全局耗费量的百分比
        /// </summary>
        public decimal ConsumeCountOfPrecent { get; set; }
    }

    /// <summary>
    /// 翻译趋势
    /// </summary>
    public class TranslateTrend
    {
        /// <summary>
        /// 日期
        /// </summary>
        public string Date { get; set; }

        /// <summary>
        /// 翻译数量
        /// </summary>
        public decimal TranslateCount { get; set; }
    }
}

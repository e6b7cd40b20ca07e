using System;
using System.Collections.Generic;

namespace Core.Model.Bll.Report
{
    /// <summary>
    /// 系统平台图形统计参数
    /// </summary>
    public class SystemGeneralViewGraphReportParam : GraphReportParam
    {
    }

    /// <summary>
    /// 平台基本信息
    /// </summary>
    public class SystemGeneralViewGraphReportResult
    {
        /// <summary>
        /// 总消耗字符量
        /// </summary>
        public decimal AllTranslateCount { get; set; }

        /// <summary>
        /// 总消耗语言方向次数
        /// </summary>
        public int AllLanguageCount { get; set; }

        /// <summary>
        /// 机构消耗排行
        /// </summary>
        public List<OrganizationTranslateTop> OrgTranslateTop { get; set; }

        /// <summary>
        /// 语言方向耗费
        /// </summary>
        public List<LanguageTop> LanguageTop { get; set; }

        /// <summary>
        /// 翻译趋势
        /// </summary>
        public List<TranslateTrend> TranslateTrend { get; set; }

        /// <summary>
        /// 翻译余量排行
        /// </summary>
        public List<RankOfUseTranslate> RankOfUseTranslate { get; set; }
    }

    /// <summary>
    /// 机构消耗排行
    /// </summary>
    public class OrganizationTranslateTop
    {
        /// <summary>
        /// 机构Id
        /// </summary>
        public Guid OrganizationId { get; set; }

        /// <summary>
        /// 机构名称
        /// </summary>
        public string OrganizationName { get; set; }

        /// <summary>
        /// 翻译消费量
        /// </summary>
        public decimal TranslateCount { get; set; }
    }

    /// <summary>
    /// 用户消耗排行
    /// </summary>
    public class UserTranslateTop
    {
        /// <summary>
        /// 用户Id
        /// </summary>
        public Guid UserId { get; set; }

        /// <summary>
        /// 用户名称
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 翻译消费量
        /// </summary>
        public decimal TranslateCount { get; set; }
    }

    /// <summary>
    /// 翻译余量排行
    /// </summary>
    public class RankOfUseTranslate
    {
        /// <summary>
        /// 用户Id
        /// </summary>
        public Guid UserId { get; set; }

        /// <summary>
        /// 用户名称
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 翻译余量
        /// </summary>
        public int TranslateCount { get; set; }
    }
}

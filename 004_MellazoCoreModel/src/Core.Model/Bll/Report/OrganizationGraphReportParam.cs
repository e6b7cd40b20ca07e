using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Core.Model.Bll.Report
{
    /// <summary>
    /// 组织图形统计
    /// </summary>
    public class OrganizationGraphReportParam : GraphReportParam
    {
        /// <summary>
        /// 组织Id
        /// </summary>
        public Guid? OrganizationId { get; set; }
        /// <summary>
        /// 用户Id
        /// </summary>
        public Guid? UserId { get; set; }

        /// <summary>
        /// Day is the 0 member, so an unset mode holds Day. Hour is declared last even though it is
        /// the finest grain, so its stored number is 3.
        /// </summary>
        public DateMode DateMode { get; set; }
    }

    /// <summary>
    /// 平台基本信息
    /// </summary>
    public class OrganizationGraphReportResult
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
        /// 用户消耗排行
        /// </summary>
        public List<UserTranslateTop> UserTranslateTop { get; set; }

        /// <summary>
        /// 语言方向耗费
        /// </summary>
        public List<LanguageTop> LanguageTop { get; set; }

        /// <summary>
        /// 翻译趋势
        /// </summary>
        public List<TranslateTrend> TranslateTrend { get; set; }
    }

    /// <summary>
    /// 组织结构图形统计参数
    /// </summary>
    public class OrgGraphReportParam
    {
        /// <summary>
        /// 选中的操作人。为null时为全部。
        /// </summary>
        public Guid? OptId { get; set; }

        /// <summary>
        /// 组织id
        /// </summary>
        public Guid OrgId { get; set; }

        /// <summary>
        /// 日期开始
        /// </summary>
        public DateTimeOffset StartDate { get; set; }

        /// <summary>
        /// 日期结束
        /// </summary>
        public DateTimeOffset EndDate { get; set; }
    }


    /// <summary>
    /// 组织结构图形统计结果
    /// </summary>
    public class OrgGraphReportResult
    {
        /// <summary>
        /// 主图
        /// </summary>
        public IList<OrgGraphReportMain> Main { get; set; }
        /// <summary>
        /// 成员排序图
        /// </summary>
        public IList<OrgGraphReportUserTop> UserTop { get; set; }
        /// <summary>
        /// 源文件语言Top10
        /// </summary>
        public IList<OrgGraphReportLanguageTop> LanguageTop { get; set; }
    }

    /// <summary>
    /// 主图
    /// </summary>
    public class OrgGraphReportMain
    {
        /// <summary>
        /// 主形状图横坐标。
        /// 日格式 YYYY-MM-DD
        /// 月格式 YYYY-MM
        /// 年格式 YYYY
        /// 小时格式 YYYY-MM-DD HH时
        /// </summary>
        public string CreateTime { get; set; }

        /// <summary>
        ///  翻译消费量
        /// </summary>
        public int ConsumeWordsCount { get; set; }
    }

    /// <summary>
    /// 成员排序图
    /// </summary>
    public class OrgGraphReportUserTop
    {
        /// <summary>
        /// Carries only the id, with no user name, unlike UserTranslateTop.
        /// </summary>
        public Guid UserId { get; set; }

        public int ConsumeWordsCount { get; set; }
    }

    /// <summary>
    /// 源文件语言Top10
    /// </summary>
    public class OrgGraphReportLanguageTop
    {
        /// <summary>
        /// 源语言
        /// </summary>
        public LanguageType SrcLanguage { get; set; }
        /// <summary>
        /// 目标语言
        /// </summary>
        public LanguageType TgtLanguage { get; set; }
        /// <summary>
        /// 消耗量
        /// </summary>
        public int ConsumeWordsCount { get; set; }

        /// <summary>
        /// 语言方向描述
        /// </summary>
        public string LangDirecDesc
        {
            get
            {
                // Same rule as FileTranslateDetailResult.LangDirecDesc, but joined with "=>". "无"
                // appears only when SrcLanguage is explicitly undefined. An unset SrcLanguage is
                // zs and still gets a description.
                return SrcLanguage != LanguageType.undefined ? SrcLanguage.GetDescription(true) + "=>" + TgtLanguage.GetDescription(true) : "无";
            }
        }
    }

    /// <summary>
    /// Base of the graph parameter classes. Unset dates stay DateTimeOffset.MinValue, so callers
    /// need to set both.
    /// </summary>
    public class GraphReportParam
    {
        public DateTimeOffset StartDate { get; set; }

        public DateTimeOffset EndDate { get; set; }
    }
}

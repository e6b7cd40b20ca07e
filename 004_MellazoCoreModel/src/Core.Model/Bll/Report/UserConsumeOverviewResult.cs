using System;

namespace Core.Model.Bll.Report
{
    /// <summary>
    /// The two time fields are strings, so any date formatting happens before this object is
    /// filled. Sorting them compares text, not dates.
    /// </summary>
    public class UserConsumeOverviewResult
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
        /// 消费字数
        /// </summary>
        public int ConsumWordsCount { get; set; }

        /// <summary>
        /// 最近使用翻译时间
        /// </summary>
        public string RecentUseOfTranslationTime { get; set; }

        /// <summary>
        /// 激活账户时间
        /// </summary>
        public string ActiveTheAccountTime { get; set; }
    }
}

using System;

namespace Core.Model
{
    /// <summary>
    /// Describes a words balance change for one user in one organization. DateDue and ConsumptionId
    /// may be left null.
    /// </summary>
    public class WordsBookParameter
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        public Guid UserId { get; set; }

        /// <summary>
        /// 组织ID
        /// </summary>
        public Guid OrganizationId { get; set; }

        /// <summary>
        /// 变更词数
        /// </summary>
        public int ChangeWordsCount { get; set; }

        /// <summary>
        /// 剩余词数
        /// </summary>
        public int RemainWords { get; set; }
        
        /// <summary>
        /// 剩余页数
        /// </summary>
        public int RemainPdfPages { get; set; }

        /// <summary>
        /// 到期时间
        /// </summary>
        public DateTimeOffset? DateDue { get; set; }

        /// <summary>
        /// 外键ID
        /// </summary>
        public long? ConsumptionId { get; set; }

        public string Remark { get; set; }

        /// <summary>
        /// Third-party user fields are plain strings with no format check here.
        /// </summary>
        public string ThirdUserId { get; set; }
        public string ThirdUserName { get; set; }
    }
}

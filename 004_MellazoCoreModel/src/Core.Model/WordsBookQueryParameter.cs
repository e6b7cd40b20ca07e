using System;

namespace Core.Model
{
    /// <summary>
    /// Every criterion is nullable, so any of them can be left unset.
    /// </summary>
    public class WordsBookQueryParameter
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        public Guid? UserId { get; set; }

        /// <summary>
        /// 组织ID
        /// </summary>
        public Guid? OrganizationId { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTimeOffset? StartTime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTimeOffset? EndTime { get; set; }

        public ConsumptionType? ConsumptionType { get; set; }
    }
}

using System;

namespace Core.ClientService.Model
{
    /// <summary>
    /// 用户剩余字数
    /// </summary>
    [Serializable]
    public class UserWord
    {
        public long RemainWords { get; set; }

        /// <summary>
        /// 到期日
        /// </summary>
        public DateTime? DateDue { get; set; }
    }
}

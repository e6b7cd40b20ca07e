using System;

namespace Core.ClientService.Model
{
    /// <summary>
    /// 领域类型项
    /// </summary>
    [Serializable]
    public class DomainTypeItem
    {
        /// <summary>
        /// Core.Model.DomainType的值
        /// </summary>
        public int EnumValue { get; set; }

        /// <summary>
        /// Renaming these auto-properties changes their serialized backing-field names.
        /// </summary>
        public string Code { get; set; }

        public string Content { get; set; }
    }
}

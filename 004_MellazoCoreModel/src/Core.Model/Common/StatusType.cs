using Newtonsoft.Json;
using System;

namespace Core.Model.Common
{
    /// <summary>
    /// 状态类型
    /// </summary>
    [System.Serializable]
    public enum StatusType
    {
        /// <summary>
        /// 已停用
        /// </summary>
        Disabled = 0,

        /// <summary>
        /// 可用
        /// </summary>
        Available = 1,

        /// <summary>
        /// 已删除
        /// </summary>
        Deleted = 2,

        /// <summary>
        /// 已停用修改状态
        /// </summary>
        DisabledUpdate = 3
    }
}

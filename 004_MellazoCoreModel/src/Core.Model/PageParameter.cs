using System;

namespace Core.Model
{
    /// <summary>
    /// 分页参数
    /// </summary>
    [Serializable]
    public class PageParameter
    {
    }
}

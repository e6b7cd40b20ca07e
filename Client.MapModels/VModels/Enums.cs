/*
 * Date filter kinds for searches and a placeholder notification kind.
 */
namespace Client.MapModels
{
    /// <summary>
    /// 日期筛选类型
    /// </summary>
    public enum MemoryDateType
    {
        All,
        Today,
        Rencent7,
        Custom,
        Custome2,
        /// <summary>
        /// Alias of All, sharing its value 0.
        /// </summary>
        AllTime = All,
        /// <summary>
        /// Alias of Rencent7, sharing its value 2.
        /// </summary>
        Last7 = Rencent7
    }

    public enum NotifyType
    {
        None
    }
}

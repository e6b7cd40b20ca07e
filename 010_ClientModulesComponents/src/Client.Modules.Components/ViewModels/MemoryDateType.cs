namespace Client.Modules.Components.ViewModels
{
    /// <summary>
    /// 记忆库查询的日期范围
    /// </summary>
    public enum MemoryDateType
    {
        /// <summary>
        /// Date range choice for memory queries. Custom is the only member not named after a fixed
        /// range.
        /// </summary>
        All,
        Rencent7,
        Custom
    }
}

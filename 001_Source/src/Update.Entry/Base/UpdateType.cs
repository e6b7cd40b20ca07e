namespace Update.Entry.Base
{
    /// <summary>
    /// 升级的产品类型
    /// </summary>
    public enum UpdateType
    {
        /// <summary>
        /// Selects which argument layout ToNewUpdate and ToUpdate pass to the updater.
        /// </summary>
        TELBEZO,
        DrariniaConverter,
        SandGlass
    }
}

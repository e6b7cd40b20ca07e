using System;

namespace Lib.Update.DataContract
{
    /// <summary>
    /// 检查版本结果类
    /// </summary>
    [Serializable]
    public class CheckVersionResult
    {
        /// <summary>
        /// 客户端是否需要更新
        /// </summary>
        public bool NeedUpdate { get; set; }

        /// <summary>
        /// 最新版本号
        /// </summary>
        public Version NewVersion { set; get; }
    }
}

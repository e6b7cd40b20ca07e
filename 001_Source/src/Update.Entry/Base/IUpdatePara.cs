using System;

namespace Update.Entry.Base
{
    /// <summary>
    /// 升级参数
    /// </summary>
    public interface IUpdatePara
    {
        /// <summary>
        /// Shared by UpdateParaModel and UpdateEntryParas so both carry the same server settings.
        /// </summary>
        Version Version { get; set; }
        string Server { get; set; }
        string Tag { get; set; }
        int Port { get; set; }
        string UpdateName { get; set; }
        string UILang { get; set; }
    }
}

using System;
using Core.Model;

namespace Core.ClientService.DataContract
{
    /// <summary>
    /// 客户端登录结果
    /// </summary>
    [Serializable]
    public class ClientLoginResult
    {
        /// <summary>
        /// Session会话Id
        /// </summary>
        public string SessionId { get; set; }

        /// <summary>
        /// 机构类型
        /// </summary>
        public OrgType CompanyType { get; set; }

        /// <summary>
        /// 登录结果类型
        /// </summary>
        public LoginOkType Type { get; set; }
        /// <summary>
        /// Logo as raw bytes; nothing here sets it, so it stays null unless the sender fills it in.
        /// </summary>
        public byte[] Logo { get; set; }
    }
}

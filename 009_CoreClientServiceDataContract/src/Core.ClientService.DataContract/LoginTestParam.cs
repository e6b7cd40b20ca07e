using NetRpc;
using System;
using Core.Model;

namespace Core.ClientService.DataContract
{
    /// <summary>
    /// 用户登录参数
    /// </summary>
    [Serializable]
    public class LoginTestParam
    {
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// APP名
        /// </summary>
        public LoginApp App { get; set; }

        /// <summary>
        /// 密匙Id
        /// </summary>
        public DomainType DomainType { get; set; }

        /// <summary>
        /// UI语言缩写
        /// </summary>
        [Example("zh-CN")] 
        public string TwoLetterISOLanguageName { get; set; }
    }
}

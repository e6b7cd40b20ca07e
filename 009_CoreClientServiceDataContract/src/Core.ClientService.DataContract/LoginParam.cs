/*
 * A serializable login request with credentials, app, optional domain, dongle data, machine code
 * and UI language code.
 */
using System;
using Core.Model;

namespace Core.ClientService.DataContract
{
    /// <summary>
    /// 用户登录参数
    /// </summary>
    [Serializable]
    public class LoginParam
    {
        public string UserName { get; set; }

        public string Password { get; set; }

        public LoginApp App { get; set; }

        public DomainType? DomainType { get; set; }

        /// <summary>
        /// 加密狗加密数据
        /// </summary>
        public byte[] DongleEncrypted { get; set; }

        public MachineCode MachineCode { get; set; }

        public string TwoLetterIsoLanguageName { get; set; }

        /// <summary>
        /// Password, DongleEncrypted and TwoLetterIsoLanguageName are left out of this text; a null
        /// DomainType prints as empty.
        /// </summary>
        public override string ToString()
        {
            return $"{nameof(UserName)}:{UserName}, {nameof(App)}:{App}, {nameof(DomainType)}:{DomainType}, {nameof(MachineCode)}:{MachineCode}";
        }
    }
}

/*
 * Serializable result giving a session id, key type, dongle token and dongle password, built
 * either in one constructor call or property by property.
 */
using System;
using Core.Model;

namespace Core.ClientService.DataContract
{
    /// <summary>
    /// 用户密匙类型
    /// </summary>
    [Serializable]
    public class UserTypeResult
    {
        /// <summary>
        /// Copies all four arguments into the properties without checking them, so null strings
        /// stay null.
        /// </summary>
        public UserTypeResult(Guid sessionId, UserEncryptionType type, string dongleToken, string dongleUserPassword)
        {
            SessionId = sessionId;
            Type = type;
            DongleToken = dongleToken;
            DongleUserPassword = dongleUserPassword;
        }

        /// <summary>
        /// Leaves SessionId as Guid.Empty and the other properties at their defaults until setters
        /// fill them.
        /// </summary>
        public UserTypeResult()
        {
        }

        /// <summary>
        /// Session会话Id
        /// </summary>
        public Guid SessionId { get; set; }
        /// <summary>
        /// 密匙类型
        /// </summary>
        public UserEncryptionType Type { get; set; }
        /// <summary>
        /// 加密狗唯一标识
        /// </summary>
        public string DongleToken { get; set; }
        public string DongleUserPassword { get; set; }
    }
}

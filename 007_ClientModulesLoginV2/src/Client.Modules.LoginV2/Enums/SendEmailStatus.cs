/*
 * Lifecycle states of one share email, from not prepared through sending to its outcome.
 */
namespace Client.Modules.LoginV2.Enums
{
    /// <summary>
    /// 分享译文邮件的发送状态
    /// </summary>
    public enum SendEmailStatus
    {
        None,
        Ready,
        Sending,
        Successed,
        Failed
    }
}

/*
 * Kind of prompt window: plain message, confirmation, or OK/Cancel.
 */
namespace Client.Common.Base
{
    /// <summary>
    /// 提示窗的类型
    /// </summary>
    public enum MessageType
    {
        Normal,
        Confirm,
        OkCancel,
    }
}

using System.ServiceModel;

namespace Lib.Update.DataContract
{
    /// <summary>
    /// 消息主体-标记器
    /// </summary>
    [MessageContract]
    public class Tag
    {
        /// <summary>
        /// Sent in the body; WCF uses the parameterless constructor to rebuild Tag on receipt.
        /// </summary>
        [MessageBodyMember] public string Value { set; get; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public Tag()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public Tag(string value)
        {
            Value = value;
        }
    }
}

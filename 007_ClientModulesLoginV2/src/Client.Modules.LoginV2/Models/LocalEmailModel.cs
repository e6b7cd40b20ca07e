/*
 * Plain settable record of one locally saved share email; every field, Time included, is a string
 * with no validation or formatting.
 */
namespace Client.Modules.LoginV2.Models
{
    /// <summary>
    /// 本地保存的分享邮件记录
    /// </summary>
    public class LocalEmailModel
    {
        public string UserName { get; set; }

        public string Email { get; set; }

        public string Time { get; set; }

        public string FilePath { get; set; }

        public string SourceCode { get; set; }

        public string TargetCode { get; set; }
    }
}

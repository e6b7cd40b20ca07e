/*
 * Declares the update service's two WCF operations: a version check and a file download selected
 * by a tag.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading.Tasks;

namespace Lib.Update.DataContract
{
    /// <summary>
    /// DownLoadAsync returns a message contract, so WCF requires its parameter to be one too; hence
    /// Tag rather than a plain string.
    /// </summary>
    [ServiceContract]
    public interface IUpdateService
    {
        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="tag">交互信息</param>
        [OperationContract]
        Task<DownLoadResult> DownLoadAsync(Tag tag);

        /// <summary>
        /// 检查系统版本
        /// </summary>
        /// <param name="tag">交互TAG</param>
        /// <param name="currVer">当前系统版本</param>
        [OperationContract]
        Task<CheckVersionResult> CheckVersionAsync(Version currVer,string tag);
    }
}

using System.Threading.Tasks;

namespace ChatUrlClient
{
    /// <summary>
    /// CreateChatUrlAsync completes with the created chat/?url= address as a string.
    /// </summary>
    public interface IAppService
    {
        /// <summary>
        /// 创建 chat/?url=
        /// </summary>
        /// <returns></returns>
        Task<string> CreateChatUrlAsync();
    }
}

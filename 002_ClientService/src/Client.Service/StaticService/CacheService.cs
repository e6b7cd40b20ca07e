/*
 * Holds one static, replaceable CurrentInfo shared by all code in the process.
 */
namespace Client.Service.StaticService
{
    public class CacheService
    {
        public static CurrentInfo Current { get; set; } = new CurrentInfo();
    }
}

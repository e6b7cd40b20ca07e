/*
 * Release-region enum whose codes CN, KOR and KR alias China (0) and Korea (1), plus a static
 * region setting that starts at China.
 */
namespace Client.Basic
{
    /// <summary>
    /// 发行地区
    /// </summary>
    public enum CountryRegion
    {
        China,
        CN = China,
        Korea,
        KOR = Korea,
        KR = Korea,
        Singapore,
        Other,
    }

    public class CountryBase
    {
        public static CountryRegion CountryRegion { get; set; } = CountryRegion.China;
    }
}

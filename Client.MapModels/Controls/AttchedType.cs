/*
 * Indicator styles, valued 0 for Snow through 4 for Sun.
 */
namespace Client.MapModels
{
    /// <summary>
    /// 菜单指示器的样式
    /// </summary>
    public enum AttchedType
    {
        Snow,
        Five,
        sgFire,
        Fire,
        Sun
    }
}

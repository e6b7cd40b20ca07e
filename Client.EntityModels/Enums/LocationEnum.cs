/*
 * Start locations: the center, the four corners, and LeftBottom.
 */
namespace Client.EntityModels.Enums
{
    /// <summary>
    /// 启动位置
    /// </summary>
    public enum LocationEnum
    {
        Center,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        LeftBottom,
    }
}

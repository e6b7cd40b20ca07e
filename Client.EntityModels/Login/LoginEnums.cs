namespace Client.EntityModels.Login
{
    /// <summary>
    /// 动画效果
    /// </summary>
    public enum EffectType
    {
        None,
        Normal,
        NormalColorChange,
        FadeIn,
    }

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

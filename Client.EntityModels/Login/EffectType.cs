/*
 * Animation effect choices: None, Normal, NormalColorChange and FadeIn.
 */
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
}

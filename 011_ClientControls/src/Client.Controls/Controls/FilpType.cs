namespace Client.Controls.Controls
{
    /// <summary>
    /// 翻转方向
    /// </summary>
    public enum FilpType
    {
        ToFront,
        ToBack
    }
}

namespace Client.Controls.Triggers
{
    /// <summary>
    /// 弹出窗口的模式
    /// </summary>
    public enum WindowMode
    {
        All
    }
}

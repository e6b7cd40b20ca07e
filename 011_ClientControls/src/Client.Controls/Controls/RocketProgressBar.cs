namespace Client.Controls.Controls
{
    /// <summary>
    /// 登录进度条
    /// </summary>
    public class RocketProgressBar : System.Windows.Controls.ProgressBar
    {
    }
}

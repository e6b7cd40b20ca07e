/*
 * Plain user settings: login name, password and remember flag, export path, start location and
 * four on/off switches; unlike UserConfiguration it is not marked [Serializable].
 */
using Client.EntityModels.Enums;

namespace Client.EntityModels.Login
{
    /// <summary>
    /// 用户设置
    /// </summary>
    public class UserConfig
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool IsRemembered { get; set; }
        public string ExportPath { get; set; }
        public LocationEnum Location { get; set; }
        public bool IsDoubleLang { get; set; }
        public bool IsBeforePagrah { get; set; }
        public bool EnableAni { get; set; }
        public bool EnableImage { get; set; }
    }
}

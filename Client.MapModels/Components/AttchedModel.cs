/*
 * Pairs a display name with one AttchedType indicator style.
 */
namespace Client.MapModels
{
    /// <summary>
    /// 菜单指示器样式的选项
    /// </summary>
    public class AttchedModel
    {
        public string Name { get; set; }

        public AttchedType AttchedType { get; set; }
    }
}

/*
 * Plain stored form of a theme: its name, whether it is chosen, and its list of palettes, with no
 * change notification.
 */
using Client.EntityModels.Login;
using System.Collections.Generic;

namespace Client.MapModels
{
    /// <summary>
    /// 主题与其配色（本地存储）
    /// </summary>
    public class StyleToColor
    {
        public string StyleName { get; set; }

        public bool IsChecked { get; set; }

        public List<PaletteModel> ColorNames { get; set; }
    }
}

/*
 * Two plain models: a palette entry with name, path, core color and checked and custom flags, and
 * a name-value pair for a brush.
 */
namespace Client.EntityModels.Login
{
    public class PaletteModel
    {
        public string Name { get; set; }
        public string Path { get; set; }
        public string CoreColor { get; set; }
        public bool IsChecked { get; set; }
        public bool IsCustom { get; set; }
    }

    public class BrushModel
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}

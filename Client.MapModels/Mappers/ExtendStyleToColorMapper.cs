/*
 * Converts a theme and its palette list between the stored StyleToColor entity and the bindable
 * StyleToColorVModel, building new palette objects field by field in each direction.
 */
using Client.EntityModels.Login;
using System.Linq;

namespace Client.MapModels
{
    public static class ExtendStyleToColorMapper
    {
        public static StyleToColorVModel MapEntityToVModel(StyleToColor entity)
        {
            if (entity == null) return null;
            // ColorNames is rebuilt as a new list of new items, so edits to the result do not
            // touch the source palettes; a null list stays null rather than becoming empty.
            return new StyleToColorVModel
            {
                StyleName = entity.StyleName,
                IsChecked = entity.IsChecked,
                ColorNames = entity.ColorNames?.Select(T => new PaletteModelVModel { Name = T.Name, Path = T.Path, CoreColor = T.CoreColor, IsChecked = T.IsChecked, IsCustom = T.IsCustom }).ToList()
            };
        }

        public static StyleToColor MapVmodelToEntity(StyleToColorVModel vmodel)
        {
            if (vmodel == null) return null;
            return new StyleToColor
            {
                StyleName = vmodel.StyleName,
                IsChecked = vmodel.IsChecked,
                ColorNames = vmodel.ColorNames?.Select(T => new PaletteModel { Name = T.Name, Path = T.Path, CoreColor = T.CoreColor, IsChecked = T.IsChecked, IsCustom = T.IsCustom }).ToList()
            };
        }
    }
}

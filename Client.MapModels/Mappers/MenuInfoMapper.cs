/*
 * Converts a menu tree between MenuInfo entities and MenuInfoVModel nodes, recursing through Items
 * so every child level is mapped; a null node maps to null.
 */
using Client.EntityModels.Menu;
using System.Collections.ObjectModel;
using System.Linq;

namespace Client.MapModels
{
    public static class MenuInfoMapper
    {
        public static MenuInfoVModel MapEntityToVModel(MenuInfo entity)
        {
            if (entity == null) return null;
            // HasChildren is computed from the entity rather than copied: null or empty Items
            // gives false, and null Items still yields an empty ObservableCollection, so bound
            // views get a collection.
            return new MenuInfoVModel
            {
                ID = entity.ID,
                Tag = entity.Tag,
                Header = entity.Header,
                Name = entity.Name,
                ImgUrl = entity.ImgUrl,
                IsChecked = entity.IsChecked,
                IsTop = entity.IsTop,
                HasChildren = entity.Items != null && entity.Items.Count != 0,
                ActionCommand = entity.ActionCommand,
                Items = new ObservableCollection<MenuInfoVModel>((entity.Items ?? Enumerable.Empty<MenuInfo>()).Select(MapEntityToVModel))
            };
        }

        public static MenuInfo MapVmodelToEntity(MenuInfoVModel vmodel)
        {
            if (vmodel == null) return null;
            // Disabled, IsNotTargetExists and HasChildren are not written back; null Items becomes
            // an empty list, and a null child maps to a null entry rather than being skipped.
            return new MenuInfo
            {
                ID = vmodel.ID,
                Tag = vmodel.Tag,
                Header = vmodel.Header,
                Name = vmodel.Name,
                ImgUrl = vmodel.ImgUrl,
                IsChecked = vmodel.IsChecked,
                IsTop = vmodel.IsTop,
                ActionCommand = vmodel.ActionCommand,
                Items = (vmodel.Items ?? new ObservableCollection<MenuInfoVModel>()).Select(MapVmodelToEntity).ToList()
            };
        }
    }
}

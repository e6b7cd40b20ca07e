/*
 * Opens the translated file whose path is cached and updates a user's saved theme and palette
 * choice. Both open methods act only when the cached path is non-empty and the file exists, and
 * differ in the flag passed to the local service. The theme methods load the style list for the
 * lowercased user name and domain type, change which entries are checked, and save the whole list
 * back.
 */
using Client.Common.ViewModel;
using Client.MapModels;
using Client.Service.StaticService;
using Client.Service.WcfService;
using Prism.Events;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using EntityModels = Client.EntityModels;

namespace Client.Modules.LoginV2.ViewModels
{
    public partial class LoginViewModel : ViewModelBase
    {
        /// <summary>
        ///     打开转换文件
        /// </summary>
        public void OpenTransDir()
        {
            if (!string.IsNullOrEmpty(CacheService.Current.TransFileName) && File.Exists(CacheService.Current.TransFileName))
            {
                LocalClientService.OpenTransletedFile(CacheService.Current.TransFileName, true);
            }
        }

        public void OpenTransFile()
        {
            // Clears the file flag and removes the "opentranslatefile" menu entry before opening,
            // so this happens even when the file is missing.
            IsHasFile = false;
            if (Menus.FirstOrDefault(X => X.Tag.ToString() == "opentranslatefile") != null)
            {
                MenuInfoVModel obj = Menus.First(X => X.Tag.ToString() == "opentranslatefile");
                obj.ActionCommand = null;
                Menus.Remove(obj);
            }
            if (!string.IsNullOrEmpty(CacheService.Current.TransFileName) && File.Exists(CacheService.Current.TransFileName))
            {
                LocalClientService.OpenTransletedFile(CacheService.Current.TransFileName, false);
            }
        }

        private void UpdateThemeColor(string themeName, string colorName)
        {
            List<StyleToColor> colors = LocalClientService.GetCurrentThemeColors(UserInfo.UserName.ToLower(), CacheService.Current.DomainType).Select(t => t.MapVmodelToEntity()).ToList();
            // Palette of the currently checked style; the list object is edited in place, so the
            // changes are saved with colors.
            List<EntityModels.Login.PaletteModel> orginalColors = colors.FirstOrDefault(t => t.IsChecked).ColorNames;
            orginalColors.ForEach(T => T.IsChecked = false);
            // If no palette entry matches colorName, every entry stays unchecked when saved.
            if (orginalColors.FirstOrDefault(T => T.Name == colorName) != null)
            {
                orginalColors.FirstOrDefault(T => T.Name == colorName).IsChecked = true;
            }
            this.LocalClientService.SetThemeColors(UserInfo.UserName.ToLower(), CacheService.Current.DomainType, colors.ToList());
        }

        private string UpdateUserTheme(string themeName)
        {
            List<StyleToColor> colors = LocalClientService.GetCurrentThemeColors(UserInfo.UserName.ToLower(), CacheService.Current.DomainType).Select(t => t.MapVmodelToEntity()).ToList();
            colors.FirstOrDefault(T => T.IsChecked).ColorNames.ForEach(T => T.IsChecked = false);
            colors.FirstOrDefault(T => T.IsChecked).IsChecked = false;
            colors.FirstOrDefault(T => T.StyleName == themeName).IsChecked = true;
            // Checks the palette entry named after the domain type's string form, so the returned
            // name always equals DomainType.ToString().
            colors.FirstOrDefault(T => T.StyleName == themeName).ColorNames.FirstOrDefault(t => t.Name == CacheService.Current.DomainType.ToString()).IsChecked = true;
            LocalClientService.SetThemeColors(UserInfo.UserName.ToLower(), CacheService.Current.DomainType, colors.ToList());
            return colors.FirstOrDefault(T => T.StyleName == themeName).ColorNames.FirstOrDefault(t => t.Name == CacheService.Current.DomainType.ToString()).Name;
        }
    }
}

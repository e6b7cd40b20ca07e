/*
 * Serializable, possibly nested menu item carrying display data, a Tag and a command.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Client.EntityModels.Menu
{
    /// <summary>
    /// 菜单项
    /// </summary>
    [Serializable]
    public partial class MenuInfo
    {
        public object Tag { get; set; }

        public string Header { get; set; }

        public string Name { get; set; }

        public string ImgUrl { get; set; }

        public bool IsChecked { get; set; }

        public bool IsTop { get; set; }

        public List<MenuInfo> Items { get; set; }

        /// <summary>
        /// NonSerialized applies only to fields, so the command has an explicit field; serializing
        /// skips it and a deserialized copy has a null ActionCommand.
        /// </summary>
        [NonSerialized]
        private ICommand _ActionCommand;

        public ICommand ActionCommand { get => _ActionCommand; set => _ActionCommand = value; }
    }
}

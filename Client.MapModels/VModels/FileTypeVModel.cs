/*
 * Bindable file-type filter option with a display name, image path, file type value, a Tag string
 * and a checked flag, each notifying through Prism's SetProperty.
 */
using Prism.Mvvm;

namespace Client.MapModels
{
    /// <summary>
    /// 文件类型筛选项
    /// </summary>
    public class FileTypeVModel : BindableBase
    {
        private string _Name;
        public string Name { get { return _Name; } set { SetProperty(ref _Name, value); } }

        private string _ImgPath;
        public string ImgPath { get { return _ImgPath; } set { SetProperty(ref _ImgPath, value); } }

        private string _FileType;
        public string FileType { get { return _FileType; } set { SetProperty(ref _FileType, value); } }

        /// <summary>
        /// Tag is a string here, unlike the object-typed Tag on MenuInfoVModel.
        /// </summary>
        private string _Tag;
        public string Tag { get { return _Tag; } set { SetProperty(ref _Tag, value); } }

        private bool _IsChecked;
        public bool IsChecked { get { return _IsChecked; } set { SetProperty(ref _IsChecked, value); } }
    }
}

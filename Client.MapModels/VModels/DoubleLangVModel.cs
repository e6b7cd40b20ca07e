/*
 * One selectable bilingual-display option for a list: the DoubleLangEnum value it stands for, its
 * display Name and whether it is checked, all raising change notifications through Prism's
 * SetProperty.
 */
using Client.EntityModels.Login;
using Prism.Mvvm;

namespace Client.MapModels
{
    /// <summary>
    /// 双语对照项
    /// </summary>
    public class DoubleLangVModel : BindableBase
    {
        private DoubleLangEnum _DoubleLangEnum;
        public DoubleLangEnum DoubleLangEnum { get { return _DoubleLangEnum; } set { SetProperty(ref _DoubleLangEnum, value); } }

        private string _Name;
        public string Name { get { return _Name; } set { SetProperty(ref _Name, value); } }

        private bool _IsChecked;
        public bool IsChecked { get { return _IsChecked; } set { SetProperty(ref _IsChecked, value); } }
    }
}

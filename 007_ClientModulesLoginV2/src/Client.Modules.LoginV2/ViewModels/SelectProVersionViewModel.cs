/*
 * Holds the list of domain versions shown after login and the current choice. Init copies each
 * DomainTypeItem into a ProVersionModel keyed by its list position. It then selects the entry
 * whose Code equals selectedCode, falling back to the first entry.
 */
using Client.Common.ViewModel;
using Client.MapModels;
using Core.ClientService.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Client.Modules.LoginV2.ViewModels
{
    /// <summary>
    /// 专业版可选的领域版本
    /// </summary>
    public class ProVersionModel
    {
        public int EnumValue { get; set; }

        public string Code { get; set; }

        public string Content { get; set; }
    }

    /// <summary>
    /// 登录后选择专业版的领域版本
    /// </summary>
    public class SelectProVersionViewModel : ViewModelBase
    {
        private ObservableCollection<KeyValueModel<int, ProVersionModel>> _GridModels;

        private KeyValueModel<int, ProVersionModel> _CurrentGridModel;

        /// <summary>
        /// Init never sets this flag; callers assign it.
        /// </summary>
        private bool _IsChangedWithServer;

        public ObservableCollection<KeyValueModel<int, ProVersionModel>> GridModels { get { return _GridModels; } set { _GridModels = value; RaisePropertyChanged("GridModels"); } }

        public KeyValueModel<int, ProVersionModel> CurrentGridModel { get { return _CurrentGridModel; } set { _CurrentGridModel = value; RaisePropertyChanged("CurrentGridModel"); } }

        /// <summary>
        /// 服务器的版本列表与上次不同；回传时表示下次登录仍要选择
        /// </summary>
        public bool IsChangedWithServer { get { return _IsChangedWithServer; } set { _IsChangedWithServer = value; RaisePropertyChanged("IsChangedWithServer"); } }

        public void Init(List<DomainTypeItem> domainTypes, string selectedCode)
        {
            // Each call replaces the collection instance, so bindings receive a new GridModels
            // rather than edited items; a null domainTypes throws from Select.
            GridModels = new ObservableCollection<KeyValueModel<int, ProVersionModel>>(domainTypes.Select((item, index) =>
                new KeyValueModel<int, ProVersionModel>(index, new ProVersionModel { EnumValue = item.EnumValue, Code = item.Code, Content = item.Content })));
            // Code comparison is exact and case-sensitive; with no match the first entry is
            // chosen, and an empty list leaves CurrentGridModel null.
            CurrentGridModel = GridModels.FirstOrDefault(x => x.Value.Code == selectedCode) ?? GridModels.FirstOrDefault();
        }
    }
}

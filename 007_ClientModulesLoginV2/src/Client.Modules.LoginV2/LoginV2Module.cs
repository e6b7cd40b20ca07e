/*
 * Prism module that, on initialization, registers the login view with the login region and the
 * corner and list notification views with the small and big notification regions, so each view is
 * created when its region appears.
 */
using Prism.Regions;

namespace Client.Modules.LoginV2
{
    public class LoginV2Module : Prism.Modularity.IModule
    {
        IRegionManager _regionManager;

        public LoginV2Module(RegionManager regionManager)
        {
            _regionManager = regionManager;
        }

        // 初始化模块，在模块被加载时执行
        public void Initialize()
        {
            // 注册视图
            _regionManager.RegisterViewWithRegion("LoginRegion", typeof(Client.Modules.LoginV2.Views.Login));
            _regionManager.RegisterViewWithRegion("SmallNotifyRegion", typeof(Client.Modules.LoginV2.Views.NotifyCornerView));
            _regionManager.RegisterViewWithRegion("BigNotifyRegion", typeof(Client.Modules.LoginV2.Views.NotifyListView));
        }
    }
}

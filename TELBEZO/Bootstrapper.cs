/*
 * Prism bootstrapper that creates Shell as the main window and registers LoginV2Module as the only
 * module in the catalog.
 */
using Client.Modules.LoginV2;
using System.Windows;

namespace TELBEZO
{
    public class Bootstrapper : Prism.Bootstrapper
    {
        protected override DependencyObject CreateShell()
        {
            return new Shell();
        }

        protected override void ConfigureModuleCatalog()
        {
            ModuleCatalog.AddModule(typeof(LoginV2Module));
        }
    }
}

// Stand-in for Prism 6's bootstrapper (Prism): makes the region manager, creates and shows the shell, initialises the catalog's modules.
using System;
using System.Linq;
using System.Windows;
using Prism.Modularity;
using Prism.Regions;

namespace Prism
{
    public abstract class Bootstrapper
    {
        protected DependencyObject Shell { get; set; }

        protected ModuleCatalog ModuleCatalog { get; set; }

        protected RegionManager RegionManager { get; set; }

        public void Run()
        {
            ModuleCatalog = CreateModuleCatalog();
            ConfigureModuleCatalog();
            RegionManager = new RegionManager();
            Shell = CreateShell();
            if (Shell != null)
            {
                InitializeShell();
            }
            InitializeModules();
        }

        protected abstract DependencyObject CreateShell();

        protected virtual ModuleCatalog CreateModuleCatalog()
        {
            return new ModuleCatalog();
        }

        protected virtual void ConfigureModuleCatalog()
        {
        }

        protected virtual void InitializeShell()
        {
            if (Shell is Window window)
            {
                // Prism's base InitializeShell is empty, so showing the window is left to the
                // derived bootstrapper. This stub sets MainWindow and shows the window itself.
                Application.Current.MainWindow = window;
                window.Show();
            }
        }

        protected virtual void InitializeModules()
        {
            foreach (var moduleType in ModuleCatalog.Modules)
            {
                ((IModule)CreateModule(moduleType)).Initialize();
            }
        }

        protected virtual object CreateModule(Type moduleType)
        {
            var services = new object[] { RegionManager, ModuleCatalog };
            // Prism resolves modules through its container. This stub can only pass the region
            // manager and catalog into the longest constructor, and it throws for any other
            // parameter type.
            var constructor = moduleType.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            var arguments = constructor.GetParameters()
                .Select(p => services.FirstOrDefault(p.ParameterType.IsInstanceOfType) ?? throw new InvalidOperationException($"{moduleType.Name} needs a {p.ParameterType.Name}, which the bootstrapper does not provide."))
                .ToArray();
            return constructor.Invoke(arguments);
        }
    }
}

// Stand-in for Prism 6's modularity (Prism.Modularity): IModule and the module catalog.
using System;
using System.Collections.Generic;

namespace Prism.Modularity
{
    public interface IModule
    {
        void Initialize();
    }

    public class ModuleCatalog
    {
        private readonly List<Type> modules = new List<Type>();

        /// <summary>
        /// Lists the added types, where Prism lists ModuleInfo entries.
        /// </summary>
        public IEnumerable<Type> Modules => modules;

        public ModuleCatalog AddModule(Type moduleType)
        {
            modules.Add(moduleType);
            return this;
        }
    }
}

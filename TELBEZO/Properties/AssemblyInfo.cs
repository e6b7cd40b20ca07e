using System.Reflection;
using System.Windows;

[assembly: AssemblyTitle("TELBEZO")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

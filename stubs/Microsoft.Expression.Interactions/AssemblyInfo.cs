// Stand-in for the Blend SDK's Microsoft.Expression.Interactions assembly: maps its XAML schema to the namespaces.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/interactions", "Microsoft.Expression.Interactivity.Core")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/interactions", "Microsoft.Expression.Interactivity.Layout")]
[assembly: XmlnsPrefix("http://schemas.microsoft.com/expression/2010/interactions", "ei")]

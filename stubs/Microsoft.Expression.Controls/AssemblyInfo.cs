// Stand-in for the Blend SDK's Microsoft.Expression.Controls assembly: maps its XAML schema to the namespace.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/controls", "Microsoft.Expression.Controls")]
[assembly: XmlnsPrefix("http://schemas.microsoft.com/expression/2010/controls", "ec")]

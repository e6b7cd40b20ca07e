// Stand-in for the Blend SDK's Microsoft.Expression.Drawing assembly: maps its XAML schema to the namespace.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/drawing", "Microsoft.Expression.Media")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/drawing", "Microsoft.Expression.Shapes")]
[assembly: XmlnsPrefix("http://schemas.microsoft.com/expression/2010/drawing", "ed")]

// Stand-in for the Blend SDK's Microsoft.Expression.Interactions: maps the Blend XAML namespace to this assembly.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/interactions", "Microsoft.Expression.Interactivity.Core")]
[assembly: XmlnsPrefix("http://schemas.microsoft.com/expression/2010/interactions", "ei")]

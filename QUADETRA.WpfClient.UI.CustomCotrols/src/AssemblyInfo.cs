using System.Windows;

// 控件的默认样式在本程序集的 Themes/Generic.xaml 里
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

using System.Windows;

// Lets WPF find the styles of Themes/Generic.xaml that the controls' DefaultStyleKey names.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

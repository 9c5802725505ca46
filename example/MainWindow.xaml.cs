using System.Collections.Generic;
using System.Windows;

namespace Example
{
	public partial class MainWindow : Window
	{
		public MainWindow()
		{
			InitializeComponent();
			
			menu.itemDataList = new List<CurveMenuPanel.ItemData>();
			for (int i = 0; i < 20; i++)
			{
				menu.itemDataList.Add(new CurveMenuPanel.ItemData { id = i, caption = "Item " + i, image = "pack://application:,,,/placeholder.png" });
			}
		}
		
		/// <summary>
		/// By now the panel's and its container's templates are applied.
		/// </summary>
		private void menu_Loaded(object sender, RoutedEventArgs e)
		{
			menu.buildScreen();
		}
	}
}

using System.Windows;
using System.Windows.Controls;

using Microsoft.Win32;

namespace MusicDVD
{
	/// <summary>
	/// Interaction logic for cntrSettings.xaml
	/// </summary>
    public partial class cntrSettings : System.Windows.Controls.UserControl
    {
         /// <summary>
         /// Resolved once in the constructor; null unless the main window is a Window1, and
         /// btnOK_Click would then throw.
         /// </summary>
         private Window1 mainWindow;

		public cntrSettings()
		{
			this.InitializeComponent();
			
			// Insert code required on object creation below this point.
            mainWindow = Application.Current.MainWindow as Window1;

		}

		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
            mainWindow.ShowStart();
		}

        private void LoadSettings()
        {
        }

        private void SaveSettings()
        {
        }
	}
}

/*
 * Start menu screen: each button click calls the matching Show method on the main window. The main
 * window is fetched once at construction and then performs all view switching. This control holds
 * no state of its own beyond that reference.
 */
using System.Windows;
using System.Windows.Controls;
namespace MusicDVD 
{
    /// <summary>
    /// Interaction logic for cntrStart.xaml
    /// </summary>
    public partial class cntrStart : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Set by an "as" cast of the application's main window, so it is null if that window is
        /// not a Window1.
        /// </summary>
        private Window1 mainWindow;

        public cntrStart()
        {
            InitializeComponent();

            // Insert code required on object creation below this point.
            mainWindow = Application.Current.MainWindow as Window1;
           
        }

        private void btnAudioCD_Click(object sender, RoutedEventArgs e)
        {
            mainWindow.ShowAudioCD();
        }

        private void btnMusicDVD_Click(object sender, RoutedEventArgs e)
        {
            mainWindow.ShowMusicDVD();
        }

        private void btnMediaFile_Click(object sender, RoutedEventArgs e)
        {
            mainWindow.ShowMediaFile();
        }


        private void btnBurn_Click(object sender, RoutedEventArgs e)
        {
            mainWindow.ShowBurn();
        }

        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
            mainWindow.ShowSettings();
        }

        private void btnAbout_Click(object sender, RoutedEventArgs e)
        {
            mainWindow.ShowAbout();
        }

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            mainWindow.ShowUpdate();
        }

        /// <summary>
        /// The main window hides this button's target once a full key is registered, by collapsing
        /// btnRegister.
        /// </summary>
        private void btnRegister_Click(object sender, RoutedEventArgs e)
        {
            mainWindow.ShowRegister();
        }

        /// <summary>
        /// Opens the PSP video screen through the main window, like every other button here.
        /// </summary>
        private void btnPSPVideoFile_Click(object sender, RoutedEventArgs e)
        {
            mainWindow.ShowPSPVideo();
        }
        private void btnVideoDVD_Click(object sender, RoutedEventArgs e)
        {
            mainWindow.ShowVideoDVD();
        }      
    }
}

using System.Windows;
using System.Windows.Controls;

namespace MusicDVD
{
    /// <summary>
    /// Interaction logic for cntrNavigation.xaml
    /// </summary>
    public partial class cntrNavigation : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Window1 uses btnOpenStart.IsEnabled as the registration lock; this control only
        /// shows or hides that button.
        /// </summary>
        private Window1 mainWindow;

        public cntrNavigation()
        {
            this.InitializeComponent();

            // Insert code required on object creation below this point.
            mainWindow = Application.Current.MainWindow as Window1;
        }

        private void btnOpenStart_Click(object sender, RoutedEventArgs e)
        {
            mainWindow.ShowStart();
        }

        /// <summary>
        /// Shows the button of the screen that is open; the screen buttons only mark it.
        /// </summary>
        public void ShowButtons(bool bAudioCD, bool bMusicDVD, bool bMediaFile, bool bBurn, bool bSettings,
            bool bAbout, bool bUpdate, bool bRegister, bool bPSPVideo, bool bVideoDVD)
        {
            btnAudioCD.Visibility = bAudioCD ? Visibility.Visible : Visibility.Collapsed;
            btnMusicDVD.Visibility = bMusicDVD ? Visibility.Visible : Visibility.Collapsed;
            btnMediaFile.Visibility = bMediaFile ? Visibility.Visible : Visibility.Collapsed;
            btnBurn.Visibility = bBurn ? Visibility.Visible : Visibility.Collapsed;
            btnSettings.Visibility = bSettings ? Visibility.Visible : Visibility.Collapsed;
            btnAbout.Visibility = bAbout ? Visibility.Visible : Visibility.Collapsed;
            btnUpdate.Visibility = bUpdate ? Visibility.Visible : Visibility.Collapsed;
            btnRegister.Visibility = bRegister ? Visibility.Visible : Visibility.Collapsed;
            btnPSPVideo.Visibility = bPSPVideo ? Visibility.Visible : Visibility.Collapsed;
            btnVideoDVD.Visibility = bVideoDVD ? Visibility.Visible : Visibility.Collapsed;
        }

        public void EnableNavigationButtons(bool bOpenStart, bool bScreenButtons)
        {
            btnOpenStart.Visibility = bOpenStart ? Visibility.Visible : Visibility.Hidden;
            panelScreenButtons.IsEnabled = bScreenButtons;
        }
    }
}

/*
 * Shows the result of an update check, with the remaining update days, and on request downloads
 * the update file into the main window's temp folder and hands it to Window1 to run.
 * InitializeUpdateControl must run before the download button is used, since it stores the URL
 * that the click handler reads. The download button is enabled only for the NewVersionFound state.
 */
using System;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Controls;

namespace MusicDVD
{
    /// <summary>
    /// Interaction logic for cntrUpdate.xaml
    /// </summary>
    public partial class cntrUpdate : System.Windows.Controls.UserControl
    {
        private Window1 mainWindow;
        /// <summary>
        /// Stored by InitializeUpdateControl and read by btnUpdateNow_Click; it stays null until
        /// that call.
        /// </summary>
        private string m_sUpdateUrl;

        public cntrUpdate()
        {
            this.InitializeComponent();

            // Insert code required on object creation below this point.
            mainWindow = Application.Current.MainWindow as Window1;
        }

        /// <summary>
        /// The automatic check calls this only when a new version was found, without the state.
        /// </summary>
        public void InitializeUpdateControl(string sUpdateUrl, int iRemainingUpdateDays,
            Window1.UpdateState eUpdateState = Window1.UpdateState.NewVersionFound)
        {
            m_sUpdateUrl = sUpdateUrl;

            // All three texts are hidden first, so only the one matching the state shows; a state
            // outside the three cases leaves all of them hidden.
            txt_NewVersion.Visibility = Visibility.Hidden;
            txt_NoNewVersion.Visibility = Visibility.Hidden;
            txt_NoVersion.Visibility = Visibility.Hidden;

            switch (eUpdateState)
            {
                case Window1.UpdateState.NewVersionFound:
                    txt_NewVersion.Visibility = Visibility.Visible;
                    break;
                case Window1.UpdateState.NoNewVersionFound:
                    txt_NoNewVersion.Visibility = Visibility.Visible;
                    break;
                case Window1.UpdateState.NoVersionFound:
                    txt_NoVersion.Visibility = Visibility.Visible;
                    break;
            }

            // a negative count means the update days are not counted
            if (iRemainingUpdateDays >= 0)
            {
                // For example, 5 shows "Remaining update days: 5"; zero is still shown, because
                // only negative counts hide the line.
                txt_iRemainingUpdateDays.Text = "Remaining update days: " + iRemainingUpdateDays;
                txt_iRemainingUpdateDays.Visibility = Visibility.Visible;
            }
            else
            {
                txt_iRemainingUpdateDays.Visibility = Visibility.Collapsed;
            }

            btnUpdateNow.IsEnabled = (eUpdateState == Window1.UpdateState.NewVersionFound);
        }

        private void btnUpdateNow_Click(object sender, RoutedEventArgs e)
        {
            string sUpdateFilePath;
            try
            {
                Directory.CreateDirectory(mainWindow.g_sAppTempPath);
                // The file keeps the name from the URL's path, so a path ending in /setup.exe is
                // saved as setup.exe in the temp folder; the query string is not part of
                // LocalPath.
                sUpdateFilePath = Path.Combine(mainWindow.g_sAppTempPath, Path.GetFileName(new Uri(m_sUpdateUrl).LocalPath));

                using (WebClient oClient = new WebClient())
                {
                    // DownloadFile blocks the UI thread until the whole file has arrived.
                    oClient.DownloadFile(m_sUpdateUrl, sUpdateFilePath);
                }
            }
            catch (Exception ex)
            {
                // a failed download is shown and leaves the program as it is
                new wndMessage(ex.Message).ShowDialog();
                return;
            }

            // Reached only after the download succeeded; every failure returns early from the
            // catch.
            mainWindow.runUpdateAndClose(sUpdateFilePath);
        }
    }
}

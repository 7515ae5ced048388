/*
 * Registration screen for entering a product key, buying the product online, or going back to the
 * demo. Every action goes through the main window obtained at construction: it validates the key,
 * holds the registration state and switches screens. Each key outcome shows a message read from an
 * XML file in the application folder. Only a full key hides the start screen's Register button,
 * and the registration dialog is refreshed after every check.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Xml;

using Microsoft.Win32;

namespace MusicDVD {
	/// <summary>
	/// Interaction logic for cntrRegister.xaml
	/// </summary>
	public partial class cntrRegister : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Set from Application.Current.MainWindow with an "as" cast, so it is null unless the main
        /// window is a Window1.
        /// </summary>
        private Window1 mainWindow; 
        

        public cntrRegister()
        {
            this.InitializeComponent();

            // Insert code required on object creation below this point.
            mainWindow = Application.Current.MainWindow as Window1;

        }

        private void btnContinueDemo_Click(object sender, RoutedEventArgs e)
        {
            mainWindow.ShowStart();
        }

        private void btnBuyNow_Click(object sender, RoutedEventArgs e)
        {
            string BuyURL = null;
            // Opens the current-user registry key named by the main window's application key path.
            RegistryKey appKey = Registry.CurrentUser.OpenSubKey( mainWindow.g_sAppRegKey );

            try 
            {
                // Any failure reading the value is swallowed, leaving BuyURL null; GoToWebPage
                // then suppresses any failure to start it.
                BuyURL = appKey.GetValue( "BuyURL" ).ToString( );
            }
            catch 
            {
                
         
            }

            GoToWebPage(BuyURL);
        }

        private void btnCheckKey_Click(object sender, RoutedEventArgs e)
        {
            //check the key
            
            string Key = TextBox_Key.Text; 
            string FilePath = System.AppDomain.CurrentDomain.BaseDirectory;
            // BaseDirectory is joined directly with the file name, so MusicDVD.xml is looked up in
            // the application's base folder.
            FilePath = FilePath + "MusicDVD.xml";

            XmlDocument doc = new System.Xml.XmlDocument(); 
            doc.Load(FilePath);
            XmlElement root = doc.DocumentElement;

            XmlNode Msg;
            wndMessage msgWnd = null;

            
            // The key type returned decides which message attribute under /mDVD/Registration is
            // shown and which screen follows.
            switch (mainWindow.oRegSys.registerKey(Key))
            {
                case RegSys.KeyType.DEMOKEY:
                    Msg = root.SelectSingleNode("/mDVD/Registration/@MSG_DEMOKEY");
                    msgWnd = new wndMessage(Msg.Value);
                    msgWnd.ShowDialog();
                    mainWindow.ShowStart();
                    break;
                case RegSys.KeyType.FULLKEY:
                    Msg = root.SelectSingleNode("/mDVD/Registration/@MSG_FULLKEY");
                    msgWnd = new wndMessage(Msg.Value);
                    msgWnd.ShowDialog();
                    // Only a full key hides the Register button on the start screen.
                    mainWindow.controlStart.btnRegister.Visibility = System.Windows.Visibility.Collapsed;
                    mainWindow.ShowStart();
                    break;
                // An invalid key leaves the user on this screen to try again.
                case RegSys.KeyType.INVALID:
                    Msg = root.SelectSingleNode("/mDVD/Registration/@MSG_INVALIDKEY");
                    msgWnd = new wndMessage(Msg.Value);
                    msgWnd.ShowDialog();
                    break;
            }
            // Runs after every outcome so the dialog reflects the state registerKey just set.
            mainWindow.refreshRegistrationDialog(mainWindow.oRegSys.RegState);   

        }

        private void btnCopyClipboard_Click(object sender, RoutedEventArgs e)
        {
            if (!Clipboard.GetDataObject().GetDataPresent(DataFormats.Text)) return;
            string cText = Clipboard.GetDataObject().GetData(DataFormats.Text).ToString();
            // Only text of exactly 34 characters is pasted; for example, a key copied with a
            // trailing newline is 35 characters and is ignored.
            if (cText.Length != 34) return;
            TextBox_Key.Text = cText;
        }

        private void GoToWebPage(string WebUrl)
        {
            Process p = new Process();
            // The URL is passed as the file to start, so the shell opens it in the default
            // browser.
            p.StartInfo.FileName = WebUrl;
            try
            {
                p.Start();
            }
            catch
            {
                // Do nothing
            }
        }

  }
}

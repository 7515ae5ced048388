using System.Windows;
using System.Windows.Controls;

namespace MusicDVD
{
    /// <summary>
    /// Interaction logic for wndMessage.xaml
    /// </summary>
    public partial class wndMessage : System.Windows.Window
    {
        public wndMessage(string sMessage)
        {
            this.InitializeComponent();

            // Insert code required on object creation below this point.
            Owner = Application.Current.MainWindow;
            txtMessage.Text = sMessage;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}

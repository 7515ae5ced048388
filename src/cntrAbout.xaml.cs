using System.Windows;
using System.Windows.Controls;

namespace MusicDVD
{
    /// <summary>
    /// Interaction logic for cntrAbout.xaml
    /// </summary>
    public partial class cntrAbout : System.Windows.Controls.UserControl
    {
        public cntrAbout()
        {
            this.InitializeComponent();
        }
    }
}

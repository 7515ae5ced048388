using System.Windows;
using System.Windows.Controls;

namespace MusicDVD
{
    /// <summary>
    /// Interaction logic for cntrheader.xaml
    /// </summary>

    public partial class cntrHeader : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Only loads the XAML; the header has no logic of its own.
        /// </summary>
        public cntrHeader()
        {
            InitializeComponent();
        }
    }
}

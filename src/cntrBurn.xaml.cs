using System.Windows;
using System.Windows.Controls;

namespace MusicDVD
{
    /// <summary>
    /// Interaction logic for cntrBurn.xaml
    /// </summary>
    public partial class cntrBurn : System.Windows.Controls.UserControl
    {
        public cntrBurn()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The burning engine is not part of this program: the screen holds no work to set up.
        /// </summary>
        public void InitControl()
        {
        }
    }
}

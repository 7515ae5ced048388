using System.Windows;
using System.Windows.Controls;

namespace MusicDVD
{
    /// <summary>
    /// Interaction logic for cntrVideoConvert.xaml
    /// </summary>
    public partial class cntrVideoConvert : System.Windows.Controls.UserControl
    {
        public cntrVideoConvert()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Marks the source that the screen converts from.
        /// </summary>
        public void SetSourceType(bool bVideoFile, bool bVideoDVD)
        {
            radioVideoFile.IsChecked = bVideoFile;
            radioVideoDVD.IsChecked = bVideoDVD;
        }

        /// <summary>
        /// The converting engine is not part of this program: the screen holds no running work to release.
        /// </summary>
        public void CloseControl()
        {
        }
    }
}

using System.Windows;
using System.Windows.Controls;

namespace MusicDVD
{
    /// <summary>
    /// Interaction logic for cntrAudioConvert.xaml
    /// </summary>
    public partial class cntrAudioConvert : System.Windows.Controls.UserControl
    {
        public cntrAudioConvert()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Marks the source that the screen converts from.
        /// </summary>
        public void SetSourceType(bool bMediaFile, bool bAudioCD, bool bMusicDVD)
        {
            radioMediaFile.IsChecked = bMediaFile;
            radioAudioCD.IsChecked = bAudioCD;
            radioMusicDVD.IsChecked = bMusicDVD;
        }

        /// <summary>
        /// The converting engine is not part of this program: the screen holds no work to set up.
        /// </summary>
        public void InitControl()
        {
        }

        /// <summary>
        /// The screen holds no running work to release.
        /// </summary>
        public void CloseControl()
        {
        }
    }
}

using System.Windows;
using System.Windows.Controls;

namespace MusicDVD {
	/// <summary>
	/// Interaction logic for wndSplash.xaml
	/// </summary>
	public partial class wndSplash : System.Windows.Window {
		/// <summary>
		/// No logic here; the XAML makes a borderless, centred window sized to its image.
		/// </summary>
		public wndSplash() {
			this.InitializeComponent();
			
			// Insert code required on object creation below this point.
	     
		}
	}
}

using System.Windows.Forms;

namespace BraneDor
{
	/// <summary>
	/// The promotion pop-up shown once after start. Promotions came from the maker's services,
	/// which can't be had here: this is a plain stand-in that never has a promotion ready, so
	/// nothing is shown.
	/// </summary>
	public class PromoDialog : Form
	{
		public void ShowWhenReady()
		{
		}
	}
}

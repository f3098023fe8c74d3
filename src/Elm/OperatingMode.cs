using System.Windows.Forms;

namespace Elm
{
	/// <summary>
	/// One of four states of operation
	/// </summary>
	public enum OperatingMode { Edit, View, PageManager, CoverEdit };
}

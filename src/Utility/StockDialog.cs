using System.Windows.Forms;

namespace Utility
{
    /// <summary>
    /// The program's standard message boxes.
    /// </summary>
    public static class StockDialog
    {
        public static void ShowError(string message)
        {
            MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}

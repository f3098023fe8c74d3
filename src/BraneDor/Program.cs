using System;
using System.Windows.Forms;

namespace BraneDor
{
	/// <summary>
	/// Start of the program: the main window does the rest.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new BraneDor());
		}
	}
}

/*
 * Lists the help pages embedded as resources named with PagePrefix and ending in .txt, and shows
 * the selected page beside the sorted titles. The one shared instance keeps the window, and it is
 * rebuilt only after it has been closed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace BraneDor
{
	/// <summary>
	/// The program's help: the pages are embedded in the program (BraneDor.Help.*.txt). The table
	/// of contents lists them and shows the chosen one.
	/// </summary>
	public class HelpSystem
	{
		private const string PagePrefix = "BraneDor.Help.";
		/// <summary>
		/// Created on the first GetInstance call and kept for the program's life.
		/// </summary>
		private static HelpSystem _instance;
		private Form _contents;

		public static HelpSystem GetInstance()
		{
			if (_instance == null)
			{
				_instance = new HelpSystem();
			}
			return _instance;
		}

		/// <summary>
		/// Opens the help window beside the owner, or brings it forward when it is open already.
		/// </summary>
		public void DisplayTableContents(Form owner)
		{
			// Closing a modeless form disposes it, so a closed window is rebuilt rather than shown
			// again.
			if (_contents == null || _contents.IsDisposed)
			{
				_contents = CreateContents();
				_contents.Show(owner);
			}
			_contents.Activate();
		}

		private static Form CreateContents()
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			List<string> titles = new List<string>();
			foreach (string name in assembly.GetManifestResourceNames())
			{
				if (name.StartsWith(PagePrefix))
				{
					// Cuts the prefix and the last four characters, the extension:
					// "BraneDor.Help.Intro.txt" gives "Intro", which the handler turns back into
					// the same resource name.
					titles.Add(name.Substring(PagePrefix.Length, name.Length - PagePrefix.Length - 4));
				}
			}
			titles.Sort();

			Form form = new Form();
			ListBox lbTopics = new ListBox();
			TextBox txtPage = new TextBox();

			lbTopics.Dock = DockStyle.Left;
			lbTopics.TabIndex = 0;
			lbTopics.Width = 160;
			lbTopics.SelectedIndexChanged += delegate
			{
				string title = (string)lbTopics.SelectedItem;
				using (StreamReader reader = new StreamReader(
					assembly.GetManifestResourceStream(PagePrefix + title + ".txt")))
				{
					// Turns CRLF into LF, then every LF into the platform newline, so pages saved
					// with either ending break lines in the text box.
					txtPage.Text = reader.ReadToEnd().Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
				}
			};
			txtPage.Dock = DockStyle.Fill;
			txtPage.Multiline = true;
			txtPage.ReadOnly = true;
			txtPage.ScrollBars = ScrollBars.Vertical;
			txtPage.TabIndex = 1;

			form.ClientSize = new Size(640, 400);
			form.Controls.Add(txtPage);
			form.Controls.Add(lbTopics);
			form.StartPosition = FormStartPosition.CenterParent;
			form.Text = Application.ProductName + " Help";

			lbTopics.Items.AddRange(titles.ToArray());
			if (titles.Count > 0)
			{
				// Selecting the first title raises SelectedIndexChanged, which loads that page;
				// with no pages the text stays empty.
				lbTopics.SelectedIndex = 0;
			}
			return form;
		}
	}
}

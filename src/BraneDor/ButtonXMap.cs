using System.Collections.Generic;
using DevComponents.DotNetBar;

namespace BraneDor
{
	/// <summary>
	/// The catalog buttons of a side panel, keyed by their Tag. The button of the catalog on show
	/// is drawn checked; the others are not.
	/// </summary>
	public class ButtonXMap
	{
		private Dictionary<string, ButtonX> _buttons = new Dictionary<string, ButtonX>();
		private ButtonX _activeButton;

		public void AddButton(string key, ButtonX button)
		{
			_buttons[key] = button;
		}

		/// <summary>
		/// Checks the button of key and unchecks the one checked before. A key without a button
		/// leaves no button active.
		/// </summary>
		public void SetButtonState(string key)
		{
			ButtonX button;
			_buttons.TryGetValue(key, out button);

			if (_activeButton != null && _activeButton != button)
			{
				_activeButton.Checked = false;
			}
			if (button != null)
			{
				button.Checked = true;
			}
			_activeButton = button;
		}

		/// <summary>
		/// Null until SetButtonState names a mapped button.
		/// </summary>
		public ButtonX ActiveButton
		{
			get { return _activeButton; }
		}
	}
}

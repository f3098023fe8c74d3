/*
 * Shows the edit screen's title bar with an audio icon whose context menu, double-click and key
 * presses play, stop or delete audio through the canvas. The constructor wires the base navigate
 * control's previous, new and next page events, and each handler stops audio before running a
 * named command through the canvas's commander.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elm
{
    /// <summary>
	/// Provides the title panel at the top of the Elements screen.
	/// This is where the content title appears, the current page
	/// location, the left and right message, and the audio button.
	/// </summary>
	public class EditTitlePanel : TitlePanel
	{
		/// <summary>
		/// Source of both audio playback and the commander; set once in the constructor.
		/// </summary>
		private ECanvas _ecanvas = null;
		private Control _iconControl = null;

		private string _audioImageResourceName = "Elm.Resources.EditTitleAudioIcon.gif";
		/// <summary>
		/// Key for the audio icon in the icon tray, used both to add it and to enable or disable
		/// it.
		/// </summary>
		private string _iconName = "EditTitlePanel.AudioIcon";
		private string _audioName = "";

		public EditTitlePanel( ECanvas ecanvas ) : base( true )
		{
			_ecanvas = ecanvas;

			NavigateControl nav = NavigateControl;

			nav.PrevPage += new NavigateControl.HandlePrevPage( NavigateControl_PrevPage );
			nav.NewPage += new NavigateControl.HandleNewPage( NavigateControl_NewPage );
			nav.NextPage += new NavigateControl.HandleNextPage( NavigateControl_NextPage );

			//
			// Add on audio icon
			//
			Image icon = ElementConfig.GetImageResource( _audioImageResourceName );

			IPopupMenu menu = GetAudioContextMenu();

			_iconControl = this.IconTray.AddIcon( _iconName, icon, menu );

			this._iconControl.KeyPress +=
				new KeyPressEventHandler(this._iconControl_KeyPress);
			_iconControl.DoubleClick +=
				new EventHandler(this._iconControl_DoubleClick);
		}

		#region Audio

		public string AudioName
		{
			get
			{
				// A null name reads back as an empty string, so callers and the left message never
				// receive null.
				return _audioName == null ? "" : _audioName;
			}
			set
			{
				_audioName = value;
			}
		}

		/// <summary>
		/// Read from the canvas on each use rather than cached.
		/// </summary>
		private ICommander Commander
		{
			get { return _ecanvas.Commander; }
		}

		public void EnableAudio( bool enable )
		{
			this.IconTray.EnableIcon( _iconName, enable );

			// Disabling also clears the name, so the left message set below goes blank; enabling
			// keeps and shows the current name.
			if ( !enable )
			{
				AudioName = "";
			}

			SetLeftMessageText( this.AudioName );
		}

        private void PlayAudio()
        {
            _ecanvas.PlayAudio();
        }

        private void StopAudio()
        {
            _ecanvas.StopAudio();
        }

		private IPopupMenu GetAudioContextMenu()
		{
			DotNetBar.DnbContextMenu menu =
				new DotNetBar.DnbContextMenu();

			Image icon;

			// Start Play Now
			icon = Elm.Properties.Resources.GreenFlag;
			menu.AddTextMenuItem( "Play", "Play", icon,
				new EventHandler( OnAudioPlay ), false );

			// Stop Play Now
			icon = Elm.Properties.Resources.RedFlag;
			menu.AddTextMenuItem( "Stop", "Stop", icon,
				new EventHandler( OnStopAudioPlay ), false );

			// Remove This Audio
			icon = Elm.Properties.Resources.Delete;
			menu.AddTextMenuItem( "Delete", "Delete", icon,
				new EventHandler( OnDeleteAudio ), false );

			return menu;
		}

		public void OnAudioPlay( object sender, EventArgs args )
		{
			PlayAudio();
		}

		private void _iconControl_DoubleClick( object sender, EventArgs e )
		{
			PlayAudio();
		}

		public void OnStopAudioPlay( object sender, EventArgs args )
		{
			StopAudio();
		}

		public void OnDeleteAudio( object sender, EventArgs args )
		{
			// Playback stops before the command that removes the audio element runs.
			StopAudio();
			Commander.Execute( "RemoveAudioElement" );
		}

		private void _iconControl_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Any key pressed while the icon has focus starts playback.
			System.Console.WriteLine( "Pressed" );
			PlayAudio();
		}
		#endregion


		private void NavigateControl_PrevPage(object sender)
		{
			StopAudio();
			Commander.Execute( "PrevPage" );
		}

		private void NavigateControl_NewPage(object sender)
		{
			StopAudio();
			Commander.Execute( "AddNewPage" );
		}

		private void NavigateControl_NextPage(object sender)
		{
			StopAudio();
			Commander.Execute( "NextPage" );
		}
	}
}

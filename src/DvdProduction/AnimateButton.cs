using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DvdProduction
{
	/// <summary>
	/// AnimateButton is a container for a PictureBox. The PictureBox toggles between two images
	/// when the left mouse button is pushed and released.
	/// The AnimateButton allows a user to register an event when a button "select" is
	/// triggered.
	/// </summary>
	public class AnimateButton : System.Windows.Forms.UserControl
	{
		public delegate void HandleButtonSelect(object sender);

		private System.Drawing.Image _upImage;
		private System.Drawing.Image _downImage;
		private HandleButtonSelect _buttonSelect;

		private System.Windows.Forms.PictureBox image;
		private System.ComponentModel.IContainer components;
	
		/// <summary>
		/// Constructor for the AnimateButton
		/// </summary>
		public AnimateButton()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}

		/// <summary>
		/// Property holds the image to display when the left mouse button is up.
		/// Setting the value updates the image displayed in the button.
		/// </summary>
		public	Image	UpImage
		{
			// Setting null is ignored, so the previous up image stays shown and returned.
			get { return _upImage; }
			set
			{
				if ( value != null )
				{
					_upImage = value;
					image.Image = _upImage;
				}
			}
		}

		/// <summary>
		/// Property holds the image to display when the left mouse button is pressed.
		/// </summary>
		public	Image	DownImage
		{
			get { return _downImage; }
			// Null is accepted here, unlike UpImage.
			set { _downImage = value; }
		}

		private void image_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// image mouse down is triggered when the left mouse button is pressed
			// and the cursor is within the container.
			// when this happens, the display image should be changed to the "down" image.
			if (e.Button != MouseButtons.Left)
				return;
			image.Image = _downImage;
			// Refresh repaints at once rather than waiting for the next paint cycle, so the
			// pressed image shows while the button is held.
			image.Refresh();
		}

		private void image_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// image mouse up is triggered when the left mouse button is released
			// and the cursor is within the container.
			// when this happens, the display image should be changed to the "up" image.
			if (e.Button != MouseButtons.Left)
				return;
			image.Image = _upImage;
			// The up image is restored and painted before the select event fires, so handlers
			// always see the button released. A release after the cursor left the button
			// selects nothing.
			image.Refresh();
			if (image.ClientRectangle.Contains(e.Location))
				OnButtonSelect();
		}

		/// <summary>
		/// This event occurs when a "button select" condition occurs.
		/// </summary>
		public event HandleButtonSelect ButtonSelect
		{
			add
			{
				// Subscribers are kept in a private delegate field so only this control can raise
				// the event.
				_buttonSelect += value;
			}
			remove
			{
				_buttonSelect -= value;
			}
		}

		/// <summary>
		/// Triggers the event when "button selected" condition occurs.
		/// </summary>
		private void OnButtonSelect()
		{
			// The field is null while no handler is subscribed.
			if (_buttonSelect != null)
			{
				_buttonSelect(this);
			}
		}

		private void image_EnabledChanged(object sender, System.EventArgs e)
		{
			// A disabled button shows the down image; re-enabling it restores the up image.
			image.Image = this.Enabled ? _upImage : _downImage;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.image = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.image)).BeginInit();
			this.SuspendLayout();
			// 
			// image
			// 
			this.image.Dock = System.Windows.Forms.DockStyle.Fill;
			this.image.Location = new System.Drawing.Point(0, 0);
			this.image.Name = "image";
			this.image.Size = new System.Drawing.Size(58, 44);
			this.image.TabIndex = 0;
			this.image.TabStop = false;
			this.image.MouseDown += new System.Windows.Forms.MouseEventHandler(this.image_MouseDown);
			this.image.MouseUp += new System.Windows.Forms.MouseEventHandler(this.image_MouseUp);
			this.image.EnabledChanged += new System.EventHandler(this.image_EnabledChanged);
			// 
			// AnimateButton
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.image);
			this.Name = "AnimateButton";
			this.Size = new System.Drawing.Size(58, 44);
			((System.ComponentModel.ISupportInitialize)(this.image)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}

} // end namespace

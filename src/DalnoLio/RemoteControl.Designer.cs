namespace DalnoLio
{
	partial class RemoteControl
	{
		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoteControl));
			this.imageListIold = new System.Windows.Forms.ImageList(this.components);
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.imageMap1 = new DalnoLio.ImageMap();
			this.SuspendLayout();
			// 
			// imageListIold
			// 
			this.imageListIold.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListIold.ImageStream")));
			this.imageListIold.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListIold.Images.SetKeyName(0, "Stop.bmp");
			this.imageListIold.Images.SetKeyName(1, "BuilderDialog_add.bmp");
			this.imageListIold.Images.SetKeyName(2, "BuilderDialog_AddAll.bmp");
			this.imageListIold.Images.SetKeyName(3, "BuilderDialog_movedown.bmp");
			this.imageListIold.Images.SetKeyName(4, "BuilderDialog_moveup.bmp");
			this.imageListIold.Images.SetKeyName(5, "BuilderDialog_remove.bmp");
			this.imageListIold.Images.SetKeyName(6, "BuilderDialog_RemoveAll.bmp");
			this.imageListIold.Images.SetKeyName(7, "CheckMixed.bmp");
			this.imageListIold.Images.SetKeyName(8, "Pause.bmp");
			this.imageListIold.Images.SetKeyName(9, "Run.bmp");
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "mini.gif");
			this.imageList1.Images.SetKeyName(1, "mini1.gif");
			this.imageList1.Images.SetKeyName(2, "mini2.gif");
			this.imageList1.Images.SetKeyName(3, "mini3.gif");
			this.imageList1.Images.SetKeyName(4, "mini4.gif");
			this.imageList1.Images.SetKeyName(5, "mini5.gif");
			// 
			// imageMap1
			// 
			this.imageMap1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.imageMap1.Image = null;
			this.imageMap1.Location = new System.Drawing.Point(0, 0);
			this.imageMap1.Name = "imageMap1";
			this.imageMap1.Size = new System.Drawing.Size(150, 150);
			this.imageMap1.TabIndex = 0;
			this.imageMap1.RegionMouseUp += new DalnoLio.ImageMap.RegionMouseUpDelegate(this.imageMap1_RegionMouseUp);
			this.imageMap1.RegionMouseDown += new DalnoLio.ImageMap.RegionMouseDownDelegate(this.imageMap1_RegionMouseDown);
			// 
			// RemoteControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.Controls.Add(this.imageMap1);
			this.Name = "RemoteControl";
			this.ResumeLayout(false);

		}

		#endregion

		private ImageMap imageMap1;
	}
}

using System.Diagnostics;

namespace Payment
{
    partial class PleaseWaitControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            Debug.WriteLine("Payment.PleaseWaitControl.Dispose");
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PleaseWaitControl));
            this.panel1 = new System.Windows.Forms.Panel();
            this._statusLabel = new System.Windows.Forms.Label();
            this._progressBar = new System.Windows.Forms.ProgressBar();
            this._backgroundPictureBox = new System.Windows.Forms.PictureBox();
            this._topLabel = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.LinkLabel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._backgroundPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this._statusLabel);
            this.panel1.Controls.Add(this._progressBar);
            this.panel1.Controls.Add(this._backgroundPictureBox);
            this.panel1.Controls.Add(this._topLabel);
            this.panel1.Location = new System.Drawing.Point(4, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(241, 202);
            this.panel1.TabIndex = 6;
            // 
            // _statusLabel
            // 
            this._statusLabel.BackColor = System.Drawing.Color.White;
            this._statusLabel.ForeColor = System.Drawing.Color.Black;
            this._statusLabel.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this._statusLabel.Location = new System.Drawing.Point(1, 45);
            this._statusLabel.Name = "_statusLabel";
            this._statusLabel.Size = new System.Drawing.Size(237, 100);
            this._statusLabel.TabIndex = 10;
            this._statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(2, 146);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(142, 24);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.TabStop = true;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnCancel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnQuitClicked);
            // 
            // _progressBar
            // 
            this._progressBar.Location = new System.Drawing.Point(7, 171);
            this._progressBar.Name = "_progressBar";
            this._progressBar.Size = new System.Drawing.Size(227, 22);
            this._progressBar.TabIndex = 8;
            // 
            // _backgroundPictureBox
            // 
            this._backgroundPictureBox.Location = new System.Drawing.Point(144, 101);
            this._backgroundPictureBox.Name = "_backgroundPictureBox";
            this._backgroundPictureBox.Size = new System.Drawing.Size(80, 56);
            this._backgroundPictureBox.TabIndex = 7;
            this._backgroundPictureBox.TabStop = false;
            // 
            // _topLabel
            // 
            this._topLabel.BackColor = System.Drawing.Color.White;
            this._topLabel.ForeColor = System.Drawing.Color.Black;
            this._topLabel.Image = ((System.Drawing.Image)(resources.GetObject("_topLabel.Image")));
            this._topLabel.Location = new System.Drawing.Point(2, 4);
            this._topLabel.Name = "_topLabel";
            this._topLabel.Size = new System.Drawing.Size(237, 45);
            this._topLabel.TabIndex = 11;
            this._topLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PleaseWaitControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Name = "PleaseWaitControl";
            this.Size = new System.Drawing.Size(247, 207);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._backgroundPictureBox)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label _statusLabel;
        private System.Windows.Forms.ProgressBar _progressBar;
        private System.Windows.Forms.PictureBox _backgroundPictureBox;
        private System.Windows.Forms.Label _topLabel;
        private System.Windows.Forms.LinkLabel btnCancel;
    }
}

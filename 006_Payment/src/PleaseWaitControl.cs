using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Payment
{
    public class PleaseWaitControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label txtMessage;
        private System.Windows.Forms.LinkLabel btnCancel;
        private System.Windows.Forms.PictureBox pictureBox1;

        public event System.EventHandler Quit = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PleaseWaitControl));
            this.txtMessage = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.LinkLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // txtMessage
            // 
            this.txtMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMessage.Location = new System.Drawing.Point(120, 141);
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.Size = new System.Drawing.Size(154, 25);
            this.txtMessage.TabIndex = 1;
            this.txtMessage.Text = "Internet Required";
            this.txtMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(121, 166);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(142, 24);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.TabStop = true;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnCancel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnQuitClicked);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(89, 19);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(222, 107);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // PleaseWaitControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtMessage);
            this.DoubleBuffered = true;
            this.Name = "PleaseWaitControl";
            this.Size = new System.Drawing.Size(398, 198);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        public PleaseWaitControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            InitializePleaseWaitControl();
        }

        #region public property definitions

        public String Message
        {
            get
            {
                return this.txtMessage.Text;
            }
            set
            {
                this.txtMessage.Text = value;
            }
        }
       
        #endregion

        private void InitializePleaseWaitControl()
        {
            SetWaitMessage();
        }

        private Image GetImage()
        {
            return Payment.PaymentResource.Sync;
        }

        #region public set message methods

        public void SetWaitMessage()
        {
            this.Message = "Please Wait";
        }

        public void SetInternetRequiredMessage()
        {
            this.Message = "Internet Required";
        }

        public void SetVerificationMessage()
        {
            this.Message = "Preparing Album";
        }

        #endregion
   
        private void OnQuitClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            if ( Quit != null )
            {
                Quit(this, new System.EventArgs());
            }
        }
    }
}

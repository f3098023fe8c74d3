/*
 * Shows a navigation strip of three image buttons (previous, new page and next) and re-raises
 * their ButtonSelect notifications as the PrevPage, NewPage and NextPage events. Owners call one
 * of the Set...Page methods to enable the buttons for the current page position. The ButtonSelect
 * handlers are attached in btnNext's Load handler, so no event is raised before btnNext has
 * loaded.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elm
{
	public class NavigateControl : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// The buttons sit left to right at x 0, 79 and 149; prev and next are 40 pixels high and
        /// new page is 43.
        /// </summary>
        private DvdProduction.AnimateButton btnPrev;
        private DvdProduction.AnimateButton btnNewPage;
        private DvdProduction.AnimateButton btnNext;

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
            this.btnNext = new DvdProduction.AnimateButton();
            this.btnNewPage = new DvdProduction.AnimateButton();
            this.btnPrev = new DvdProduction.AnimateButton();
            this.SuspendLayout();
            // 
            // btnNext
            // 
            this.btnNext.BackColor = System.Drawing.Color.Transparent;
            this.btnNext.DownImage = global::Elm.Properties.Resources.next_down;
            this.btnNext.Location = new System.Drawing.Point(149, 0);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(80, 40);
            this.btnNext.TabIndex = 2;
            this.btnNext.UpImage = global::Elm.Properties.Resources.next;
            this.btnNext.Load += new System.EventHandler(this.btnNext_Load);
            // 
            // btnNewPage
            // 
            this.btnNewPage.BackColor = System.Drawing.Color.Transparent;
            this.btnNewPage.DownImage = global::Elm.Properties.Resources.newpage_down;
            this.btnNewPage.Location = new System.Drawing.Point(79, 0);
            this.btnNewPage.Name = "btnNewPage";
            this.btnNewPage.Size = new System.Drawing.Size(81, 43);
            this.btnNewPage.TabIndex = 1;
            this.btnNewPage.UpImage = global::Elm.Properties.Resources.newpage;
            this.btnNewPage.Load += new System.EventHandler(this.btnNewPage_Load);
            // 
            // btnPrev
            // 
            this.btnPrev.BackColor = System.Drawing.Color.Transparent;
            this.btnPrev.DownImage = global::Elm.Properties.Resources.prev_down;
            this.btnPrev.Location = new System.Drawing.Point(0, 0);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(86, 40);
            this.btnPrev.TabIndex = 0;
            this.btnPrev.UpImage = global::Elm.Properties.Resources.prev;
            // 
            // NavigateControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnNewPage);
            this.Controls.Add(this.btnPrev);
            this.Name = "NavigateControl";
            this.Size = new System.Drawing.Size(230, 43);
            this.ResumeLayout(false);

		}
		#endregion

		public NavigateControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

        /// <summary>
        /// Each delegate passes only the sender, which is this control, with no event arguments.
        /// </summary>
        public delegate void HandleNewPage(object sender);
        public delegate void HandleNextPage(object sender);
        public delegate void HandlePrevPage(object sender);

        public void SetLastPage()
        {
            EnableButtons(true, true, false);
        }
        public void SetFirstPage()
        {
            EnableButtons(false, true, true);
        }
        public void SetMiddlePage()
        {
            EnableButtons(true, true, true);
        }
        public void SetOnePage()
        {
            EnableButtons(false, true, false);
        }
        /// <summary>
        /// New Page stays enabled in all four states and only Prev and Next change; for example,
        /// SetFirstPage disables Prev, and SetOnePage leaves New Page as the only enabled button.
        /// </summary>
        private void EnableButtons(bool prev, bool newPage, bool next)
        {
            btnPrev.Enabled = prev;
            btnNewPage.Enabled = newPage;
            btnNext.Enabled = next;
        }

        private void btnNext_ButtonSelect(object sender)
        {
            this.OnNextPage();
        }

        private void btnNewPage_ButtonSelect(object sender)
        {
            this.OnNewPage();
        }

        private void btnPrev_ButtonSelect(object sender)
        {
            this.OnPrevPage();
        }

        /// <summary>
        /// Subscribing here rather than in InitializeComponent delays all three ButtonSelect
        /// hookups until btnNext raises Load.
        /// </summary>
        private void btnNext_Load(object sender, EventArgs e)
        {
            this.btnPrev.ButtonSelect += new DvdProduction.AnimateButton.HandleButtonSelect(this.btnPrev_ButtonSelect);
            this.btnNewPage.ButtonSelect += new DvdProduction.AnimateButton.HandleButtonSelect(this.btnNewPage_ButtonSelect);
            this.btnNext.ButtonSelect += new DvdProduction.AnimateButton.HandleButtonSelect(this.btnNext_ButtonSelect);
        }

        public event HandlePrevPage PrevPage;
        protected virtual void OnPrevPage()
        {
            // The null check skips raising the event when nothing has subscribed to PrevPage.
            if (this.PrevPage != null)
                this.PrevPage(this);
        }

        public event HandleNewPage NewPage;
        protected virtual void OnNewPage()
        {
            if (this.NewPage != null)
                this.NewPage(this);
        }

        public event HandleNextPage NextPage;
        protected virtual void OnNextPage()
        {
            if (this.NextPage != null)
                this.NextPage(this);
        }

        private void btnNewPage_Load(object sender, EventArgs e)
        {

        }
	}
}

/*
 * Lets the user pick or name an album and runs one album command on it: delete, open, new or
 * save-as. The command constructor enables either the list or the name box and sets the caption.
 * On load, the list is bound to the model's albums and the model's selected album is highlighted.
 * The OK button or a double-click on the list runs a name check and, for delete, a confirmation.
 * It then saves the current album, dispatches the command by name through the shared commander and
 * closes the dialog with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elm;

namespace BraneDor
{
    public class AlbumForm : Form
    {
        /// <summary>
        /// Delete is the first member, so it is also the value _cmd holds when the bool constructor
        /// is used.
        /// </summary>
        public enum AlbumCmdType { Delete, SaveAs, New, Open };
        private AlbumCmdType _cmd;

        /// <summary>
        /// Shared configuration singleton, fetched once per form; its Model supplies the albums and
        /// its Commander runs the chosen command.
        /// </summary>
        BraneDorConfig _config;


        /// <summary>
        /// Sets no command, so _cmd keeps its default, Delete, and the list box stays enabled; only
        /// the name box follows addAlbum.
        /// </summary>
        public AlbumForm(bool addAlbum)
        {
            InitializeComponent();

            _config = BraneDorConfig.GetInstance();
            txtAlbumName.Enabled = addAlbum;
        }

        /// <summary>
        /// Disables both inputs first and then enables only the one the command needs: the list for
        /// Delete and Open, the name box for New and SaveAs. Which box is enabled later decides
        /// whether HandleUserAction checks the typed name.
        /// </summary>
        public AlbumForm(AlbumCmdType cmd)
        {
            InitializeComponent();

            _cmd = cmd;
            _config = BraneDorConfig.GetInstance();
            lbAlbums.Enabled = false;
            txtAlbumName.Enabled = false;

            switch (cmd)
            {
                case AlbumCmdType.Delete:
                    lbAlbums.Enabled = true;
                    this.Text = "Delete Album";
                    break;

                case AlbumCmdType.New:
                    txtAlbumName.Enabled = true;
                    this.Text = "New Album";
                    break;

                case AlbumCmdType.Open:
                    lbAlbums.Enabled = true;
                    this.Text = "Open Album";
                    break;

                case AlbumCmdType.SaveAs:
                    txtAlbumName.Enabled = true;
                    this.Text = "Save As";
                    break;

                default:
                    break;
            }

        }

        private void AlbumFrm_Load(object sender, EventArgs e)
        {
            DisplayAlbumList();
        }

        #region Display Methods

        private void DisplayAlbumList()
        {
            BraneDorConfig config = BraneDorConfig.GetInstance();

            // The list is bound directly to the model's album collection, so list index i is item
            // i of that collection, which GetSelectedAlbum relies on.
            lbAlbums.DataSource = config.Model.Albums;
            lbAlbums.DisplayMember = "Name";

            SBPixAlbum selectedAlbum = config.Model.SelectedAlbum;
            // FindStringExact ignores case and returns -1 on no match, and a SelectedIndex of -1
            // leaves nothing selected. In New and SaveAs modes the list is disabled, so the
            // selection made here is the one the later commands use.
            int index = lbAlbums.FindStringExact(selectedAlbum.Name);
            lbAlbums.SelectedIndex = index;
        }

        #endregion

        #region Button and List Box Response
        /// <summary>
        /// Performs a user requested action
        /// </summary>
        private void PerformAction()
        {
            this.Cursor = Cursors.WaitCursor;

            // Runs on every command before the switch, even when the command itself then does
            // nothing because the name is empty or no row is selected.
            _config.Model.SaveAlbum();

            switch (_cmd)
            {
                case AlbumCmdType.Delete:
                    DeleteAlbum();
                    break;

                case AlbumCmdType.New:
                    NewAlbum(txtAlbumName.Text);
                    break;

                case AlbumCmdType.Open:
                    OpenAlbum();
                    break;

                case AlbumCmdType.SaveAs:
                    SaveAsAlbum(txtAlbumName.Text);
                    break;

                default:
                    break;
            }

            this.Cursor = Cursors.Default;
            // OK is set to DialogResult None, so the form stays open when validation stops the
            // action; only this line ends the dialog with OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Handles user initiated action requests
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            HandleUserAction();
        }

        /// <summary>
        /// Handles user initiated action requests
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbAlbums_DoubleClick(object sender, EventArgs e)
        {
            HandleUserAction();
        }           

        /// <summary>
        /// Handle user initiated actions
        /// </summary>
        private void HandleUserAction()
        {
            bool bPerform = true;

            // The check runs only while the name box is enabled, which is New, SaveAs, or the bool
            // constructor with addAlbum true. It uses the list's case-insensitive exact search, so
            // "Summer" is refused when "summer" is listed.
            if (txtAlbumName.Enabled && AlbumNameExists(txtAlbumName.Text))
            {
                MessageBox.Show ("The album name already exits. Please enter a new name for the album",
                    "EasyMemory Maker", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                bPerform = false;
            }

            // For Delete the confirmation result replaces bPerform outright; the name box is
            // disabled in that mode, so the check above has not already cleared it.
            if (_cmd == AlbumCmdType.Delete)
            {
               bPerform =  ConfirmDelete();
            }

            if (bPerform)
            {
                PerformAction();
            }
        }

        #endregion

        #region Delete Methods

        /// <summary>
        /// Returns false without prompting when no row is selected, and true only for a Yes answer.
        /// </summary>
        private bool ConfirmDelete()
        {
            bool confirmed = false;

            SBPixAlbum album = GetSelectedAlbum();

            if (album != null)
            {
                string question = "Are you sure you want to delete album -" + album.Name;
                DialogResult response = MessageBox.Show(question, Application.ProductName,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (response == DialogResult.Yes)
                {
                    confirmed = true;
                }
            }

            return confirmed;
        }
        #endregion

        #region Save and Save As Methods

        private void SaveAsAlbum(string name)
        {
            // The default album is renamed in place rather than copied. An empty name does
            // neither: it skips the rename here and the copy below.
            if (_config.Model.IsDefaultAlbum() && name.Length > 0)
            {
                // In this branch the default album itself takes the new name.
                _config.Model.RenameAlbum(name);
            }
            else
            {
                // The list is disabled in SaveAs mode, so this is the album selected at load, the
                // model's selected album when its name was found.
                SBPixAlbum album = GetSelectedAlbum();

                if (name.Length > 0)
                {
                    // Copies the selected album under the new name; an empty name dispatches
                    // nothing.
                    _config.Commander.Execute("SaveAsAlbum", album, name);
                }
            }
        }

        /// <summary>
        /// Opens the selected album
        /// </summary>
        private void OpenAlbum()
        {
            SBPixAlbum album = GetSelectedAlbum();

            if (album != null)
            {
                // Dispatched only when a row is selected; with no selection the dialog still saves
                // the current album and closes with OK.
                _config.Commander.Execute("SetAlbum", album);
            }
        }

        /// <summary>
        /// Handles the adding a new album
        /// </summary>
        /// <param name="name">Name of the album to add</param>
        private void NewAlbum(string name)
        {
            if (name.Length > 0)
            {
                // An empty name adds nothing, though the dialog still closes with OK.
                _config.Commander.Execute("AddNewAlbum", name);
            }
        }

        /// <summary>
        /// Handles the deletion of an album
        /// </summary>
        private void DeleteAlbum()
        {
            SBPixAlbum album = GetSelectedAlbum();

            if (album != null)
            {
                _config.Commander.Execute("DeleteAlbum", album);
            }
        }

        #endregion

        #region Utility Methods

        /// <summary>
        /// Gets the album which has been selected in the albums list box
        /// </summary>
        /// <returns>Selected album or null if one is not selected</returns>
        private SBPixAlbum GetSelectedAlbum()
        {
            SBPixAlbum album = null;
            // The index comes from the bound list box, and the collection is copied into a list
            // only to reach that position, so both must keep the same order.
            int index = lbAlbums.SelectedIndex;

            if (index >= 0)
            {
              List<SBPixAlbum> albums = new List<SBPixAlbum>(_config.Model.Albums);
                album = albums[index];
            }

            return album;
        }

        /// <summary>
        /// Determines if an album name already exits
        /// </summary>
        /// <param name="name">Album name to be compared</param>
        /// <returns>True if an album with this name already exists; otherwise false</returns>
        private bool AlbumNameExists(string name)
        {
            bool exists = false;

            // Searches the displayed names, ignoring case, so the result follows what the list
            // shows.
            int index = lbAlbums.FindStringExact(name);
            if (index >= 0)
            {
                exists = true;
            }

            return exists;
        }

        #endregion

        #region Text Box Control Methods

        /// <summary>
        /// Runs once the text has changed, so the button follows the name as it now reads.
        /// </summary>
        private void txtAlbumName_TextChanged(object sender, EventArgs e)
        {
            // In Delete and Open modes the name box is disabled, so typing never reaches this
            // handler and OK stays enabled there.
            if (txtAlbumName.Text.Length > 0)
            {
                btnOk.Enabled = true;
            }
            else
            {
                btnOk.Enabled = false;
            }
        }

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListBox lbAlbums;
        private System.Windows.Forms.TextBox txtAlbumName;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lbAlbums = new System.Windows.Forms.ListBox();
            this.txtAlbumName = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lbAlbums);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(324, 168);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Current Albums";
            // 
            // lbAlbums
            // 
            this.lbAlbums.FormattingEnabled = true;
            this.lbAlbums.Location = new System.Drawing.Point(18, 19);
            this.lbAlbums.Name = "lbAlbums";
            this.lbAlbums.Size = new System.Drawing.Size(289, 134);
            this.lbAlbums.TabIndex = 0;
            this.lbAlbums.DoubleClick += new System.EventHandler(this.lbAlbums_DoubleClick);
            // 
            // txtAlbumName
            // 
            this.txtAlbumName.Location = new System.Drawing.Point(17, 30);
            this.txtAlbumName.Name = "txtAlbumName";
            this.txtAlbumName.Size = new System.Drawing.Size(289, 20);
            this.txtAlbumName.TabIndex = 1;
            this.txtAlbumName.TextChanged += new System.EventHandler(this.txtAlbumName_TextChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtAlbumName);
            this.groupBox2.Location = new System.Drawing.Point(13, 193);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(323, 73);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "New Album ";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(171, 283);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnOk.Location = new System.Drawing.Point(262, 283);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // AlbumForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(363, 317);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AlbumForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Albums";
            this.Load += new System.EventHandler(this.AlbumFrm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
}
}

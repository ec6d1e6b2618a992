namespace ZenneZaeatherDatabaseEditor
{
    partial class OptionForm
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._mainMenu = new System.Windows.Forms.MainMenu();
            this._menuItemOk = new System.Windows.Forms.MenuItem();
            this._menuItemCancel = new System.Windows.Forms.MenuItem();
            this._labelServerUrl = new System.Windows.Forms.Label();
            this._textBoxServerUrl = new System.Windows.Forms.TextBox();
            this._buttonSetDefaultServerUrl = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _mainMenu
            // 
            this._mainMenu.MenuItems.Add(this._menuItemOk);
            this._mainMenu.MenuItems.Add(this._menuItemCancel);
            // 
            // _menuItemOk
            // 
            this._menuItemOk.Text = "Ok";
            this._menuItemOk.Click += new System.EventHandler(this._menuItemOk_Click);
            // 
            // _menuItemCancel
            // 
            this._menuItemCancel.Text = "Cancel";
            this._menuItemCancel.Click += new System.EventHandler(this._menuItemCancel_Click);
            // 
            // _labelServerUrl
            // 
            this._labelServerUrl.Location = new System.Drawing.Point(3, 0);
            this._labelServerUrl.Name = "_labelServerUrl";
            this._labelServerUrl.Size = new System.Drawing.Size(132, 19);
            this._labelServerUrl.Text = "Server URL";
            // 
            // _textBoxServerUrl
            // 
            this._textBoxServerUrl.Location = new System.Drawing.Point(3, 19);
            this._textBoxServerUrl.Multiline = true;
            this._textBoxServerUrl.Name = "_textBoxServerUrl";
            this._textBoxServerUrl.Size = new System.Drawing.Size(234, 97);
            this._textBoxServerUrl.TabIndex = 1;
            // 
            // _buttonSetDefaultServerUrl
            // 
            this._buttonSetDefaultServerUrl.Location = new System.Drawing.Point(123, 122);
            this._buttonSetDefaultServerUrl.Name = "_buttonSetDefaultServerUrl";
            this._buttonSetDefaultServerUrl.Size = new System.Drawing.Size(114, 24);
            this._buttonSetDefaultServerUrl.TabIndex = 2;
            this._buttonSetDefaultServerUrl.Text = "Set Default URL";
            this._buttonSetDefaultServerUrl.Click += new System.EventHandler(this._buttonSetDefaultServerUrl_Click);
            // 
            // OptionForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this._buttonSetDefaultServerUrl);
            this.Controls.Add(this._textBoxServerUrl);
            this.Controls.Add(this._labelServerUrl);
            this.Menu = this._mainMenu;
            this.Name = "OptionForm";
            this.Text = "Options";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MainMenu _mainMenu;
        private System.Windows.Forms.MenuItem _menuItemOk;
        private System.Windows.Forms.MenuItem _menuItemCancel;
        private System.Windows.Forms.Label _labelServerUrl;
        private System.Windows.Forms.TextBox _textBoxServerUrl;
        private System.Windows.Forms.Button _buttonSetDefaultServerUrl;
    }
}

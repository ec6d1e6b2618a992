namespace ZenneZaeatherDatabaseEditor
{
    partial class WeatherCountryDataForm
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
            this._labelCountry = new System.Windows.Forms.Label();
            this._textBoxCountry = new System.Windows.Forms.TextBox();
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
            // _labelCountry
            // 
            this._labelCountry.Location = new System.Drawing.Point(3, 0);
            this._labelCountry.Name = "_labelCountry";
            this._labelCountry.Size = new System.Drawing.Size(132, 19);
            this._labelCountry.Text = "Country";
            // 
            // _textBoxCountry
            // 
            this._textBoxCountry.Location = new System.Drawing.Point(3, 19);
            this._textBoxCountry.Name = "_textBoxCountry";
            this._textBoxCountry.Size = new System.Drawing.Size(234, 21);
            this._textBoxCountry.TabIndex = 1;
            // 
            // WeatherCountryDataForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this._textBoxCountry);
            this.Controls.Add(this._labelCountry);
            this.Menu = this._mainMenu;
            this.Name = "WeatherCountryDataForm";
            this.Text = "Country";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MainMenu _mainMenu;
        private System.Windows.Forms.MenuItem _menuItemOk;
        private System.Windows.Forms.MenuItem _menuItemCancel;
        private System.Windows.Forms.Label _labelCountry;
        private System.Windows.Forms.TextBox _textBoxCountry;
    }
}

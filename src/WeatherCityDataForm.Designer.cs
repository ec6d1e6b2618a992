namespace ZenneZaeatherDatabaseEditor
{
    partial class WeatherCityDataForm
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
            this._labelCity = new System.Windows.Forms.Label();
            this._textBoxCity = new System.Windows.Forms.TextBox();
            this._labelState = new System.Windows.Forms.Label();
            this._textBoxState = new System.Windows.Forms.TextBox();
            this._labelAccuWeatherCode = new System.Windows.Forms.Label();
            this._textBoxAccuWeatherCode = new System.Windows.Forms.TextBox();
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
            // _labelCity
            // 
            this._labelCity.Location = new System.Drawing.Point(3, 0);
            this._labelCity.Name = "_labelCity";
            this._labelCity.Size = new System.Drawing.Size(132, 19);
            this._labelCity.Text = "City";
            // 
            // _textBoxCity
            // 
            this._textBoxCity.Location = new System.Drawing.Point(3, 19);
            this._textBoxCity.Name = "_textBoxCity";
            this._textBoxCity.Size = new System.Drawing.Size(234, 21);
            this._textBoxCity.TabIndex = 1;
            // 
            // _labelState
            // 
            this._labelState.Location = new System.Drawing.Point(3, 46);
            this._labelState.Name = "_labelState";
            this._labelState.Size = new System.Drawing.Size(132, 19);
            this._labelState.Text = "State";
            // 
            // _textBoxState
            // 
            this._textBoxState.Location = new System.Drawing.Point(3, 65);
            this._textBoxState.Name = "_textBoxState";
            this._textBoxState.Size = new System.Drawing.Size(234, 21);
            this._textBoxState.TabIndex = 2;
            // 
            // _labelAccuWeatherCode
            // 
            this._labelAccuWeatherCode.Location = new System.Drawing.Point(3, 92);
            this._labelAccuWeatherCode.Name = "_labelAccuWeatherCode";
            this._labelAccuWeatherCode.Size = new System.Drawing.Size(132, 19);
            this._labelAccuWeatherCode.Text = "AccuWeather Code";
            // 
            // _textBoxAccuWeatherCode
            // 
            this._textBoxAccuWeatherCode.Location = new System.Drawing.Point(3, 111);
            this._textBoxAccuWeatherCode.Name = "_textBoxAccuWeatherCode";
            this._textBoxAccuWeatherCode.Size = new System.Drawing.Size(234, 21);
            this._textBoxAccuWeatherCode.TabIndex = 3;
            // 
            // WeatherCityDataForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this._textBoxAccuWeatherCode);
            this.Controls.Add(this._labelAccuWeatherCode);
            this.Controls.Add(this._textBoxState);
            this.Controls.Add(this._labelState);
            this.Controls.Add(this._textBoxCity);
            this.Controls.Add(this._labelCity);
            this.Menu = this._mainMenu;
            this.Name = "WeatherCityDataForm";
            this.Text = "City";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MainMenu _mainMenu;
        private System.Windows.Forms.MenuItem _menuItemOk;
        private System.Windows.Forms.MenuItem _menuItemCancel;
        private System.Windows.Forms.Label _labelCity;
        private System.Windows.Forms.TextBox _textBoxCity;
        private System.Windows.Forms.Label _labelState;
        private System.Windows.Forms.TextBox _textBoxState;
        private System.Windows.Forms.Label _labelAccuWeatherCode;
        private System.Windows.Forms.TextBox _textBoxAccuWeatherCode;
    }
}

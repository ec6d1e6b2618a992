namespace ZenneZaeatherDatabaseEditor
{
    using System;
    using System.Windows.Forms;

    // OptionForm is used to edit the weather server URL.
    public partial class OptionForm : Form
    {
        // Default server URL.
        private const string _defaultServerUrl = 
            "http://weather.example/htcweather/forecastdata.php?ac=YOUR_ACCESS_CODE&locCode=%25ls&version= 1&device=innovation";
        
        // Shown in the box when the stored URL can't be read; never stored as the URL.
        private const string _readErrorText = @"HKCU\Software\HTC\Manila don't exist";

        // Constructor
        public OptionForm()
        {
            // The controls must exist before the stored URL is loaded into the text box.
            InitializeComponent();

            // Set the controls text.
            GetWeatherServerUrl();
        }

        // Set Default server URL.
        private void _buttonSetDefaultServerUrl_Click(object sender, EventArgs e)
        {
            // This only fills the box; nothing is stored until OK is chosen.
            _textBoxServerUrl.Text = _defaultServerUrl;
        }

        // ok button was clicked. Save the server URL and close.
        private void _menuItemOk_Click(object sender, EventArgs e)
        {
            SetWeatherServerUrl();
            // OK is returned whether or not the save succeeded.
            this.DialogResult = DialogResult.OK;
        }

        // cancel button was clicked. Close.
        private void _menuItemCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        // Get the server URL from the registry.
        private bool GetWeatherServerUrl()
        {
            Microsoft.Win32.RegistryKey Key;
            object data = null;
            try
            {
                // CreateSubKey opens the key or creates it if absent, so a first run still reads
                // normally; any exception lands in the catch below.
                Key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\HTC\Manila");

                if (Key != null)
                {
                    data = Key.GetValue("Weather.ServerURLOverride");
                    Key.Close();

                    if (data == null)
                    {
                        _textBoxServerUrl.Text = "";
                    }
                    else
                    {
                        // The cast throws if the stored value is not a string, which ends in the
                        // catch and shows the error text.
                        _textBoxServerUrl.Text = (string)data;
                    }
                    return true;
                }
                else
                {
                    _textBoxServerUrl.Text = _readErrorText;
                    return false;
                }
            }
            catch
            {
                _textBoxServerUrl.Text = _readErrorText;
                return false;
            }
        }

        // Set the server URL to the registry.
        private bool SetWeatherServerUrl()
        {
            try
            {
                Microsoft.Win32.RegistryKey Key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\HTC\Manila");

                if (Key != null)
                {
                    // An empty box is never written, so clearing the text keeps the value already
                    // stored rather than deleting it; nor is the error text shown when reading failed.
                    if (!String.IsNullOrEmpty(_textBoxServerUrl.Text) && (_textBoxServerUrl.Text != _readErrorText))
                    {
                        Key.SetValue("Weather.ServerURLOverride", _textBoxServerUrl.Text, Microsoft.Win32.RegistryValueKind.String);
                        Key.Close();

                        return true;
                    }
                    else
                    {
                        Key.Close();
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }
    }

}

// We need this because CF doesn't have this enum
namespace System.Windows.Forms
{
    public enum DrawMode
    { 
        Normal = 0, 
        OwnerDrawFixed = 1, 
        OwnerDrawVariable = 2 
    };

    public delegate void DrawItemEventHandler(object sender, DrawItemEventArgs e);
}

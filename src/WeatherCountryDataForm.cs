namespace ZenneZaeatherDatabaseEditor
{
    using System;
    using System.Windows.Forms;

    // WeatherCountryDataForm is used to enter the name of a country.
    public partial class WeatherCountryDataForm : Form
    {
        private WeatherCountry _weatherCountry;
        private bool _changed;

        // Constructor
        private WeatherCountryDataForm(WeatherCountry WeatherCountry)
        {
            InitializeComponent();

            _weatherCountry = WeatherCountry;
            _textBoxCountry.Text = WeatherCountry.Name;
        }

        // Returns a new country on Ok, null on Cancel.
        internal static WeatherCountry CreateWeatherCountry()
        {
            WeatherCountry weatherCountry = new WeatherCountry(0, "");

            using (WeatherCountryDataForm form = new WeatherCountryDataForm(weatherCountry))
            {
                return (form.ShowDialog() == DialogResult.OK) ? weatherCountry : null;
            }
        }

        // Writes the name into the country and returns true only on Ok with a changed name.
        internal static bool EditWeatherCountry(WeatherCountry WeatherCountry)
        {
            using (WeatherCountryDataForm form = new WeatherCountryDataForm(WeatherCountry))
            {
                return (form.ShowDialog() == DialogResult.OK) && form._changed;
            }
        }

        // ok button was clicked. A new name that is already stored is refused and the form stays
        // open; otherwise the name is written into the country.
        private void _menuItemOk_Click(object sender, EventArgs e)
        {
            _changed = (_textBoxCountry.Text != _weatherCountry.Name);

            if (_changed && WeatherDatabase.WeatherCountryExists(_textBoxCountry.Text))
            {
                MessageBox.Show("The country " + _textBoxCountry.Text + " exists already.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }

            _weatherCountry.Name = _textBoxCountry.Text;
            this.DialogResult = DialogResult.OK;
        }

        // cancel button was clicked. Close.
        private void _menuItemCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}

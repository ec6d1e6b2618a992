namespace ZenneZaeatherDatabaseEditor
{
    using System;
    using System.Windows.Forms;

    // WeatherCityDataForm is used to enter the fields of a city; its country is not edited here.
    public partial class WeatherCityDataForm : Form
    {
        private WeatherCity _weatherCity;
        private bool _changed;

        // Constructor
        private WeatherCityDataForm(WeatherCity WeatherCity)
        {
            InitializeComponent();

            _weatherCity = WeatherCity;
            _textBoxCity.Text = WeatherCity.City;
            _textBoxState.Text = WeatherCity.State;
            _textBoxAccuWeatherCode.Text = WeatherCity.AccuWeatherCode;
        }

        // Returns a new city of the country on Ok, null on Cancel.
        internal static WeatherCity CreateWeatherCity(string Country)
        {
            WeatherCity weatherCity = new WeatherCity(0, Country, "", "", "");

            using (WeatherCityDataForm form = new WeatherCityDataForm(weatherCity))
            {
                return (form.ShowDialog() == DialogResult.OK) ? weatherCity : null;
            }
        }

        // Writes the fields into the city and returns true only on Ok with a change.
        internal static bool EditWeatherCity(WeatherCity WeatherCity)
        {
            using (WeatherCityDataForm form = new WeatherCityDataForm(WeatherCity))
            {
                return (form.ShowDialog() == DialogResult.OK) && form._changed;
            }
        }

        // ok button was clicked. A new name that is already stored is refused and the form stays
        // open; otherwise the fields are written into the city.
        private void _menuItemOk_Click(object sender, EventArgs e)
        {
            if ((_textBoxCity.Text != _weatherCity.City) && WeatherDatabase.WeatherCityExists(_textBoxCity.Text))
            {
                MessageBox.Show("The city " + _textBoxCity.Text + " exists already.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }

            _changed = (_textBoxCity.Text != _weatherCity.City) || (_textBoxState.Text != _weatherCity.State) ||
                (_textBoxAccuWeatherCode.Text != _weatherCity.AccuWeatherCode);

            _weatherCity.City = _textBoxCity.Text;
            _weatherCity.State = _textBoxState.Text;
            _weatherCity.AccuWeatherCode = _textBoxAccuWeatherCode.Text;
            this.DialogResult = DialogResult.OK;
        }

        // cancel button was clicked. Close.
        private void _menuItemCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}

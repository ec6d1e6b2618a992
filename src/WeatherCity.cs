/*
 * Holds one city row as it moves between the database and the forms: id, country, state, city name
 * and AccuWeather code, each readable and writable.
 */
namespace ZenneZaeatherDatabaseEditor
{
    internal class WeatherCity
    {
        private long _id;
        private string _city;
        private string _state;
        private string _country;
        private string _accuWeatherCode;


        /// <summary>
        /// Takes country before state before city; the database loader passes reader columns 3, 2
        /// and 1 to match this order.
        /// </summary>
        public WeatherCity(long Id, string Country, string State,
                            string City, string AccuWeatherCode)
        {
            _id = Id;
            _country = Country;
            _state = State;
            _city = City;
            _accuWeatherCode = AccuWeatherCode;
        }

        public long Id
        {
            get { return _id; }
            set { _id = value; }
        }
        
        public string City
        {
            get { return _city; }
            set { _city = value; }
        }

        public string Country
        {
            get { return _country; }
            set { _country = value; }
        }

        public string State
        {
            get { return _state; }
            set { _state = value; }
        }

        public string AccuWeatherCode
        {
            get { return _accuWeatherCode; }
            set { _accuWeatherCode = value; }
        }

        /// <summary>
        /// Only the city name is returned, so a list showing these objects shows no state or
        /// country.
        /// </summary>
        public override string ToString()
        {
            return _city;
        }
    }
}

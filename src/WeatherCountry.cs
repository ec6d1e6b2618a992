/*
 * Holds one country row, its database id and its name; ToString returns the name, so a control
 * listing these objects shows the country name.
 */
namespace ZenneZaeatherDatabaseEditor
{
    internal class WeatherCountry
    {
        private long _id;
        private string _name;

        public WeatherCountry(long Id, string Name)
        {
            _id = Id;
            _name = Name;
        }

        public long Id
        {
            get { return _id; }
            set { _id = value; }
        }
        
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public override string ToString()
        {
            return _name;
        }
    }
}

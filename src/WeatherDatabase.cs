/*
 * Reads and writes the countries and cities tables of one SQLite file at a fixed device path, and
 * reads or toggles that file's read-only attribute through native calls. All query methods share
 * the single static connection that the static constructor prepares: each opens it, runs its
 * commands and closes it in a finally block, so one call must finish before the next starts.
 * Failures are caught and reported only as false or null. Cities refer to their country by name
 * text rather than id, so country renames and deletes also rewrite or remove city rows matched on
 * that name.
 */
using System;
using System.Runtime.InteropServices;
using System.Data;
using System.IO;
using System.Data.SQLite;
using System.Collections.Generic;
using System.Text;

namespace ZenneZaeatherDatabaseEditor
{
    internal class WeatherDatabase
    {
        /// <summary>
        /// Native file attribute bit values; the read-only bit is the only one these members test
        /// or change.
        /// </summary>
        private enum FileAttributes : uint
        {
            FILE_ATTRIBUTE_ARCHIVE = 0x20,
            FILE_ATTRIBUTE_HIDDEN = 0x2,
            FILE_ATTRIBUTE_NORMAL = 0x80,
            FILE_ATTRIBUTE_READONLY = 0x1,
            FILE_ATTRIBUTE_SYSTEM = 0x4,
            FILE_ATTRIBUTE_TEMPORARY = 0x100,
        }

        /// <summary>
        /// Path of the database file, used by the connection string, the attribute calls and
        /// Compress.
        /// </summary>
        private const string WeatherDatabaseFileName = "\\Windows\\2330fc3c_manila";
        /// <summary>
        /// The one connection every query method shares; it is created closed and opened and closed
        /// anew inside each call.
        /// </summary>
        private static SQLiteConnection _conn;

        /// <summary>
        /// IsReadOnly reads and writes the file's attribute bits through these two imports.
        /// </summary>
        [DllImport("coredll.dll")]
        private static extern UInt32 GetFileAttributes(string lpFileName);

        [DllImport("coredll.dll")]
        private static extern Boolean SetFileAttributes(string lpFileName,
           UInt32 dwFileAttributes);

        /// <summary>
        /// Runs once before the first static member is used, so _conn is already built when any
        /// query method runs.
        /// </summary>
        static WeatherDatabase()
        {
            PrepareConnection();
        }

        public static bool IsReadOnly
        {
            get
            {
                // GetFileAttributes returns 0xFFFFFFFF when the file cannot be found or read,
                // which has the read-only bit set, so a missing file reports true.
                UInt32 attr = GetFileAttributes(WeatherDatabase.WeatherDatabaseFileName);

                if ((attr & (uint)FileAttributes.FILE_ATTRIBUTE_READONLY) != 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                // Reads the current bits first and changes only bit 0x1, so other attributes
                // survive; for example 0x21 with value false becomes 0x20, and 0x20 with value
                // true becomes 0x21.
                UInt32 attr = GetFileAttributes(WeatherDatabase.WeatherDatabaseFileName);
                
                if (value)
                {
                    attr |= (uint)FileAttributes.FILE_ATTRIBUTE_READONLY;
                }
                else
                {
                    attr &= ~((uint)FileAttributes.FILE_ATTRIBUTE_READONLY);
                }
                
                SetFileAttributes(WeatherDatabase.WeatherDatabaseFileName, attr);
            }
        }

        /// <summary>
        /// Hands the file to SQLiteConnection.CompressFile; any exception it throws is swallowed,
        /// so the caller learns nothing of the outcome.
        /// </summary>
        public static void Compress()
        {
            try
            {
                SQLiteConnection.CompressFile(WeatherDatabase.WeatherDatabaseFileName);
            }
            catch { }
        }

        #region Connection/Commands

        /// <summary>
        /// Only builds the connection and sets its connection string; nothing is opened here, so a
        /// problem with the file shows only when a query opens the connection.
        /// </summary>
        private static bool PrepareConnection()
        {
            try
            {
                _conn = new SQLiteConnection();
                _conn.ConnectionString = "data source=" + WeatherDatabase.WeatherDatabaseFileName;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        #region Manage Weather Countries

        /// <summary>
        /// Returns every country sorted by name, an empty list when the table has no rows, or null
        /// if any step throws, so callers must test for null before using the result.
        /// </summary>
        public static List<WeatherCountry> LoadWeatherCountryList()
        {
            try
            {
                List<WeatherCountry> countryList = new List<WeatherCountry>();

                using SQLiteCommand cmd = _conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "Select id, country from countries order by country";

                _conn.Open();
                // The reader and then the command are disposed as the try block ends, before Close
                // in the finally block, so no statement keeps the closed connection's file open.
                using SQLiteDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    // Column 0 is read as the 64-bit id and column 1 as the name; a NULL name
                    // makes GetString throw and the whole load returns null.
                    WeatherCountry country = new WeatherCountry(reader.GetInt64(0), reader.GetString(1));
                    countryList.Add(country);
                }

                return countryList;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                // Closes only a connection this call left open, so an exception before Open needs
                // no extra handling and the next method can open _conn again.
                if (_conn.State == ConnectionState.Open)
                {
                    _conn.Close();
                }
            }
        }

        /// <summary>
        /// Inserts only the name, lets the table assign the id, then copies that id into
        /// Country.Id; returns true when the insert changed at least one row, false on any
        /// exception.
        /// </summary>
        public static bool StoreWeatherCountry(WeatherCountry Country)
        {
            try
            {
                SQLiteCommand cmd = _conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "Insert Into countries (country) Values(@country)";
                SQLiteParameter param = cmd.Parameters.Add("@country", DbType.String);
                param.Value = Country.Name;

                _conn.Open();
                int rows = cmd.ExecuteNonQuery();
                cmd.Dispose();

                cmd = _conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                // The new id is taken as the highest id in the table after the insert, read on the
                // same open connection before it closes.
                cmd.CommandText = "Select id From countries Order By id Desc Limit 1";
                long newId = (long)cmd.ExecuteScalar();
                cmd.Dispose();

                // Country.Id is overwritten before the row count is checked, so the caller's
                // object carries the fetched id even when this returns false for zero rows.
                Country.Id = newId;

                if (rows > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (_conn.State == ConnectionState.Open)
                {
                    _conn.Close();
                }
            }
        }

        /// <summary>
        /// Counts rows whose country text equals CountryName as SQLite compares it; returns false
        /// both when none match and when the query throws, so false does not prove absence.
        /// </summary>
        public static bool WeatherCountryExists(string CountryName)
        {
            try
            {
                using SQLiteCommand cmd = _conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "Select Count(*) From countries Where country=@country";
                SQLiteParameter param = cmd.Parameters.Add("@country", DbType.String);
                param.Value = CountryName;

                _conn.Open();
                int count = Convert.ToInt32(cmd.ExecuteScalar());

                if (count > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (_conn.State == ConnectionState.Open)
                {
                    _conn.Close();
                }
            }
        }

        /// <summary>
        /// Matches by id, so the name may change freely; the country's cities, which refer to it by
        /// name, are moved to the new name with it.
        /// </summary>
        public static bool UpdateWeatherCountry(WeatherCountry Country)
        {
            try
            {
                using SQLiteCommand cmd = _conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                // Cities are updated first because the subquery reads the old name from countries;
                // run after the countries update, it would find the new name and leave the cities
                // on the old one. For example, renaming id 7 from "Espana" to "Spain" moves cities
                // with country "Espana" to "Spain", then renames the country row.
                cmd.CommandText = "Update cities Set country=@country Where country=(Select country From countries Where id=@id); " +
                    "Update countries Set country=@country Where id=@id";
                SQLiteParameter param = cmd.Parameters.Add("@id", DbType.Int64);
                param.Value = Country.Id;
                param = cmd.Parameters.Add("@country", DbType.String);
                param.Value = Country.Name;

                _conn.Open();
                // True when ExecuteNonQuery reports any changed row for the two statements
                // together.
                int rows = cmd.ExecuteNonQuery();

                if (rows > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (_conn.State == ConnectionState.Open)
                {
                    _conn.Close();
                }
            }
        }

        /// <summary>
        /// Deletes the country row by id, then removes cities matched on Country.Name; the returned
        /// value reflects only the country delete.
        /// </summary>
        public static bool DeleteWeatherCountry(WeatherCountry Country)
        {
            try
            {
                using SQLiteCommand cmd = _conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "Delete From countries Where id=@id";
                SQLiteParameter param = cmd.Parameters.Add("@id", DbType.Int64);
                param.Value = Country.Id;

                _conn.Open();
                int rows = cmd.ExecuteNonQuery();

                if (rows > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (_conn.State == ConnectionState.Open)
                {
                    _conn.Close();
                }

                // Runs in finally after Close, so the cities go even when the country delete
                // failed or changed nothing; it comes after Close because DeleteWeatherCity opens
                // the same shared _conn itself.
                DeleteWeatherCity(Country);
            }
        }

        /// <summary>
        /// All cities of every country, ordered by name as the per-country overload orders them;
        /// returns null on error.
        /// </summary>
        public static List<WeatherCity> LoadWeatherCityList()
        {
            return LoadWeatherCityList(null);
        }

        /// <summary>
        /// Cities are matched by country name, not id, so Country.Name must equal the stored text
        /// exactly; a null Country loads every city. Returns null on error.
        /// </summary>
        public static List<WeatherCity> LoadWeatherCityList(WeatherCountry Country)
        {
            try
            {
                List<WeatherCity> cityList = new List<WeatherCity>();

                using SQLiteCommand cmd = _conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                // A null Country drops the where clause and its parameter, giving every city in
                // all countries.
                if (Country == null)
                {
                    cmd.CommandText = "Select id, cityName, state ,country, accuweatherCode from cities order by cityName";
                }
                else
                {
                    cmd.CommandText = "Select id, cityName, state ,country, accuweatherCode from cities where country=@country order by cityName";
                    SQLiteParameter param = cmd.Parameters.Add("@country", DbType.String);
                    param.Value = Country.Name;
                }

                _conn.Open();
                using SQLiteDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    // The constructor takes country, state, city, so columns 3, 2 and 1 are passed
                    // in that order; any NULL text column makes GetString throw and the method
                    // return null rather than a partial list.
                    WeatherCity city = new WeatherCity(reader.GetInt64(0), 
                                                       reader.GetString(3), 
                                                       reader.GetString(2), 
                                                       reader.GetString(1),
                                                       reader.GetString(4));
                    cityList.Add(city);
                }

                return cityList;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                if (_conn.State == ConnectionState.Open)
                {
                    _conn.Close();
                }
            }
        }

        #endregion

        #region Manage Weather Cities

        /// <summary>
        /// Matches cityName across all countries, so a city of the same name in another country
        /// also counts; false also comes back when the query throws.
        /// </summary>
        public static bool WeatherCityExists(string CityName)
        {
            try
            {
                using SQLiteCommand cmd = _conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "Select Count(*) From cities Where cityName=@cityName";
                SQLiteParameter param = cmd.Parameters.Add("@cityName", DbType.String);
                param.Value = CityName;

                _conn.Open();
                int count = Convert.ToInt32(cmd.ExecuteScalar());

                if (count > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (_conn.State == ConnectionState.Open)
                {
                    _conn.Close();
                }
            }
        }

        /// <summary>
        /// Inserts a city with region set to an empty string and latitude and longitude to 0, then
        /// stores the highest id in the table into City.Id; returns true when the insert changed a
        /// row.
        /// </summary>
        public static bool StoreWeatherCity(WeatherCity City)
        {
            try
            {
                SQLiteCommand cmd = _conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "Insert Into cities (cityName,region,state,country,latitude,longitude,accuweatherCode) Values(@cityName,'',@state,@country,0,0,@accuweatherCode)";
                SQLiteParameter param = cmd.Parameters.Add("@cityName", DbType.String);
                param.Value = City.City;
                param = cmd.Parameters.Add("@state", DbType.String);
                param.Value = City.State;
                param = cmd.Parameters.Add("@country", DbType.String);
                param.Value = City.Country;
                param = cmd.Parameters.Add("@accuweatherCode", DbType.String);
                param.Value = City.AccuWeatherCode;

                _conn.Open();
                int rows = cmd.ExecuteNonQuery();
                cmd.Dispose();

                cmd = _conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "Select id From cities Order By id Desc Limit 1";
                long newId = (long)cmd.ExecuteScalar();
                cmd.Dispose();

                City.Id = newId;
                
                if (rows > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (_conn.State == ConnectionState.Open)
                {
                    _conn.Close();
                }
            }
        }

        /// <summary>
        /// Rewrites name, state, country and code of the row whose id is City.Id; region and
        /// coordinates stay as stored. Returns false when no row has that id or on any exception.
        /// </summary>
        public static bool UpdateWeatherCity(WeatherCity City)
        {
            try
            {
                using SQLiteCommand cmd = _conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "Update cities Set cityName=@cityName,state=@state,country=@country,accuweatherCode=@accuweatherCode Where id=@id";
                SQLiteParameter param = cmd.Parameters.Add("@id", DbType.Int64);
                param.Value = City.Id;
                param = cmd.Parameters.Add("@cityName", DbType.String);
                param.Value = City.City;
                param = cmd.Parameters.Add("@state", DbType.String);
                param.Value = City.State;
                param = cmd.Parameters.Add("@country", DbType.String);
                param.Value = City.Country;
                param = cmd.Parameters.Add("@accuweatherCode", DbType.String);
                param.Value = City.AccuWeatherCode;

                _conn.Open();
                int rows = cmd.ExecuteNonQuery();

                if (rows > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (_conn.State == ConnectionState.Open)
                {
                    _conn.Close();
                }
            }
        }

        /// <summary>
        /// Deletes the single row with City.Id; false when no row had that id or the delete threw.
        /// </summary>
        public static bool DeleteWeatherCity(WeatherCity City)
        {
            try
            {
                using SQLiteCommand cmd = _conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "Delete From Cities Where id=@id";
                SQLiteParameter param = cmd.Parameters.Add("@id", DbType.Int64);
                param.Value = City.Id;

                _conn.Open();
                int rows = cmd.ExecuteNonQuery();

                if (rows > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (_conn.State == ConnectionState.Open)
                {
                    _conn.Close();
                }
            }
        }

        /// <summary>
        /// Removes every city whose country text equals the country's name; the id is not used, so
        /// this also works after the country row is gone, as DeleteWeatherCountry relies on.
        /// </summary>
        public static bool DeleteWeatherCity(WeatherCountry WeatherCountry)
        {
            try
            {
                using SQLiteCommand cmd = _conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "Delete From Cities Where country=@country";
                SQLiteParameter param = cmd.Parameters.Add("@country", DbType.String);
                param.Value = WeatherCountry.Name;

                _conn.Open();
                int rows = cmd.ExecuteNonQuery();

                // Returns false when the country had no cities, even though the delete itself
                // succeeded.
                if (rows > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (_conn.State == ConnectionState.Open)
                {
                    _conn.Close();
                }
            }
        }


        #endregion
    }
}

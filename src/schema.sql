-- The phone's weather database (\Windows\2330fc3c_manila): the tables and columns that
-- WeatherDatabase.cs reads and writes. A city names its country by the country's name.
CREATE TABLE countries (
    id INTEGER PRIMARY KEY,
    country TEXT
);

CREATE TABLE cities (
    id INTEGER PRIMARY KEY,
    cityName TEXT,
    region TEXT,
    state TEXT,
    country TEXT,
    latitude REAL,
    longitude REAL,
    accuweatherCode TEXT
);

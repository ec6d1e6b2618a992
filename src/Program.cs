/*
 * Shows the country list form as the main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace ZenneZaeatherDatabaseEditor
{
    static class Program
    {
        [MTAThread]
        static void Main()
        {
            Application.Run(new WeatherCountryListForm());
        }
    }
}

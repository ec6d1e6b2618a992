/*
 * Drives a country's city list and its dialogs as a user would, through Ui.Run, where each lambda
 * after the first runs on the next form to come to the top, in order: list, dialog, message box
 * and back. Each test ends by choosing Back so the modal list closes and Run returns, then checks
 * what the database holds. The seeded data gives Germany three cities and France one, and the city
 * names sort as Berlin, Hamburg, Munich.
 */
using System.Linq;
using Xunit;

namespace ZenneZaeatherDatabaseEditor.Tests
{
    public class WeatherCityListFormTests
    {
        private readonly WeatherCountry _germany = new WeatherCountry(1, "Germany");

        public WeatherCityListFormTests()
        {
            Ui.NewDatabase(Ui.Countries);
        }

        [Fact]
        public void CitiesShowsOnlyThatCountrysCitiesInNameOrderWithTheirState()
        {
            using (WeatherCountryListForm form = new WeatherCountryListForm())
            {
                // Index 2 is Germany in the name order Austria, France, Germany.
                Ui.List(form).SelectedIndex = 2;
                Ui.Run(() => Ui.Choose(form.Menu, "Edit", "Cities ..."),
                    cities =>
                    {
                        Assert.Equal("Germany", cities.Text);
                        // Paris stays out as France's city; Berlin shows its state in brackets,
                        // while Munich and Hamburg, whose state is empty, show the name alone.
                        Assert.Equal(new[] { "Berlin (BE)", "Hamburg", "Munich" }, Ui.Rows(cities));
                        Ui.Choose(cities.Menu, "Back");
                    });
            }
        }

        [Fact]
        public void AddCityStoresItUnderTheCountry()
        {
            Ui.Run(() => WeatherCityListForm.ShowDialog(_germany),
                cities => Ui.Choose(cities.Menu, "Edit", "Add City"),
                dialog => { Ui.Fill(dialog, "Bonn", "NW", "EUR|DE|GM001|BONN"); Ui.Choose(dialog.Menu, "Ok"); },
                cities =>
                {
                    Assert.Equal(new[] { "Berlin (BE)", "Bonn (NW)", "Hamburg", "Munich" }, Ui.Rows(cities));
                    Ui.Choose(cities.Menu, "Back");
                });

            // Four cities are seeded, so the new one is expected at id 5; Query joins columns with
            // '|', so the empty region gives Bonn||NW, and the code's own bars follow Germany.
            Assert.Equal(new[] { "Bonn||NW|Germany|EUR|DE|GM001|BONN" }, Ui.Query("Select cityName, region, state, country, accuweatherCode From cities Where id=5"));
        }

        [Fact]
        public void ANameThatExistsInAnyCountryIsRefusedAndTheDialogStaysOpen()
        {
            // Paris belongs to France, yet is refused for Germany too; after the message box the
            // same data dialog must come back, and Cancel leaves the four cities.
            Ui.Run(() => WeatherCityListForm.ShowDialog(_germany),
                cities => Ui.Choose(cities.Menu, "Edit", "Add City"),
                dialog => { Ui.Fill(dialog, "Paris"); Ui.Choose(dialog.Menu, "Ok"); },
                message => Ui.Press(message, "OK"),
                dialog => { Assert.IsType<WeatherCityDataForm>(dialog); Ui.Choose(dialog.Menu, "Cancel"); },
                cities => Ui.Choose(cities.Menu, "Back"));

            Assert.Equal(4, Ui.Query("Select id From cities").Count);
        }

        [Fact]
        public void EditCityShowsItsFieldsAndCancelKeepsThem()
        {
            // The list opens with Berlin selected, so index 2 picks Munich; the dialog's boxes in
            // tab order hold name, state and code.
            Ui.Run(() => WeatherCityListForm.ShowDialog(_germany),
                cities => { Ui.List(cities).SelectedIndex = 2; Ui.Choose(cities.Menu, "Edit", "Edit City"); },
                dialog =>
                {
                    Assert.Equal(new[] { "Munich", "", "EUR|DE|GM011|MUNICH" }, Ui.Texts(dialog));
                    Ui.Fill(dialog, "Nuremberg");
                    Ui.Choose(dialog.Menu, "Cancel");
                },
                cities => Ui.Choose(Ui.List(cities).ContextMenu, "Edit City"),
                dialog => { Ui.Fill(dialog, "München", "BY"); Ui.Choose(dialog.Menu, "Ok"); },
                cities =>
                {
                    Assert.Equal(new[] { "Berlin (BE)", "Hamburg", "München (BY)" }, Ui.Rows(cities));
                    Ui.Choose(cities.Menu, "Back");
                });

            // Munich was the first city inserted, so it is expected at id 1.
            Assert.Equal(new[] { "München|BY|Germany" }, Ui.Query("Select cityName, state, country From cities Where id=1"));
        }

        [Fact]
        public void DeleteCityAsksFirst()
        {
            // No row is set, so the delete acts on the first row, Berlin; No keeps all three, Yes
            // removes it.
            Ui.Run(() => WeatherCityListForm.ShowDialog(_germany),
                cities => Ui.Choose(cities.Menu, "Edit", "Delete City"),
                message => Ui.Press(message, "No"),
                cities =>
                {
                    Assert.Equal(3, Ui.Rows(cities).Length);
                    Ui.Choose(cities.Menu, "Edit", "Delete City");
                },
                message => Ui.Press(message, "Yes"),
                cities =>
                {
                    Assert.Equal(new[] { "Hamburg", "Munich" }, Ui.Rows(cities));
                    Ui.Choose(cities.Menu, "Back");
                });

            // Only Berlin is gone from the table; the other countries' cities are untouched.
            Assert.Equal(new[] { "Hamburg", "Munich", "Paris" }, Ui.Query("Select cityName From cities Order By cityName"));
        }
    }
}

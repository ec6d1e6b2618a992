/*
 * Tests the country list form: loading in name order, adding, renaming and deleting through menus
 * and dialogs, which menu items are enabled, the options dialog that writes a registry value, and
 * compaction on exit. Each test runs on a freshly built database; the form is only constructed,
 * not shown, except where Exit must close it, and its modal dialogs are driven through Ui.Run,
 * which steps through each form that comes to the top.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace ZenneZaeatherDatabaseEditor.Tests
{
    public class WeatherCountryListFormTests
    {
        public WeatherCountryListFormTests()
        {
            Ui.NewDatabase(Ui.Countries);
        }

        [Fact]
        public void ListShowsTheCountriesInNameOrderWithTheFirstSelected()
        {
            using (WeatherCountryListForm form = new WeatherCountryListForm())
            {
                Assert.Equal(new[] { "Austria", "France", "Germany" }, Ui.Rows(form));
                Assert.Equal(0, Ui.List(form).SelectedIndex);
            }
        }

        [Fact]
        public void StartMakesAReadOnlyDatabaseWritable()
        {
            // The file is made read-only before the form is built, so its constructor must clear
            // the flag and still load all three countries.
            File.SetAttributes(Ui.DatabaseFile, FileAttributes.ReadOnly);

            using (WeatherCountryListForm form = new WeatherCountryListForm())
            {
                Assert.Equal(0, (int)(File.GetAttributes(Ui.DatabaseFile) & FileAttributes.ReadOnly));
                Assert.Equal(3, Ui.Rows(form).Length);
            }
        }

        [Fact]
        public void AddCountryStoresItAndReloadsTheList()
        {
            using (WeatherCountryListForm form = new WeatherCountryListForm())
            {
                // The one step fills the Add Country dialog; once it closes, the list must be
                // reloaded with Belgium in name order.
                Ui.Run(() => Ui.Choose(form.Menu, "Edit", "Add Country"),
                    dialog => { Ui.Fill(dialog, "Belgium"); Ui.Choose(dialog.Menu, "Ok"); });

                Assert.Equal(new[] { "Austria", "Belgium", "France", "Germany" }, Ui.Rows(form));
                Assert.Single(Ui.Query("Select id From countries Where country='Belgium'"));
            }
        }

        [Fact]
        public void ANameThatExistsIsRefusedAndTheDialogStaysOpen()
        {
            using (WeatherCountryListForm form = new WeatherCountryListForm())
            {
                // France exists, so Ok shows a message box and the same data dialog must come
                // back; Cancel then leaves the list unchanged.
                Ui.Run(() => Ui.Choose(form.Menu, "Edit", "Add Country"),
                    dialog => { Ui.Fill(dialog, "France"); Ui.Choose(dialog.Menu, "Ok"); },
                    message => Ui.Press(message, "OK"),
                    dialog => { Assert.IsType<WeatherCountryDataForm>(dialog); Ui.Choose(dialog.Menu, "Cancel"); });

                Assert.Equal(new[] { "Austria", "France", "Germany" }, Ui.Rows(form));
            }
        }

        [Fact]
        public void RenameKeepsTheCitiesOfTheCountry()
        {
            using (WeatherCountryListForm form = new WeatherCountryListForm())
            {
                Ui.List(form).SelectedIndex = 2;
                Ui.Run(() => Ui.Choose(form.Menu, "Edit", "Edit Country"),
                    dialog => { Assert.Equal(new[] { "Germany" }, Ui.Texts(dialog)); Ui.Fill(dialog, "Deutschland"); Ui.Choose(dialog.Menu, "Ok"); });

                Assert.Equal(new[] { "Austria", "Deutschland", "France" }, Ui.Rows(form));
                // Renaming also rewrites the country column of Germany's three cities, so none is
                // left under the old name.
                Assert.Equal(new[] { "Berlin", "Hamburg", "Munich" }, Ui.Query("Select cityName From cities Where country='Deutschland' Order By cityName"));
                Assert.Equal(new[] { "Paris" }, Ui.Query("Select cityName From cities Where country='France'"));
            }
        }

        [Fact]
        public void DeleteAsksFirstAndRemovesTheCountryWithItsCities()
        {
            using (WeatherCountryListForm form = new WeatherCountryListForm())
            {
                Ui.List(form).SelectedIndex = 2;
                // The context menu's delete is refused with No, so all three countries and four
                // cities remain.
                Ui.Run(() => Ui.Choose(Ui.List(form).ContextMenu, "Delete Country"), message => Ui.Press(message, "No"));
                Assert.Equal(new[] { "Austria", "France", "Germany" }, Ui.Rows(form));
                Assert.Equal(4, Ui.Query("Select id From cities").Count);

                Ui.List(form).SelectedIndex = 2;
                Ui.Run(() => Ui.Choose(form.Menu, "Edit", "Delete Country"), message => Ui.Press(message, "Yes"));
                Assert.Equal(new[] { "Austria", "France" }, Ui.Rows(form));
                // Yes removes Germany and its three cities, leaving only Paris's row.
                Assert.Equal(new[] { "France" }, Ui.Query("Select country From cities"));
            }
        }

        [Fact]
        public void CountryItemsAreDisabledWhileNoCountryIsSelected()
        {
            // An empty database leaves the list without rows, so no country can be selected.
            Ui.NewDatabase("");
            using (WeatherCountryListForm form = new WeatherCountryListForm())
            {
                MenuItem edit = form.Menu.MenuItems[1];
                // Choose raises Popup only on the way to a click, so it is raised here directly to
                // let the Edit menu set its items' Enabled flags.
                Ui.Call(edit, "OnPopup", EventArgs.Empty);
                Assert.Equal(new[] { true, true, false, true, true, false, true, false }, edit.MenuItems.Cast<MenuItem>().Select(m => m.Enabled));
            }
        }

        [Fact]
        public void OptionsStoreTheTypedServerUrlOnOkOnly()
        {
            using (WeatherCountryListForm form = new WeatherCountryListForm())
            {
                // The first run stores a typed URL; the second shows it, lets Set Default URL
                // replace the box's text, then cancels; the third empties the box and confirms.
                Ui.Run(() => Ui.Choose(form.Menu, "Edit", "Options ..."),
                    dialog => { Ui.Fill(dialog, "http://localhost/forecast"); Ui.Choose(dialog.Menu, "Ok"); });
                Ui.Run(() => Ui.Choose(form.Menu, "Edit", "Options ..."),
                    dialog =>
                    {
                        Assert.Equal(new[] { "http://localhost/forecast" }, Ui.Texts(dialog));
                        Ui.Press(dialog, "Set Default URL");
                        Assert.StartsWith("http://", Ui.Texts(dialog)[0]);
                        Assert.NotEqual("http://localhost/forecast", Ui.Texts(dialog)[0]);
                        Ui.Choose(dialog.Menu, "Cancel");
                    });
                Ui.Run(() => Ui.Choose(form.Menu, "Edit", "Options ..."),
                    dialog => { Ui.Fill(dialog, ""); Ui.Choose(dialog.Menu, "Ok"); });

                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\HTC\Manila", true))
                {
                    // The typed URL must survive both the cancelled default and the Ok with an
                    // empty box; deleting the value keeps it out of later runs.
                    Assert.Equal("http://localhost/forecast", key.GetValue("Weather.ServerURLOverride"));
                    key.DeleteValue("Weather.ServerURLOverride");
                }
            }
        }

        [Fact]
        public void ExitClosesTheFormAndCompressesTheDatabase()
        {
            // hex of 500000 random bytes is a million-character name; deleting it leaves the file
            // large with free pages until it is compacted.
            Ui.Query("Insert Into countries (country) Values (hex(randomblob(500000))); Delete From countries Where length(country) > 100");
            long size = new FileInfo(Ui.DatabaseFile).Length;

            // Not in a using block, since choosing Exit must close and dispose the form itself.
            WeatherCountryListForm form = new WeatherCountryListForm();
            form.Show();
            Ui.Choose(form.Menu, "Exit");

            Assert.True(form.IsDisposed);
            // Exit must shrink the file below a tenth of its padded size, which only compaction
            // gives.
            Assert.True(new FileInfo(Ui.DatabaseFile).Length < size / 10);
        }
    }
}

/*
 * Keeps a list of the countries stored in WeatherDatabase and lets the user add, rename and delete
 * them, open a country's cities or open the options. The main Edit menu and the context menu share
 * one set of click handlers and one Popup handler, and both act on the list box's selected item.
 * Each change is handled the same way: a dialog edits a WeatherCountry object, the database is
 * written, and the whole list is reloaded from the database. The database is compressed whenever
 * the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.WindowsCE.Forms;

namespace ZenneZaeatherDatabaseEditor
{
    /// <summary>
    /// The main screen: the list of countries, from which each country's cities are opened.
    /// </summary>
    public class WeatherCountryListForm : Form
    {
        /// <summary>
        /// Holds the InputPanel; Dispose frees it together with the list box font.
        /// </summary>
        private IContainer components = null;

        private MainMenu _mainMenu;
        private MenuItem _menuItemExit;
        private MenuItem _menuItemEdit;
        private MenuItem _menuItemOptions;
        /// <summary>
        /// menuItem1 to menuItem6 are the "-" separators of the two menus and have no handlers.
        /// </summary>
        private MenuItem menuItem1;
        private MenuItem _menuItemCities;
        private MenuItem menuItem2;
        private MenuItem _menuItemAddCountry;
        private MenuItem _menuItemEditCountry;
        private MenuItem menuItem3;
        private MenuItem _menuItemDeleteCountry;
        private InputPanel _inputPanel;
        private Panel _panel;

        private ContextMenu _contextMenu;
        private MenuItem _cmenuItemOptions;
        private MenuItem menuItem4;
        private MenuItem _cmenuItemCities;
        private MenuItem menuItem5;
        private MenuItem _cmenuItemAddCountry;
        private MenuItem _cmenuItemEditCountry;
        private MenuItem menuItem6;
        private MenuItem _cmenuItemDeleteCountry;

        /// <summary>
        /// Built in code by InitializeWeatherCountryListBox rather than by the designer, so it is
        /// still null until the constructor has run that method.
        /// </summary>
        private ListBoxEx _listBoxWeatherCountry;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                // The list box font is created by InitializeWeatherCountryListBox, so the form
                // disposes it here.
                _listBoxWeatherCountry.Font.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._mainMenu = new System.Windows.Forms.MainMenu();
            this._menuItemExit = new System.Windows.Forms.MenuItem();
            this._menuItemEdit = new System.Windows.Forms.MenuItem();
            this._menuItemOptions = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this._menuItemCities = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this._menuItemAddCountry = new System.Windows.Forms.MenuItem();
            this._menuItemEditCountry = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this._menuItemDeleteCountry = new System.Windows.Forms.MenuItem();
            this.components = new System.ComponentModel.Container();
            this._inputPanel = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this._panel = new System.Windows.Forms.Panel();
            this._contextMenu = new System.Windows.Forms.ContextMenu();
            this._cmenuItemOptions = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this._cmenuItemCities = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this._cmenuItemAddCountry = new System.Windows.Forms.MenuItem();
            this._cmenuItemEditCountry = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this._cmenuItemDeleteCountry = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // _mainMenu
            // 
            this._mainMenu.MenuItems.Add(this._menuItemExit);
            this._mainMenu.MenuItems.Add(this._menuItemEdit);
            // 
            // _menuItemExit
            // 
            this._menuItemExit.Text = "Exit";
            this._menuItemExit.Click += new System.EventHandler(this._menuItemExit_Click);
            // 
            // _menuItemEdit
            // 
            this._menuItemEdit.MenuItems.Add(this._menuItemOptions);
            this._menuItemEdit.MenuItems.Add(this.menuItem1);
            this._menuItemEdit.MenuItems.Add(this._menuItemCities);
            this._menuItemEdit.MenuItems.Add(this.menuItem2);
            this._menuItemEdit.MenuItems.Add(this._menuItemAddCountry);
            this._menuItemEdit.MenuItems.Add(this._menuItemEditCountry);
            this._menuItemEdit.MenuItems.Add(this.menuItem3);
            this._menuItemEdit.MenuItems.Add(this._menuItemDeleteCountry);
            this._menuItemEdit.Text = "Edit";
            this._menuItemEdit.Popup += new System.EventHandler(this._menuItemEdit_Popup);
            // 
            // _menuItemOptions
            // 
            this._menuItemOptions.Text = "Options ...";
            this._menuItemOptions.Click += new System.EventHandler(this._menuItemOptions_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "-";
            // 
            // _menuItemCities
            // 
            this._menuItemCities.Text = "Cities ...";
            this._menuItemCities.Click += new System.EventHandler(this._menuItemCities_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "-";
            // 
            // _menuItemAddCountry
            // 
            this._menuItemAddCountry.Text = "Add Country";
            this._menuItemAddCountry.Click += new System.EventHandler(this._menuItemAddCountry_Click);
            // 
            // _menuItemEditCountry
            // 
            this._menuItemEditCountry.Text = "Edit Country";
            this._menuItemEditCountry.Click += new System.EventHandler(this._menuItemEditCountry_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "-";
            // 
            // _menuItemDeleteCountry
            // 
            this._menuItemDeleteCountry.Text = "Delete Country";
            this._menuItemDeleteCountry.Click += new System.EventHandler(this._menuItemDeleteCountry_Click);
            // 
            // _inputPanel
            // 
            this._inputPanel.EnabledChanged += new System.EventHandler(this._inputPanel_EnabledChanged);
            // 
            // _panel
            // 
            this._panel.Location = new System.Drawing.Point(17, 28);
            this._panel.Name = "_panel";
            this._panel.Size = new System.Drawing.Size(220, 223);
            this._panel.Resize += new System.EventHandler(this._panel_Resize);
            // 
            // _contextMenu
            // 
            this._contextMenu.MenuItems.Add(this._cmenuItemOptions);
            this._contextMenu.MenuItems.Add(this.menuItem4);
            this._contextMenu.MenuItems.Add(this._cmenuItemCities);
            this._contextMenu.MenuItems.Add(this.menuItem5);
            this._contextMenu.MenuItems.Add(this._cmenuItemAddCountry);
            this._contextMenu.MenuItems.Add(this._cmenuItemEditCountry);
            this._contextMenu.MenuItems.Add(this.menuItem6);
            this._contextMenu.MenuItems.Add(this._cmenuItemDeleteCountry);
            this._contextMenu.Popup += new System.EventHandler(this._menuItemEdit_Popup);
            // 
            // _cmenuItemOptions
            // 
            this._cmenuItemOptions.Text = "Options ...";
            this._cmenuItemOptions.Click += new System.EventHandler(this._menuItemOptions_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "-";
            // 
            // _cmenuItemCities
            // 
            this._cmenuItemCities.Text = "Cities ...";
            this._cmenuItemCities.Click += new System.EventHandler(this._menuItemCities_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "-";
            // 
            // _cmenuItemAddCountry
            // 
            this._cmenuItemAddCountry.Text = "Add Country";
            this._cmenuItemAddCountry.Click += new System.EventHandler(this._menuItemAddCountry_Click);
            // 
            // _cmenuItemEditCountry
            // 
            this._cmenuItemEditCountry.Text = "Edit Country";
            this._cmenuItemEditCountry.Click += new System.EventHandler(this._menuItemEditCountry_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Text = "-";
            // 
            // _cmenuItemDeleteCountry
            // 
            this._cmenuItemDeleteCountry.Text = "Delete Country";
            this._cmenuItemDeleteCountry.Click += new System.EventHandler(this._menuItemDeleteCountry_Click);
            // 
            // WeatherCountryListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this._panel);
            this.KeyPreview = true;
            this.Menu = this._mainMenu;
            this.Name = "WeatherCountryListForm";
            this.Text = "Weather Database";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.WeatherCountryListForm_Closing);
            this.Resize += new System.EventHandler(this.WeatherCountryListForm_Resize);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// InitializeComponent must run first because the list box setup reads _panel and
        /// _contextMenu.
        /// </summary>
        public WeatherCountryListForm()
        {
            InitializeComponent();

            // Create list box edit view
            InitializeWeatherCountryListBox();

            // If clearing the write protection fails, a warning is shown, the application is told
            // to exit, and the list is never loaded.
            if (WeatherDatabase.IsReadOnly)
            {
                WeatherDatabase.IsReadOnly = false;
                if (WeatherDatabase.IsReadOnly)
                {
                    MessageBox.Show("The file's write protection couldn't be removed.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    Application.Exit();
                    return;
                }
            }

            // Weather country list and view
            UpdateCountryListView();
        }

        #region Forms Events

        private void WeatherCountryListForm_Closing(object sender, CancelEventArgs e)
        {
            // Runs on every close, including the Exit menu, since closing the main form is how the
            // program ends.
            WeatherDatabase.Compress();
        }

        private void WeatherCountryListForm_Resize(object sender, EventArgs e)
        {
            // Makes the panel fill the client area; the panel's own Resize handler then sizes the
            // list box to match.
            _panel.Bounds = new Rectangle(0, 0, ClientSize.Width, ClientSize.Height);
        }

        private void _inputPanel_EnabledChanged(object sender, EventArgs e)
        {
            if (_inputPanel.Enabled)
            {
                // Leaves room for the on-screen keyboard: with a client height of 268 and an input
                // panel 80 high, the panel becomes 188 high.
                _panel.Height = (ClientSize.Height - _inputPanel.Bounds.Height);
            }
            else
            {
                _panel.Height = (ClientSize.Height);
            }
        }

        private void _listBoxWeatherCountry_DrawItem(object sender, DrawItemEventArgs e)
        {
            try
            {
                // Every item in this list box is a WeatherCountryListItem, because
                // CreateWeatherCountryListBoxItems adds only that type.
                WeatherCountryListItem wcli = (WeatherCountryListItem)_listBoxWeatherCountry.Items[e.Index];
                wcli.Draw(e.Graphics, _listBoxWeatherCountry.Font, e.Bounds);
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Menu Events

        private void _menuItemExit_Click(object sender, EventArgs e)
        {
            // Closing the main form ends the program.
            this.Close();
        }

        /// <summary>
        /// Shared by the main Edit menu and the context menu. Cities, Edit and Delete are enabled
        /// only while a country is selected.
        /// </summary>
        private void _menuItemEdit_Popup(object sender, EventArgs e)
        {
            // A SelectedIndex of -1 means nothing is selected; the other five items copy this one
            // result.
            _menuItemCities.Enabled = (_listBoxWeatherCountry.SelectedIndex >= 0);
            _menuItemEditCountry.Enabled = _menuItemCities.Enabled;
            _menuItemDeleteCountry.Enabled = _menuItemCities.Enabled;

            _cmenuItemCities.Enabled = _menuItemCities.Enabled;
            _cmenuItemEditCountry.Enabled = _menuItemCities.Enabled;
            _cmenuItemDeleteCountry.Enabled = _menuItemCities.Enabled;
        }

        private void _menuItemOptions_Click(object sender, EventArgs e)
        {
            // The using block disposes the options dialog after it closes; its result is not used.
            using (OptionForm optionForm = new OptionForm())
            {
                optionForm.ShowDialog();
            }
        }

        private void _menuItemCities_Click(object sender, EventArgs e)
        {
            WeatherCountryListItem wcli = SelectedWeatherCountryListItem();

            if (wcli != null)
            {
                // The country list is not reloaded after the cities dialog closes.
                WeatherCityListForm.ShowDialog(wcli.WeatherCountry);
            }
        }

        private void _menuItemAddCountry_Click(object sender, EventArgs e)
        {
            try
            {
                // The returned value is null when the dialog is cancelled, and in that case
                // nothing is stored.
                WeatherCountry wco = WeatherCountryDataForm.CreateWeatherCountry();
                // Only a country the database accepted is shown in the list.
                if ((wco != null) && WeatherDatabase.StoreWeatherCountry(wco))
                {
                    UpdateCountryListView();
                }
            }
            catch (Exception)
            {
            }
        }

        private void _menuItemEditCountry_Click(object sender, EventArgs e)
        {
            try
            {
                WeatherCountryListItem wcli = SelectedWeatherCountryListItem();

                // The database is written only when the edit form reports a change. The list is
                // reloaded after the write whatever its result, so a failed write also drops the
                // new name that the form gave the country in place.
                if ((wcli != null) && WeatherCountryDataForm.EditWeatherCountry(wcli.WeatherCountry))
                {
                    WeatherDatabase.UpdateWeatherCountry(wcli.WeatherCountry);
                    UpdateCountryListView();
                }
            }
            catch (Exception)
            {
            }
        }

        private void _menuItemDeleteCountry_Click(object sender, EventArgs e)
        {
            try
            {
                WeatherCountryListItem wcli = SelectedWeatherCountryListItem();

                // Button2 makes No the default, so an accidental confirm keeps the country.
                if ((wcli != null) && (MessageBox.Show("Delete selected country and its cities.", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes))
                {
                    // The list is rebuilt only if the database reports that the delete succeeded;
                    // otherwise the country stays visible.
                    if (WeatherDatabase.DeleteWeatherCountry(wcli.WeatherCountry))
                    {
                        UpdateCountryListView();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Helpers

        private void _panel_Resize(object sender, EventArgs e)
        {
            // Resize events can come before InitializeWeatherCountryListBox has created the list
            // box, so it is skipped while still null.
            if (_listBoxWeatherCountry != null)
            {
                _listBoxWeatherCountry.Bounds = _panel.ClientRectangle;
            }
        }

        /// <summary>
        /// The item of the selected country, or null while none is selected.
        /// </summary>
        private WeatherCountryListItem SelectedWeatherCountryListItem()
        {
            // Both bounds are checked, so a SelectedIndex that falls outside the current items
            // gives null instead of throwing.
            if ((_listBoxWeatherCountry.SelectedIndex >= 0) && (_listBoxWeatherCountry.SelectedIndex < _listBoxWeatherCountry.Items.Count))
            {
                return (WeatherCountryListItem)_listBoxWeatherCountry.Items[_listBoxWeatherCountry.SelectedIndex];
            }

            return null;
        }

        /// <summary>
        /// Loads the countries from the database again and rebuilds every item, which resets the
        /// selection.
        /// </summary>
        private void UpdateCountryListView()
        {
            try
            {
                // If loading fails, the exception is caught and the list keeps the items it showed
                // before.
                CreateWeatherCountryListBoxItems(WeatherDatabase.LoadWeatherCountryList());
            }
            catch (Exception)
            {
            }
        }

        private void InitializeWeatherCountryListBox()
        {
            _listBoxWeatherCountry = new ListBoxEx();

            // ShowLines and EvenItemColor are properties of ListBoxEx; here they turn lines off
            // and give every other row a light blue color.
            _listBoxWeatherCountry.ShowLines = false;

            _listBoxWeatherCountry.Font = new Font("Tahoma", 9, FontStyle.Regular);
            _listBoxWeatherCountry.EvenItemColor = Color.LightBlue;

            // Must run after InitializeComponent, since it reads the designer-sized panel.
            _listBoxWeatherCountry.Bounds = _panel.ClientRectangle;

            //Configure the list box so that you can draw custom items
            _listBoxWeatherCountry.DrawMode = DrawMode.OwnerDrawFixed;

            // Calculate the item height
            _listBoxWeatherCountry.ItemHeight = WeatherCountryListItem.GetItemHeight(_listBoxWeatherCountry.Font);
            // ItemHeight is taken from the font set above, and OwnerDrawFixed makes every row that
            // same height.
            _listBoxWeatherCountry.TabStop = true;
            _listBoxWeatherCountry.BorderStyle = BorderStyle.None;

            // Uses the same handlers as the Edit menu, so both menus act on the same selected
            // country.
            _listBoxWeatherCountry.ContextMenu = _contextMenu;

            // Add an event handler so that we can draw the items
            _listBoxWeatherCountry.DrawItem += new DrawItemEventHandler(_listBoxWeatherCountry_DrawItem);

            // Adding the list box to the panel lets _panel_Resize keep it the same size as the
            // panel.
            _panel.Controls.Add(_listBoxWeatherCountry);
        }

        /// <summary>
        /// Create new listbox weather country items
        /// </summary>
        private void CreateWeatherCountryListBoxItems(List<WeatherCountry> WeatherCountryList)
        {
            try
            {
                _listBoxWeatherCountry.BeginUpdate();

                // Old items are dropped before the fresh ones are added, so the selection is lost;
                // an empty country list leaves nothing selected, and the Popup handler then
                // disables Cities, Edit and Delete.
                _listBoxWeatherCountry.Items.Clear();

                foreach (WeatherCountry weatherCountry in WeatherCountryList)
                {
                    _listBoxWeatherCountry.Items.Add(new WeatherCountryListItem(weatherCountry));
                }

                if (_listBoxWeatherCountry.Items.Count > 0)
                {
                    // Selects the first country after each reload so Cities, Edit and Delete are
                    // available at once.
                    _listBoxWeatherCountry.SelectedIndex = 0;
                }
            }
            catch
            {
            }
            finally
            {
                // Placed in finally so that drawing resumes even if adding an item throws.
                _listBoxWeatherCountry.EndUpdate();
            }
        }

        #endregion
    }
}

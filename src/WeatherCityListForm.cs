/*
 * Shows the cities of one weather country in an owner-drawn list and lets the user add, edit and
 * delete them through the main menu or the list's context menu. The static ShowDialog builds the
 * form, which loads the cities from WeatherDatabase and fills the list box with
 * WeatherCityListItem entries that draw themselves. Each add, edit or delete first writes through
 * WeatherDatabase and, only if that reports success (edit: if the edit form reports a change),
 * reloads the whole list from the database. Layout is a chain: form resize sizes the panel, input
 * panel changes shrink or restore its height, and panel resize sizes the list box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.WindowsCE.Forms;

namespace ZenneZaeatherDatabaseEditor
{
    public class WeatherCityListForm : Form
    {
        /// <summary>
        /// Created in InitializeComponent; Dispose uses it being non-null as the signal to release
        /// owned resources.
        /// </summary>
        private IContainer components = null;

        private MainMenu _mainMenu;
        private MenuItem _menuItemClose;
        private MenuItem _menuItemEdit;
        private MenuItem _menuItemAddCity;
        private MenuItem _menuItemDeleteCity;
        private MenuItem _menuItemEditCity;
        private MenuItem menuItem1;
        private InputPanel _inputPanel;
        private Panel _panel;

        private ContextMenu _contextMenu;
        private MenuItem _cmenuItemAddCity;
        private MenuItem _cmenuItemEditCity;
        private MenuItem menuItem4;
        private MenuItem _cmenuItemDeleteCity;

        /// <summary>
        /// Country whose cities are shown; its Name is used as the form title and passed to the add
        /// form.
        /// </summary>
        private WeatherCountry _wco;
        /// <summary>
        /// Replaced on every UpdateCityListView, so it always matches the last database load.
        /// </summary>
        private List<WeatherCity> _weatherCityList;
        private ListBoxEx _listBoxWeatherCity;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                // The list box font is created in InitializeWeatherCityListBox and owned by this
                // form, so it is released here along with the components.
                _listBoxWeatherCity.Font.Dispose();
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
        	this._menuItemClose = new System.Windows.Forms.MenuItem();
        	this._menuItemEdit = new System.Windows.Forms.MenuItem();
        	this._menuItemAddCity = new System.Windows.Forms.MenuItem();
        	this._menuItemEditCity = new System.Windows.Forms.MenuItem();
        	this.menuItem1 = new System.Windows.Forms.MenuItem();
        	this._menuItemDeleteCity = new System.Windows.Forms.MenuItem();
        	this.components = new System.ComponentModel.Container();
        	this._inputPanel = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
        	this._panel = new System.Windows.Forms.Panel();
        	this._contextMenu = new System.Windows.Forms.ContextMenu();
        	this._cmenuItemAddCity = new System.Windows.Forms.MenuItem();
        	this._cmenuItemEditCity = new System.Windows.Forms.MenuItem();
        	this.menuItem4 = new System.Windows.Forms.MenuItem();
        	this._cmenuItemDeleteCity = new System.Windows.Forms.MenuItem();
        	this.SuspendLayout();
        	// 
        	// _mainMenu
        	// 
        	this._mainMenu.MenuItems.Add(this._menuItemClose);
        	this._mainMenu.MenuItems.Add(this._menuItemEdit);
        	// 
        	// _menuItemClose
        	// 
        	this._menuItemClose.Text = "Back";
        	this._menuItemClose.Click += new System.EventHandler(this._menuItemClose_Click);
        	// 
        	// _menuItemEdit
        	// 
        	this._menuItemEdit.MenuItems.Add(this._menuItemAddCity);
        	this._menuItemEdit.MenuItems.Add(this._menuItemEditCity);
        	this._menuItemEdit.MenuItems.Add(this.menuItem1);
        	this._menuItemEdit.MenuItems.Add(this._menuItemDeleteCity);
        	this._menuItemEdit.Text = "Edit";
        	this._menuItemEdit.Popup += new System.EventHandler(this._menuItemEdit_Popup);
        	// 
        	// _menuItemAddCity
        	// 
        	this._menuItemAddCity.Text = "Add City";
        	this._menuItemAddCity.Click += new System.EventHandler(this._menuItemAddCity_Click);
        	// 
        	// _menuItemEditCity
        	// 
        	this._menuItemEditCity.Text = "Edit City";
        	this._menuItemEditCity.Click += new System.EventHandler(this._menuItemEditCity_Click);
        	// 
        	// menuItem1
        	// 
        	this.menuItem1.Text = "-";
        	// 
        	// _menuItemDeleteCity
        	// 
        	this._menuItemDeleteCity.Text = "Delete City";
        	this._menuItemDeleteCity.Click += new System.EventHandler(this._menuItemDeleteCity_Click);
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
        	this._contextMenu.MenuItems.Add(this._cmenuItemAddCity);
        	this._contextMenu.MenuItems.Add(this._cmenuItemEditCity);
        	this._contextMenu.MenuItems.Add(this.menuItem4);
        	this._contextMenu.MenuItems.Add(this._cmenuItemDeleteCity);
        	this._contextMenu.Popup += new System.EventHandler(this._menuItemEdit_Popup);
        	// 
        	// _cmenuItemAddCity
        	// 
        	this._cmenuItemAddCity.Text = "Add City";
        	this._cmenuItemAddCity.Click += new System.EventHandler(this._menuItemAddCity_Click);
        	// 
        	// _cmenuItemEditCity
        	// 
        	this._cmenuItemEditCity.Text = "Edit City";
        	this._cmenuItemEditCity.Click += new System.EventHandler(this._menuItemEditCity_Click);
        	// 
        	// menuItem4
        	// 
        	this.menuItem4.Text = "-";
        	// 
        	// _cmenuItemDeleteCity
        	// 
        	this._cmenuItemDeleteCity.Text = "Delete City";
        	this._cmenuItemDeleteCity.Click += new System.EventHandler(this._menuItemDeleteCity_Click);
        	// 
        	// WeatherCityListForm
        	// 
        	this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        	this.AutoScroll = true;
        	this.ClientSize = new System.Drawing.Size(240, 268);
        	this.Controls.Add(this._panel);
        	this.KeyPreview = true;
        	this.Menu = this._mainMenu;
        	this.Name = "WeatherCityListForm";
        	this.Text = "Weather Database";
        	this.Closing += new System.ComponentModel.CancelEventHandler(this.WeatherCityListForm_Closing);
        	this.Resize += new System.EventHandler(this.WeatherCityListForm_Resize);
        	this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// InitializeComponent must run first because InitializeWeatherCityListBox reads _panel and
        /// adds the list box to it; _wco must be set before UpdateCityListView, which loads cities
        /// for it.
        /// </summary>
        private WeatherCityListForm(WeatherCountry WeatherCountry)
        {
            // Windows-Formular-Designer Unterstützung ist erfordert.
            InitializeComponent();

            // Erstellen Sie ein Objekt vom Formulartyp, nachdem den Aufruf
            // InitializeComponent aufgerufen werden muss.
            // Create list box edit view
            InitializeWeatherCityListBox();

            _wco = WeatherCountry;

            Text = _wco.Name;

            // Weather city list and view
            UpdateCityListView();
        }

        internal static DialogResult ShowDialog(WeatherCountry WeatherCountry)
        {
            WeatherCityListForm CityForm;

            // Cancel is returned when the form cannot be built or shown, since any exception is
            // swallowed below.
            DialogResult dr = DialogResult.Cancel;

            try
            {
                CityForm = new WeatherCityListForm(WeatherCountry);

                dr = CityForm.ShowDialog();
                CityForm.Dispose();
            }
            catch
            {
            }

            return dr;
        }

        #region Forms Events

        private void WeatherCityListForm_Closing(object sender, CancelEventArgs e)
        {
        }

        private void WeatherCityListForm_Resize(object sender, EventArgs e)
        {
            // Keeps the panel filling the whole client area; _panel_Resize then passes the new
            // size on to the list box.
            _panel.Bounds = new Rectangle(0, 0, ClientSize.Width, ClientSize.Height);
        }

        private void _inputPanel_EnabledChanged(object sender, EventArgs e)
        {
            if (_inputPanel.Enabled)
            {
                // Leaves room for the soft keyboard, e.g. client height 268 with an input panel 80
                // high gives a panel 188 high.
                _panel.Height = (ClientSize.Height - _inputPanel.Bounds.Height);
            }
            else
            {
                _panel.Height = (ClientSize.Height);
            }
        }

        private void _listBoxWeatherCity_DrawItem(object sender, DrawItemEventArgs e)
        {
            try
            {
                // Any exception here, such as an index outside the items, is swallowed and that
                // row is simply not drawn.
                WeatherCityListItem wcli = (WeatherCityListItem)_listBoxWeatherCity.Items[e.Index];
                wcli.Draw(e.Graphics, _listBoxWeatherCity.Font, e.Bounds);
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Menu Events

        private void _menuItemClose_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal form, so ShowDialog returns OK.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Shared by the main Edit menu and the context menu popup, so both menus enable Edit and
        /// Delete only while a row is selected (SelectedIndex is -1 when none is).
        /// </summary>
        private void _menuItemEdit_Popup(object sender, EventArgs e)
        {
            _menuItemEditCity.Enabled = (_listBoxWeatherCity.SelectedIndex >= 0);
            _menuItemDeleteCity.Enabled = _menuItemEditCity.Enabled;

            _cmenuItemEditCity.Enabled = _menuItemEditCity.Enabled;
            _cmenuItemDeleteCity.Enabled = _menuItemEditCity.Enabled;
        }

        private void _menuItemAddCity_Click(object sender, EventArgs e)
        {
            try
            {
                // A null result means no city was created, and nothing is stored.
                WeatherCity wc = WeatherCityDataForm.CreateWeatherCity(_wco.Name);
                if (wc != null)
                {
                    if (WeatherDatabase.StoreWeatherCity(wc))
                    {
                        _weatherCityList.Add(wc);
                        // Reloads from the database, so the view shows what was actually stored.
                        UpdateCityListView();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void _menuItemEditCity_Click(object sender, EventArgs e)
        {
            EditWeatherCityData();
        }

        private void _menuItemDeleteCity_Click(object sender, EventArgs e)
        {
            try
            {
                if (_listBoxWeatherCity.SelectedIndex >= 0)
                {
                    // Button2 makes No the default, so confirming needs an explicit Yes.
                    if (MessageBox.Show("Delete selected city.", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        WeatherCityListItem wcli = (WeatherCityListItem)_listBoxWeatherCity.Items[_listBoxWeatherCity.SelectedIndex];

                        if (WeatherDatabase.DeleteWeatherCity(wcli.WeatherCity))
                        {
                            // Removed by reference to the object held by the list item, before the
                            // reload replaces the list anyway.
                            _weatherCityList.Remove(wcli.WeatherCity);
                            UpdateCityListView();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void _menuItemExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        #region Helpers

        private void _panel_Resize(object sender, EventArgs e)
        {
            // Guards panel resizes raised before InitializeWeatherCityListBox has created the list
            // box.
            if (_listBoxWeatherCity != null)
            {
                _listBoxWeatherCity.Bounds = _panel.ClientRectangle;
            }
        }

        private void UpdateCityListView()
        {
            try
            {
                // Any failure in loading or filling leaves the previous view unchanged as far as
                // it got, because the exception is swallowed.
                _weatherCityList = WeatherDatabase.LoadWeatherCityList(_wco);
                CreateWeatherCityListBoxItems(_weatherCityList);
            }
            catch (Exception)
            {
            }
        }

        private void InitializeWeatherCityListBox()
        {
            _listBoxWeatherCity = new ListBoxEx();

            // ShowLines and EvenItemColor are ListBoxEx settings used when it paints rows.
            _listBoxWeatherCity.ShowLines = false;

            _listBoxWeatherCity.BorderStyle = BorderStyle.None;

            _listBoxWeatherCity.Font = new Font("Tahoma", 9, FontStyle.Regular);
        	_listBoxWeatherCity.EvenItemColor = Color.LightBlue;
        	
        	// Starts at the panel's current size; later sizes come from _panel_Resize.
        	_listBoxWeatherCity.Bounds = _panel.ClientRectangle;

            //Configure the listBoxWeatherCity so that you can draw custom items
            _listBoxWeatherCity.DrawMode = DrawMode.OwnerDrawFixed;

            // Calculate the item height
            _listBoxWeatherCity.ItemHeight = WeatherCityListItem.GetItemHeight(_listBoxWeatherCity.Font);
            // ItemHeight is computed after the font is set, because it depends on it; with
            // OwnerDrawFixed all rows share this height.
            _listBoxWeatherCity.TabStop = true;
            _listBoxWeatherCity.BorderStyle = BorderStyle.None;

            _listBoxWeatherCity.ContextMenu = _contextMenu;

            // Add an event handler so that we can draw the items
            _listBoxWeatherCity.DrawItem += new DrawItemEventHandler(_listBoxWeatherCity_DrawItem);

            _panel.Controls.Add(_listBoxWeatherCity);
        }

        /// <summary>
        /// Create new listbox weather database edit items
        /// </summary>
        /// <param name="WeatherCityList"></param>
        private void CreateWeatherCityListBoxItems(List<WeatherCity> WeatherCityList)
        {
            try
            {
                // EndUpdate sits in finally so redrawing resumes even if filling fails midway.
                _listBoxWeatherCity.BeginUpdate();

                this._listBoxWeatherCity.Items.Clear();

                // A null list throws here; the exception is swallowed and the box stays cleared.
                foreach (WeatherCity weatherCity in WeatherCityList)
                {
                    _listBoxWeatherCity.Items.Add(new WeatherCityListItem(weatherCity));
                }

                if (_listBoxWeatherCity.Items.Count > 0)
                {
                    // Selection is reset to the first city after every reload, e.g. after deleting
                    // the third city the first one is selected.
                    _listBoxWeatherCity.SelectedIndex = 0;
                }
            }
            catch
            {
            }
            finally
            {
                _listBoxWeatherCity.EndUpdate();
            }
        }

        private void EditWeatherCityData()
        {
            try
            {
                // Both bounds are checked so the cast below only reads an existing item.
                if ((_listBoxWeatherCity.SelectedIndex >= 0) && (_listBoxWeatherCity.SelectedIndex < _listBoxWeatherCity.Items.Count))
                {
                    WeatherCityListItem wcli = (WeatherCityListItem)_listBoxWeatherCity.Items[_listBoxWeatherCity.SelectedIndex];

                    // The database is written only when the edit form reports a change. The list
                    // is reloaded after the write whatever its result, so a failed write also drops
                    // the edit that the form made to the city in place.
                    if (WeatherCityDataForm.EditWeatherCity(wcli.WeatherCity))
                    {
                        WeatherDatabase.UpdateWeatherCity(wcli.WeatherCity);
                        UpdateCityListView();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}

/*
 * Shows the cities stored in the weather database for the country picked in the combo box, and
 * adds, edits or deletes them through the Edit menu. The constructor builds the owner-drawn list
 * box, clears the database's read-only flag, loads all countries and all cities into memory, then
 * binds the countries to the combo box. Each country change or successful edit refilters the
 * in-memory city list into the list box. Database writes happen first, and the in-memory list
 * changes only when a write reports success.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;

namespace ZenneZaeatherDatabaseEditor
{
	public class MainForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu _mainMenu;
		private System.Windows.Forms.ComboBox _comboBoxCountry;
		private System.Windows.Forms.MenuItem _menuItemFile;
		private System.Windows.Forms.MenuItem _menuItemExit;
		private System.Windows.Forms.MenuItem _menuItemEdit;
		private System.Windows.Forms.MenuItem _menuItemOptions;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem _menuItemAddCity;
		private System.Windows.Forms.MenuItem _menuItemDeleteCity;
		private System.Windows.Forms.MenuItem _menuItemEditCity;
		private System.Windows.Forms.MenuItem menuItem1;
		private InputPanel _inputPanel;
		private Panel _panel;
		/// <summary>
		/// Bound as the combo box data source, so each combo item is a WeatherCountry.
		/// </summary>
		private List<WeatherCountry> _weatherCountryList;
		/// <summary>
		/// Holds the cities of every country; the list box shows only a filtered subset, wrapping
		/// the same objects.
		/// </summary>
		private List<WeatherCity> _weatherCityList;
		private ListBoxEx _listBoxWeatherCity;

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
					// This form creates the list box font in InitializeWeatherCityListBox, so it
					// releases it here as well.
					_listBoxWeatherCity.Font.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
			this._mainMenu = new System.Windows.Forms.MainMenu();
			this._menuItemFile = new System.Windows.Forms.MenuItem();
			this._menuItemExit = new System.Windows.Forms.MenuItem();
			this._menuItemEdit = new System.Windows.Forms.MenuItem();
			this._menuItemOptions = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this._menuItemAddCity = new System.Windows.Forms.MenuItem();
			this._menuItemEditCity = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this._menuItemDeleteCity = new System.Windows.Forms.MenuItem();
			this._comboBoxCountry = new System.Windows.Forms.ComboBox();
			this.components = new System.ComponentModel.Container();
			this._inputPanel = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
			this._panel = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// _mainMenu
			// 
			this._mainMenu.MenuItems.Add(this._menuItemFile);
			this._mainMenu.MenuItems.Add(this._menuItemEdit);
			// 
			// _menuItemFile
			// 
			this._menuItemFile.MenuItems.Add(this._menuItemExit);
			this._menuItemFile.Text = "File";
			// 
			// _menuItemExit
			// 
			this._menuItemExit.Text = "Exit";
			this._menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
			// 
			// _menuItemEdit
			// 
			this._menuItemEdit.MenuItems.Add(this._menuItemOptions);
			this._menuItemEdit.MenuItems.Add(this.menuItem3);
			this._menuItemEdit.MenuItems.Add(this._menuItemAddCity);
			this._menuItemEdit.MenuItems.Add(this._menuItemEditCity);
			this._menuItemEdit.MenuItems.Add(this.menuItem1);
			this._menuItemEdit.MenuItems.Add(this._menuItemDeleteCity);
			this._menuItemEdit.Text = "Edit";
			this._menuItemEdit.Popup += new System.EventHandler(this._menuItemEdit_Popup);
			// 
			// _menuItemOptions
			// 
			this._menuItemOptions.Enabled = false;
			this._menuItemOptions.Text = "Options ...";
			// 
			// menuItem3
			// 
			this.menuItem3.Text = "-";
			// 
			// _menuItemAddCity
			// 
			this._menuItemAddCity.Text = "Add City";
			this._menuItemAddCity.Click += new System.EventHandler(this.menuItemAddCity_Click);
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
			this._menuItemDeleteCity.Click += new System.EventHandler(this.menuItemDeleteCity_Click);
			// 
			// _comboBoxCountry
			// 
			this._comboBoxCountry.Location = new System.Drawing.Point(0, 0);
			this._comboBoxCountry.Name = "_comboBoxCountry";
			this._comboBoxCountry.Size = new System.Drawing.Size(240, 22);
			this._comboBoxCountry.TabIndex = 0;
			this._comboBoxCountry.SelectedIndexChanged += new System.EventHandler(this._comboBoxCountry_SelectedIndexChanged);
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
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this._panel);
			this.Controls.Add(this._comboBoxCountry);
			this.Menu = this._mainMenu;
			this.Name = "MainForm";
			this.Text = "Weather Database";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			this.Resize += new System.EventHandler(this.MainForm_Resize);
			this.ResumeLayout(false);

		}
		#endregion

		System.ComponentModel.IContainer components = null;

		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			// Must run after InitializeComponent because it reads _panel, and before the combo box
			// is bound, since binding can raise SelectedIndexChanged, which fills this list box.
			InitializeWeatherCityListBox();

			// If clearing the flag does not take, the form warns and exits before anything is
			// loaded.
			if(WeatherDatabase.IsReadOnly)
			{
				WeatherDatabase.IsReadOnly = false;
				if(WeatherDatabase.IsReadOnly)
				{
					MessageBox.Show("File write protection could't removed.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					Application.Exit();
					return;
				}
			}
			
			_weatherCountryList = WeatherDatabase.LoadWeatherCountryList();
			_weatherCityList = WeatherDatabase.LoadWeatherCityList();
			CreateWeatherCountryComboItems(_weatherCountryList);
		}

		private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		//***********************************************************************
		private void MainForm_Resize(object sender, System.EventArgs e)
		{
			// Fills the area below the combo box; with a 240x268 client and a 22-high combo box
			// the panel becomes (0, 22, 240, 246).
			_panel.Bounds = new Rectangle(0, _comboBoxCountry.Height, ClientSize.Width, ClientSize.Height - _comboBoxCountry.Height);
		}

		private void _comboBoxCountry_SelectedIndexChanged(object sender, EventArgs e)
		{	
			UpdateCityListView();
		}

		private void _inputPanel_EnabledChanged(object sender, System.EventArgs e)
		{
			// While the soft input panel is shown, the list shrinks by its height, e.g. 246 - 80 =
			// 166, so rows stay above the keyboard.
			if(_inputPanel.Enabled)
				_panel.Height = this.ClientSize.Height - _comboBoxCountry.Height - _inputPanel.Bounds.Height;
			else
				_panel.Height = this.ClientSize.Height - _comboBoxCountry.Height;
		}

		private void _listBoxWeatherCity_OnDrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			try
			{
				// Any failure in the lookup, cast or drawing is swallowed, so that row is simply
				// left blank.
				WeatherCityListItem weatherCityListItem = (WeatherCityListItem)_listBoxWeatherCity.Items[e.Index];
				weatherCityListItem.Draw(e.Graphics, _listBoxWeatherCity.Font, e.Bounds);
			}
			catch(Exception ex)
			{

			}
		}

		private void _menuItemEdit_Popup(object sender, System.EventArgs e)
		{
			// Edit City is enabled only while a row is selected.
			_menuItemEditCity.Enabled = _listBoxWeatherCity.SelectedIndex >= 0;
		}

		private void menuItemAddCity_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The new city takes the selected country's name; with no country selected,
				// reading Name throws and nothing is added.
				WeatherCity weatherCity = WeatherCityDataForm.CreateWeatherCity(((WeatherCountry)_comboBoxCountry.SelectedItem).Name);

				if(weatherCity != null)
				{
					if(WeatherDatabase.StoreWeatherCity(weatherCity))
					{
						// Added to memory only after the store succeeds, keeping the list in step
						// with the database.
						_weatherCityList.Add(weatherCity);
						UpdateCityListView();
					}
				}
			}
			catch(Exception ex)
			{
				return;
			}
		}

		private void _menuItemEditCity_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(_listBoxWeatherCity.SelectedIndex >= 0)
				{
					WeatherCityListItem weatherCityListItem = (WeatherCityListItem)_listBoxWeatherCity.Items[_listBoxWeatherCity.SelectedIndex];

					// The city is edited in place. It is the same object held in _weatherCityList,
					// so after a stored edit refreshing the view is enough; after a failed one the
					// cities are loaded again to drop the edit.
					if(WeatherCityDataForm.EditWeatherCity(weatherCityListItem.WeatherCity))
					{
						if(WeatherDatabase.UpdateWeatherCity(weatherCityListItem.WeatherCity))
						{
							UpdateCityListView();
						}
						else
						{
							_weatherCityList = WeatherDatabase.LoadWeatherCityList();
							UpdateCityListView();
						}
					}
				}
			}
			catch(Exception ex)
			{

			}
		}

		private void menuItemDeleteCity_Click(object sender, System.EventArgs e)
		{	
			try
			{
				if(_listBoxWeatherCity.SelectedIndex >= 0)
				{
					WeatherCityListItem weatherCityListItem = (WeatherCityListItem)_listBoxWeatherCity.Items[_listBoxWeatherCity.SelectedIndex];
					
					if(WeatherDatabase.DeleteWeatherCity(weatherCityListItem.WeatherCity))
					{
						// Removed from memory only after the database delete succeeds.
						_weatherCityList.Remove(weatherCityListItem.WeatherCity);
						UpdateCityListView();
					}
				}
			}
			catch(Exception ex)
			{
				return;
			}
		}

		private void menuItemExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void _panel_Resize(object sender, System.EventArgs e)
		{
			if(_listBoxWeatherCity != null)
				_listBoxWeatherCity.Bounds = _panel.ClientRectangle;
		}
		#region Button Panel Creation//****************************************************************************

		#region queries for child window


		/// <summary>
		/// Matches Country with string.Equals, so the comparison is exact and case-sensitive; on
		/// any exception, such as a city with a null Country, it returns null.
		/// </summary>
		private List<WeatherCity> FilterWeatherCityList(List<WeatherCity> WeatherCityList, String Country)
		{
			try
			{
				List<WeatherCity> filteredWeatherCityList = new List<WeatherCity>();

				foreach(WeatherCity weatherCity in WeatherCityList)
				{
					if(weatherCity.Country.Equals(Country))
						filteredWeatherCityList.Add(weatherCity);
				}

				return filteredWeatherCityList;
			}
			catch(Exception ex)
			{
				return null;
			}
			finally
			{
			}
		}

		#endregion

		//******************************************************************************
		private void UpdateCityListView()
		{
			try
			{
				WeatherCountry weatherCountry = (WeatherCountry)_comboBoxCountry.SelectedItem;
				// With no country selected, Name throws and the list box keeps its old rows; a
				// null filter result leaves it empty, because the items are cleared before the
				// loop throws.
				CreateWeatherCityListBoxItems(FilterWeatherCityList(_weatherCityList, weatherCountry.Name));
			}
			catch(Exception ex)
			{

			}
		}
		#endregion

		// Country Combo Box members *******************************************************************************

		private bool CreateWeatherCountryComboItems(List<WeatherCountry> WeatherCountryList)
		{
			try
			{
				_comboBoxCountry.Items.Clear();

				// The combo items are WeatherCountry objects, shown by Name, so SelectedItem can
				// be cast back to WeatherCountry.
				_comboBoxCountry.DataSource = WeatherCountryList;
				_comboBoxCountry.ValueMember = "Id";
				_comboBoxCountry.DisplayMember = "Name";
				
				return true;
			}
			catch(Exception ex)
			{
				return false;
			}
			finally
			{
			}
		}

		// City Listview member //*******************************************************************************

		private void InitializeWeatherCityListBox()
		{
			_listBoxWeatherCity						= new ListBoxEx();
			_listBoxWeatherCity.ShowLines			= false;
			_listBoxWeatherCity.BorderStyle			= System.Windows.Forms.BorderStyle.None;
			_listBoxWeatherCity.Font				= new Font("Tahoma", 9, FontStyle.Regular);
			_listBoxWeatherCity.EvenItemColor		= Color.LightBlue;
			_listBoxWeatherCity.Bounds				= _panel.ClientRectangle;
			_listBoxWeatherCity.DrawMode			= DrawMode.OwnerDrawFixed;
			// The row height comes from the font, so every fixed-height owner-drawn row matches
			// WeatherCityListItem's layout.
			_listBoxWeatherCity.ItemHeight			= WeatherCityListItem.GetItemHeight(_listBoxWeatherCity.Font);
			_listBoxWeatherCity.TabStop				= true;
			_listBoxWeatherCity.BorderStyle			= BorderStyle.None;
			_listBoxWeatherCity.DrawItem			+= new System.Windows.Forms.DrawItemEventHandler(_listBoxWeatherCity_OnDrawItem);
			
			_panel.Controls.Add(_listBoxWeatherCity);
		}

		private void CreateWeatherCityListBoxItems(List<WeatherCity> WeatherCityList)
		{
			try
			{
				_listBoxWeatherCity.BeginUpdate();
				_listBoxWeatherCity.Items.Clear();

				foreach(WeatherCity weatherCity in WeatherCityList)
				{
					_listBoxWeatherCity.Items.Add(new WeatherCityListItem(weatherCity));
				} 
			}
			catch
			{

			}
			finally
			{
				// Placed in finally so that redrawing resumes even if adding an item throws.
				_listBoxWeatherCity.EndUpdate();
			}
		}
	}
}

using System.Drawing;
using System.Collections;
using System.Win32;

namespace System.Windows.Forms
{
	/// <summary>
	/// List box with owner drawing, alternating item colors and optional lines.
	/// </summary>
	public class ListBoxEx : Control
	{
		#region Private Properties

		/// <summary>
		/// Width of the vertical scroll bar
		/// </summary>
		protected int _scrollWidth;

		/// <summary>
		/// [C#] Off screen bitmap
		/// </summary>
		protected Bitmap _offScreen;

		/// <summary>
		/// [C#] offscreen graphics
		/// </summary>
		protected Graphics _offScreenGraphics;
		/// <summary>
		/// [C#] Vertical scroll bar
		/// </summary>
		protected VScrollBar _vScrollBar;
		/// <summary>
		/// [C#] Draw mode
		/// </summary>
		protected DrawMode _drawMode;
		/// <summary>
		/// [C#] Draw immediate or not
		/// </summary>
		protected bool _drawImmidiate =false;
		/// <summary>
		/// [C#] Border style
		/// </summary>
		protected BorderStyle _borderStyle;
		/// <summary>
		/// [C#] Color of even items
		/// </summary>
		protected Color _evenItemColor;
		/// <summary>
		/// [C#] Show lines of  the list view
		/// </summary>
		protected bool _showLines;

		/// <summary>
		/// [C#] The selected index
		/// </summary>
		protected int _selectedIndex = -1;
		/// <summary>
		/// [C#] Height of an  item
		/// </summary>
		protected int _itemHeight = -1;

		/// <summary>
		/// [C#] Items collection
		/// </summary>
		protected ArrayList _items;	
		#endregion

		#region Private fields

		/// <summary>
		/// [C#] DrawItem event handler
		/// </summary>		
		private DrawItemEventHandler DrawItemHandler;
		/// <summary>
		/// [C#] SelectedIndexChanged event handler
		/// </summary>
		private EventHandler SelectedIndexChangedHandler;

		#endregion

		/// <summary>
		/// Constructor of the class
		/// </summary>
		public ListBoxEx() 
		{
			_itemHeight = 30;
			_drawMode   = DrawMode.Normal;

			_borderStyle = BorderStyle.Fixed3D;
			_showLines = false;

			_vScrollBar = new VScrollBar();
			_vScrollBar.Parent = this;
			_vScrollBar.Visible = false;
			// The width comes from the system metric, so the bar matches the platform's own scroll
			// bars.
			_vScrollBar.Width = WinAPI.GetSystemMetrics(WinAPI.SystemMetrics.SM_CXVSCROLL);
			_vScrollBar.SmallChange = 1;
			_vScrollBar.ValueChanged += new EventHandler(ScrollValueChanged);
			_scrollWidth = _vScrollBar.Width;

			_items = new ArrayList();
		}
		/// <summary>
		/// [C#] DrawItem event
		/// </summary>
		public event DrawItemEventHandler DrawItem
		{
			add
			{
				DrawItemHandler+=value;
			}
			remove
			{
				DrawItemHandler-=value;
			}
		}
		/// <summary>
		/// SelectedIndexChanged event
		/// </summary>
		public event EventHandler SelectedIndexChanged
		{
			add
			{
				SelectedIndexChangedHandler+=value;
			}
			remove
			{
				SelectedIndexChangedHandler-=value;
			}
		}
		/// <summary>
		/// Draw mode
		/// </summary>
		public virtual DrawMode DrawMode
		{
			get
			{
				return _drawMode;
			}
			set
			{
				_drawMode = value;
			}
		}

		/// <summary>
		/// Border style
		/// </summary>
		public virtual BorderStyle BorderStyle
		{
			get
			{
				return _borderStyle;
			}
			set
			{

				_borderStyle = value;
				// Changing the border needs a window handle, so reading Handle here creates the
				// control's window if it does not exist yet.
				WinAPI.SetWindowBorder(Handle,_borderStyle);
	 		}
		}
		/// <summary>
		/// Color of even items
		/// </summary>
		public virtual Color EvenItemColor
		{
			get
			{
				return _evenItemColor;
			}
			set
			{
				_evenItemColor = value;
			}
		}
		/// <summary>
		/// Lines of the list view
		/// </summary>
		public virtual bool ShowLines
		{
			get
			{
				return _showLines;
			}
			set
			{
				_showLines = value;
			}
		}
		/// <summary>
		/// Items collection
		/// </summary>
		public ArrayList Items
		{
			get
			{
				return _items;			
			}
		}
		/// <summary>
		/// Selected index
		/// </summary>
		public int SelectedIndex
		{
			get
			{
				return _selectedIndex;
			}
			set
			{
				// Sets the value and raises the event without checking the range and without
				// repainting. Callers must call Invalidate or Refresh themselves, as OnMouseDown
				// does.
				_selectedIndex = value;
				if(SelectedIndexChangedHandler!=null)
					SelectedIndexChangedHandler(this,EventArgs.Empty);
			}
		}
		/// <summary>
		/// [C#] ValueChanged event handler
		/// </summary>
		/// <param name="o"></param>
		/// <param name="e"></param>
		protected void ScrollValueChanged(Object o, EventArgs e)
		{
			Refresh();
		}
		/// <summary>
		/// Item height 
		/// </summary>
		public virtual int ItemHeight
		{
			get
			{
				return _itemHeight;
			}
			set
			{
				// Values that are zero or negative are ignored, so the row divisions in
				// OnMouseDown and SetViewProperties never divide by zero.
				if(value>0)_itemHeight = value;
			}
		}

		/// <summary>
		/// [C#] Make sure that the item with index is visible
		/// </summary>
		/// <param name="index">Index to check it</param>
		public virtual void EnsureVisible(int index)
		{
			if(index < _vScrollBar.Value)
			{
				_vScrollBar.Value = index;
				Refresh();
			}
			else if(index >= (_vScrollBar.Value + VisibleItemCount))
			{
				// Scrolls just far enough to put index on the last visible row. For example, index
				// 7 with a 3-row page sets Value to 5.
				_vScrollBar.Value = index - VisibleItemCount + 1;
				Refresh();
			}
		}

		/// <summary>
		/// Calculete visible item count
		/// </summary>
		protected int VisibleItemCount
		{
			get
			{
				// Near the end of the list, fewer than a page of rows remain. For example, with
				// Maximum 9, Value 8 and LargeChange 3, this gives 2.
				if((_vScrollBar.Value + _vScrollBar.LargeChange) > _vScrollBar.Maximum)
					return ((_vScrollBar.Maximum - _vScrollBar.Value) + 1);
				else
					return _vScrollBar.LargeChange;
			
			}
		}

		/// <summary>
		/// [C#] Raises the GotFocus event.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnGotFocus(EventArgs e) 
		{
			base.OnGotFocus (e);
		}
		/// <summary>
		/// [C#] Raises the LostFocus event.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnLostFocus(EventArgs e) 
		{
			base.OnLostFocus (e);
		}
		/// <summary>
		/// [C#] Raises the DrawItem event.
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Arguments</param>
		protected virtual void OnDrawItem(Object sender, DrawItemEventArgs e)
		{
			if(DrawItemHandler!=null)
				DrawItemHandler(sender,e);
		}
		/// <summary>
		/// [C#] On mouse down event handler
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			Focus();

			if(_itemHeight>0)
			{
				// Turns the tap Y position into a row by adding the scroll offset. For example, Y
				// 65 with 30-pixel rows and Value 4 gives index 6.
				int index = _vScrollBar.Value + (e.Y / _itemHeight);
				if(index < _items.Count)
				{
					if(SelectedIndex != index)
					{
						SelectedIndex = index;
						Invalidate();
					}
				}
			}

			base.OnMouseDown(e);
		}
		/// <summary>
		/// [C#] On key down event handler
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case Keys.Down:
					// Stops at the last item, and an empty list, whose Maximum stays 0, has none.
					// The increment goes through the SelectedIndex setter, which raises
					// SelectedIndexChanged before the view scrolls.
					if(SelectedIndex < _items.Count-1)
					{
						EnsureVisible(++SelectedIndex);
						Refresh();
					}
					break;
				case Keys.Up:
					// Stops at Minimum, which is the first row. When nothing is selected (-1), Up
					// does nothing.
					if(SelectedIndex > _vScrollBar.Minimum)
					{
						EnsureVisible(--SelectedIndex);
						Refresh();
					}
					break;
				default:
					break;
			}
			base.OnKeyDown (e);
		}

		/// <summary>
		/// [C#] On paint event handler
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// Paints into the off-screen bitmap and copies it to the screen in one step, so rows
			// never flicker. The bitmap only exists after SetOffScreenProperties has run, which
			// happens from OnResize or EndUpdate.
			Graphics r = Graphics.FromImage(_offScreen);
				
			using(SolidBrush b = new SolidBrush(BackColor)) r.FillRectangle(b,ClientRectangle);
			
			Rectangle rect;
			Rectangle rectLine;

			rect = new Rectangle(ClientRectangle.X,ClientRectangle.Y,ClientSize.Width-(_vScrollBar.Visible==true ? _vScrollBar.Width:0),ItemHeight);
			rectLine = new Rectangle(ClientRectangle.X,0,ClientSize.Width-(_vScrollBar.Visible==true ? _vScrollBar.Width:0),0);
			
			
			int i;
			// Goes up to Value + VisibleItemCount inclusive, so a partly visible last row is still
			// drawn. The i < Count check keeps this from reading past the end of the list.
			for(i = _vScrollBar.Value;i <= (_vScrollBar.Value + VisibleItemCount);i++)
			{
				if(i < _items.Count)
				{
					// The selected row gets the highlight colour instead of the even colour. Odd
					// rows are left showing the back colour filled above.
					if(i == SelectedIndex)
						using(SolidBrush b = new SolidBrush(SystemColors.Highlight)) r.FillRectangle(b,rect);
					else
						if(i % 2 == 0)
						using(SolidBrush b = new SolidBrush(_evenItemColor)) r.FillRectangle(b,rect);
					
					if(_showLines)
					{
						// The line is drawn at the top edge of each row. Its end X is Width, not X
						// + Width, which gives the same result only while ClientRectangle.X is 0.
						using(Pen p = new Pen(SystemColors.ActiveBorder)) r.DrawLine(p,rectLine.X,rectLine.Y,rectLine.Width,rectLine.Y);					
					}
					if(_drawMode==DrawMode.Normal)
					{
						using(SolidBrush b = new SolidBrush(ForeColor)) r.DrawString(_items[i].ToString(),Font,b,rect);
					}
					else
					{
						// With a non-Normal draw mode, the handler draws into the off-screen
						// Graphics. Anything it draws outside Bounds is not clipped.
						OnDrawItem(this,new DrawItemEventArgs(r,rect,i));
					}
					rect.Y += ItemHeight;
					rectLine.Y += ItemHeight;
				}
			}
			e.Graphics.DrawImage(_offScreen,0,0);
			r.Dispose();
		}
		/// <summary>
		/// [C#] On paint background event
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground (e);
		}
		/// <summary>
		/// [C#] Raises the Resize event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			// Docks the scroll bar to the right edge at full height, then rebuilds the page size
			// and the off-screen bitmap for the new size.
			_vScrollBar.Bounds = new Rectangle(ClientSize.Width-_scrollWidth,0,_scrollWidth,ClientSize.Height);

			SetViewProperties();

			base.OnResize(e);
		}
		/// <summary>
		/// [C#] Raises the SelectedIndexChanged event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnSelectedIndexChanged(EventArgs e)
		{
			if(SelectedIndexChangedHandler!=null)
				SelectedIndexChangedHandler(this,e);
		}
		/// <summary>
		/// [C#] Start of an update
		/// </summary>
		public void BeginUpdate()
		{
			
		}
		/// <summary>
		/// [C#] Stop drawing
		/// </summary>
		public void EndUpdate()
		{
			// Items is a plain ArrayList, so adding items gives no notice. Call EndUpdate after
			// changing Items to resize the scroll range and repaint.
			SetViewProperties();

			Invalidate();
		}
		/// <summary>
		/// [C#] Set the view properties.
		/// </summary>
		protected void SetViewProperties()
		{
			int v;
			// This is the number of whole rows that fit. For example, a height of 100 with
			// 30-pixel rows gives v = 3, and a fourth item brings up the scroll bar. An ItemHeight
			// of zero cannot happen because its setter rejects values that are not positive.
			v = ClientSize.Height/ItemHeight;
			if(_items.Count > v)
			{
				_vScrollBar.Visible = true;
								
				// LargeChange is the page size in rows. VisibleItemCount and EnsureVisible depend
				// on it.
				_vScrollBar.LargeChange = v;
				
				// The bitmap leaves out the scroll bar strip, so the painted rows stop where the
				// bar begins.
				SetOffScreenProperties(ClientSize.Width-_scrollWidth,ClientSize.Height);

			}else {
					  _vScrollBar.Visible = false;
					  // When every item fits, the page is the whole list, so VisibleItemCount
					  // equals the item count.
					  _vScrollBar.LargeChange = _items.Count;
					  
					  SetOffScreenProperties(ClientSize.Width,ClientSize.Height);
					  
				  }
			  // Maximum is the last item index, so Value is a row index. An empty list keeps it at
			  // 0, so Minimum and Value are not pulled down to -1.
			  _vScrollBar.Maximum = Math.Max(_items.Count-1,0);

		}
		/// <summary>
		/// [C#] Set offuscreen properties
		/// </summary>
		/// <param name="Width"></param>
		/// <param name="Height"></param>
		protected void SetOffScreenProperties(int Width,int Height)
		{
			try
			{
    			if (_offScreen != null)
				{
					// Frees the old Graphics and bitmap before making new ones, because a new
					// bitmap is needed for each size.
					_offScreenGraphics.Dispose();
					_offScreen.Dispose();
				}
				// At least one pixel each way, so a list narrower than the scroll bar or with no
				// height still gets a bitmap in place of the one just disposed.
				_offScreen = new Bitmap(Math.Max(Width,1), Math.Max(Height,1));
				_offScreenGraphics = Graphics.FromImage(_offScreen);
			}
			catch(Exception) {}
		}
	}

	/// <summary>
	/// [C#] Arguments for drawing of the item of the list box
	/// </summary>
	public class DrawItemEventArgs
	{
		private Graphics m_graphics;
		private Rectangle m_bounds;
		private int m_index;
		/// <summary>
		/// [C#] Constructor of the class
		/// </summary>
		/// <param name="Graphics">Parent graphics</param>
		/// <param name="Bounds">Bounds rectangle</param>
		/// <param name="Index">Index of the item</param>
		public DrawItemEventArgs(Graphics Graphics,Rectangle Bounds,int Index)
		{
			m_graphics = Graphics;
			m_bounds   = Bounds;
			m_index    = Index;
		}
		/// <summary>
		/// [C#] Graphics properties
		/// </summary>

		public Graphics Graphics
		{
			get
			{
				return m_graphics;
			}
		}
		/// <summary>
		/// [C#] Bounds properties
		/// </summary>
		public Rectangle Bounds
		{
			get
			{
				return m_bounds;
			}
		}
		/// <summary>
		/// Index properties
		/// </summary>
		public int Index
		{
			get
			{
				return m_index;
			}
		}
	}
}

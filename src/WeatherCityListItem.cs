/*
 * Draws one city as two text rows in the bounds a list gives it: the city with any state in bold
 * black, then its AccuWeather code smaller in blue. Brushes and the text format are built once in
 * the static constructor, and GetItemHeight returns the item height matching Draw's row layout.
 */
using System;
using System.Drawing;

namespace ZenneZaeatherDatabaseEditor
{
    internal class WeatherCityListItem
    {
        private WeatherCity _wci;
        /// <summary>
        /// Sizes _rowBrush and must match the cases in GetRowString.
        /// </summary>
        private const int _itemRowCount = 2;
        private static StringFormat _rowStringFormat;
        private static SolidBrush[] _rowBrush;

        static WeatherCityListItem()
        {
            _rowStringFormat = new StringFormat();
            _rowStringFormat.Alignment = StringAlignment.Near;
            _rowStringFormat.LineAlignment = StringAlignment.Center;

            _rowBrush = new SolidBrush[_itemRowCount];
            _rowBrush[0] = new SolidBrush(Color.Black);
            _rowBrush[1] = new SolidBrush(Color.MediumBlue);
        }

        public WeatherCityListItem(WeatherCity WeatherCity)
        {
            _wci = WeatherCity;
        }

        public WeatherCity WeatherCity
        {
            get { return _wci; }
            set { _wci = value; }
        }

        /// <summary>
        /// Draws with the Graphics it receives and leaves it to the caller; any drawing error is
        /// swallowed.
        /// </summary>
        public void Draw(Graphics g, Font Fnt, Rectangle Bounds)
        {
            try
            {
                // Each row is inset 2 pixels left and right and gets an equal share of the height;
                // bounds (0,0,200,40) give rows (2,0,196,20) and (2,20,196,20).
                RectangleF rect = new RectangleF(Bounds.X + 2, 
                    Bounds.Y, Bounds.Width-4, Bounds.Height / _itemRowCount);

                for (int i = 0; i < _itemRowCount; i++)
                {
                    Font f;
                    // Row 0 is bold at the list font size and row 1 regular and 2 units smaller; a
                    // font size of 2 or less makes the second Font constructor throw, so only the
                    // first row appears.
                    if (i == 0)
                        f = new Font(Fnt.Name, Fnt.Size, FontStyle.Bold);
                    else
                        f = new Font(Fnt.Name, Fnt.Size - 2, FontStyle.Regular);

                    g.DrawString(GetRowString(i), f, _rowBrush[i], rect, 
                        _rowStringFormat);
                    f.Dispose();
                    rect.Y += rect.Height;
                }
            }
            catch(Exception) {}
        }

        private string GetRowString(int RowIndex)
        {
            switch (RowIndex)
            {
                case 0:
                    // City "Paris" with state "TX" gives "Paris (TX)"; a null or empty state
                    // leaves just "Paris". A null _wci throws here and Draw's catch hides it.
                    string s = _wci.City;
                    if (!string.IsNullOrEmpty(_wci.State))
                    {
                        s += " (" + _wci.State + ")";
                    }
                    return s;
                case 1:
                    return _wci.AccuWeatherCode;
                default:
                    return "";
            }
        }

        public static int GetItemHeight(Font Fnt)
        {
            Bitmap bmp = null;
            Graphics g = null;
            int rowHeight;

            try
            {
                bmp = new Bitmap(50, 50);
                g = Graphics.FromImage(bmp);

                // Measures one line of text on a scratch bitmap, adds 10% and truncates; a
                // measured 16.0 gives 17, and times two rows gives 34.
                rowHeight = (int)(g.MeasureString("A", Fnt).Height * 1.1f);
                rowHeight *= _itemRowCount;     // multiply by the number of rows
            }
            catch (Exception)
            {
                // This fallback is the whole item height, not one row, since the multiply above is
                // skipped.
                rowHeight = 20;
            }
            finally
            {
                if (g != null)
                    g.Dispose();

                if (bmp != null)
                    bmp.Dispose();
            }

            return rowHeight;
        }

        public override string ToString()
        {
            if (_wci == null)
                return "";

            return _wci.City;
        }
    }
}

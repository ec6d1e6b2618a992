/*
 * Draws one country name as a single bold black text row within the bounds a list gives it. The
 * layout follows the city list item with one row, and GetItemHeight returns the height of that one
 * row for a font.
 */
using System;
using System.Drawing;

namespace ZenneZaeatherDatabaseEditor
{
    internal class WeatherCountryListItem
    {
        private WeatherCountry _wco;
        /// <summary>
        /// Sizes the brush array and the loop in Draw; with 1, only the bold row 0 branch and
        /// GetRowString case 0 are ever reached.
        /// </summary>
        private const int _itemRowCount = 1;
        private static StringFormat _rowStringFormat;
        private static SolidBrush[] _rowBrush;

        static WeatherCountryListItem()
        {
            _rowStringFormat = new StringFormat();
            _rowStringFormat.Alignment = StringAlignment.Near;
            _rowStringFormat.LineAlignment = StringAlignment.Center;

            _rowBrush = new SolidBrush[_itemRowCount];
            _rowBrush[0] = new SolidBrush(Color.Black);
        }

        public WeatherCountryListItem(WeatherCountry WeatherCountry)
        {
            _wco = WeatherCountry;
        }

        public WeatherCountry WeatherCountry
        {
            get { return _wco; }
            set { _wco = value; }
        }

        /// <summary>
        /// Draws with the Graphics it receives and leaves it to the caller; drawing errors are
        /// ignored.
        /// </summary>
        public void Draw(Graphics g, Font Fnt, Rectangle Bounds)
        {
            try
            {
                // With one row the rectangle covers the full height, inset 2 pixels each side:
                // bounds (0,0,150,18) give (2,0,146,18).
                RectangleF rect = new RectangleF(Bounds.X + 2, 
                    Bounds.Y, Bounds.Width-4, Bounds.Height / _itemRowCount);

                for (int i = 0; i < _itemRowCount; i++)
                {
                    Font f;
                    // The Font made here is disposed once its row is drawn.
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
                    // A null _wco throws here; Draw's catch swallows it, so nothing is drawn for
                    // that item.
                    return _wco.Name;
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

                // One row only: a measured height of 16.0 times 1.1 gives 17.6, truncated to 17;
                // the fallback below is 20.
                rowHeight = (int)(g.MeasureString("A", Fnt).Height * 1.1f);
            }
            catch (Exception)
            {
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
            // An item with no country attached yields an empty string instead of throwing.
            if (_wco == null)
                return "";

            return _wco.Name;
        }
    }
}

/*
 * Checks that the custom list box paints, selects and scrolls its rows, mostly on the country list
 * form over the three-country database. Painting is checked by rendering the control into a bitmap
 * and looking for dark pixels in each row's band. Taps and keys reach the control through Ui.Call,
 * which invokes its non-public OnMouseDown and OnKeyDown as a user's input would.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZenneZaeatherDatabaseEditor.Tests
{
    public class ListBoxExTests
    {
        public ListBoxExTests()
        {
            // xUnit builds the class anew for each fact, so every test starts from a fresh
            // database holding Austria, France and Germany.
            Ui.NewDatabase(Ui.Countries);
        }

        private static Bitmap Paint(ListBoxEx List)
        {
            // Renders off-screen through DrawToBitmap, so no form has to be shown; the caller owns
            // and disposes the bitmap.
            Bitmap bitmap = new Bitmap(List.Width, List.Height);
            List.DrawToBitmap(bitmap, new Rectangle(0, 0, List.Width, List.Height));
            return bitmap;
        }

        /// <summary>
        /// Which of the first Count rows show text, which is black.
        /// </summary>
        private static bool[] RowsWithText(ListBoxEx List, int Count)
        {
            using (Bitmap bitmap = Paint(List))
            {
                // A row has text when any pixel in its band, from row * ItemHeight to (row + 1) *
                // ItemHeight - 1, has brightness below 0.2; with ItemHeight 30, row 2 scans y 60
                // to 89. The bands must fit in the control's height, or GetPixel throws.
                return Enumerable.Range(0, Count).Select(row => Enumerable.Range(0, bitmap.Width).Any(x =>
                    Enumerable.Range(row * List.ItemHeight, List.ItemHeight).Any(y => bitmap.GetPixel(x, y).GetBrightness() < 0.2f))).ToArray();
            }
        }

        [Fact]
        public void EveryRowIsPainted()
        {
            using (WeatherCountryListForm form = new WeatherCountryListForm())
            {
                // The three countries fill rows 0 to 2, and the blank fourth row shows nothing is
                // drawn past the last item.
                Assert.Equal(new[] { true, true, true, false }, RowsWithText(Ui.List(form), 4));
            }
        }

        [Fact]
        public void AListThatGrowsPaintsTheRowsThatNowFit()
        {
            using (ListBoxEx list = new ListBoxEx())
            {
                list.Bounds = new Rectangle(0, 0, 100, 30);
                list.Items.AddRange(new[] { "A", "B", "C" });
                // With the list 30 pixels high, only row A fits when the items are laid out;
                // growing to 90 pixels must bring B and C into view.
                list.EndUpdate();
                list.Bounds = new Rectangle(0, 0, 100, 90);
                Assert.Equal(new[] { true, true, true }, RowsWithText(list, 3));
            }
        }

        [Fact]
        public void AnEmptyListPaintsAndDownSelectsNothing()
        {
            using (ListBoxEx list = new ListBoxEx())
            {
                list.Bounds = new Rectangle(0, 0, 100, 100);
                list.EndUpdate();
                Paint(list).Dispose();
                // Down on an empty list has no row to move to, so the selection must stay at -1
                // and nothing may throw.
                Ui.Call(list, "OnKeyDown", new KeyEventArgs(Keys.Down));
                Assert.Equal(-1, list.SelectedIndex);
            }
        }

        [Fact]
        public void ATapSelectsTheRowUnderIt()
        {
            using (WeatherCountryListForm form = new WeatherCountryListForm())
            {
                ListBoxEx list = Ui.List(form);
                foreach (int row in new[] { 1, 0, 2 })
                {
                    // Tapping two pixels below a row's top edge puts the tap inside that row; the
                    // order 1, 0, 2 moves the selection both up and down.
                    Ui.Call(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, row * list.ItemHeight + 2, 0));
                    Assert.Equal(row, list.SelectedIndex);
                }
            }
        }

        [Fact]
        public void DownAndUpMoveTheSelectionAndStopAtTheEnds()
        {
            using (WeatherCountryListForm form = new WeatherCountryListForm())
            {
                ListBoxEx list = Ui.List(form);
                // The form starts with row 0 selected, so Down gives 1, then 2, and stays on 2 at
                // the last of the three rows; Up then mirrors it down to 0.
                foreach (int row in new[] { 1, 2, 2 })
                {
                    Ui.Call(list, "OnKeyDown", new KeyEventArgs(Keys.Down));
                    Assert.Equal(row, list.SelectedIndex);
                }
                foreach (int row in new[] { 1, 0, 0 })
                {
                    Ui.Call(list, "OnKeyDown", new KeyEventArgs(Keys.Up));
                    Assert.Equal(row, list.SelectedIndex);
                }
            }
        }

        [Fact]
        public void MoreRowsThanFitBringUpTheScrollBarAndEnsureVisibleScrollsToTheSelection()
        {
            using (Form form = new Form())
            using (ListBoxEx list = new ListBoxEx())
            {
                list.Bounds = new Rectangle(0, 0, 100, 100);
                form.Controls.Add(list);
                form.Show();
                list.Items.AddRange(Enumerable.Range(0, 20).Select(i => "Row " + i).ToArray());
                list.EndUpdate();
                // Single requires exactly one VScrollBar among the list's child controls.
                VScrollBar scrollBar = list.Controls.OfType<VScrollBar>().Single();
                Assert.True(scrollBar.Visible);

                list.SelectedIndex = 15;
                list.EnsureVisible(15);
                // Three rows of 30 pixels fit, so row 15 is the last of rows 13 to 15.
                Assert.Equal(13, scrollBar.Value);
                // After scrolling to 13, a tap at y 2 lands on the top visible row, so the tap's
                // row must be offset by the scroll bar's value.
                Ui.Call(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 2, 0));
                Assert.Equal(13, list.SelectedIndex);
            }
        }
    }
}

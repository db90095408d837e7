/*
 * Shows a zoom-scaled, scrollable list of currencies with flags and lets the user pick one by
 * clicking, by typing a code prefix, or by filtering through the search box; a pick is reported by
 * setting DialogResult. The constructor snapshots the shared currency list, pre-scales each flag
 * and sorts by code. unfilteredCurrencies keeps that full sorted list, and filteredCurrencies is a
 * separate working copy that the search rebuilds. Rendering has two stages: UpdateForeground
 * paints every filtered row into the tall listRender bitmap, and DrawCurrencies copies the window
 * starting at the scroll value onto the panel over a cached background. AdjustSizes runs on Shown
 * and rescales the designer layout and the scroll range.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;

using System.Media;

using iCurrency_Desktop.Properties;
using iCurrency_Desktop.LimitedSecurityWebServices;

namespace iCurrency_Desktop
{
    public partial class SelectCurrencyForm : Form
    {
        /// <summary>
        /// Rows currently displayed and hit-tested; row i occupies y from i*currencyHeight to
        /// (i+1)*currencyHeight inside listRender.
        /// </summary>
        List<CDS> filteredCurrencies;
        /// <summary>
        /// Full sorted list that search filters from; it is never cleared, only read.
        /// </summary>
        List<CDS> unfilteredCurrencies;
        /// <summary>
        /// Pre-scaled flag per currency code; Dictionary.Add in the constructor throws if two
        /// currencies share a code.
        /// </summary>
        Dictionary<string, Bitmap> flags;        

        /// <summary>
        /// Set by clicking a row, by a typed code prefix, or by the search filter; drawn as a
        /// filled row, matched by code.
        /// </summary>
        public CDS SelectedCurrency { get; set; }
        private CDS HoverCurrency { get; set; }

        /// <summary>
        /// Row height in pixels; at zoom 1.5 a row is 60 px, and this value drives the scroll
        /// range, hit-testing and drawing.
        /// </summary>
        private float currencyHeight = 40.0f * Program.Settings.ZoomFactor;
        /// <summary>
        /// Width of the drawn rows; the scrollbar sits to the right of it.
        /// </summary>
        private float renderWidth = 320.0f * Program.Settings.ZoomFactor;

        /// <summary>
        /// Background scaled once on first draw and reused afterwards.
        /// </summary>
        private Bitmap resizedBackground;
        /// <summary>
        /// One bitmap holding all filtered rows top to bottom; only UpdateForeground replaces it.
        /// </summary>
        private Bitmap listRender;

        /// <summary>
        /// Letters typed less than a second apart are joined here to form a code prefix.
        /// </summary>
        private string searchString = "";
        private int lastKeyPressTime = 0;

        /// <summary>
        /// The incoming currency starts as the selected row, so it is highlighted on first paint.
        /// </summary>
        public SelectCurrencyForm(CDS initialCurrency)
        {
            InitializeComponent();

            // The wheel handler is attached here because the designer wires no MouseWheel event.
            this.MouseWheel += new MouseEventHandler(SelectCurrencyForm_MouseWheel);            

            SelectedCurrency = initialCurrency;
            HoverCurrency = null;

            filteredCurrencies = new List<CDS>();

            

            // copy over all the currencies
            lock (Program.Subscriptions.CurrenciesLock)
            {
                // The shared list is copied under its lock so later changes to it do not alter
                // this form's lists.
                filteredCurrencies.AddRange(Program.Subscriptions.AllCurrencies);
            }

            // load all flags
            flags = new Dictionary<string, Bitmap>(filteredCurrencies.Count);

            foreach (CDS currency in filteredCurrencies)
            {
                // A missing flag leaves the new ARGB bitmap blank, so every code still gets a
                // dictionary entry and lookups during drawing succeed.
                Image flag = Program.Settings.LoadFlag(currency.code);                

                Bitmap resizedFlag = new Bitmap(
                    (int)(40.0f * Program.Settings.ZoomFactor),
                    (int)(25.0f * Program.Settings.ZoomFactor),
                    PixelFormat.Format32bppArgb                    
                    );
                Graphics g = Graphics.FromImage(resizedFlag);

                if (flag != null)
                {                    
                    g.DrawImage(flag, 0, 0,
                        40.0f * Program.Settings.ZoomFactor,
                        25.0f * Program.Settings.ZoomFactor);
                }

                g.Dispose();

                flags.Add(currency.code, resizedFlag);                
            }

            // After sorting, the sorted list becomes the unfiltered master and filteredCurrencies
            // is reassigned to a separate copy, so clearing the filtered list during a search
            // leaves the master intact.
            filteredCurrencies.Sort(CompareCurrencies);
            unfilteredCurrencies = filteredCurrencies;
            filteredCurrencies = new List<CDS>(filteredCurrencies);
        }

        private void AdjustSizes()
        {
            // Total content height, e.g. 150 currencies at 40 px gives 6000.
            int maxScrollValue = (int)(currencyHeight * filteredCurrencies.Count);

            topBarPanel.Height = (int)(44.0f * Program.Settings.ZoomFactor);
            cancelButton.Width = (int)(cancelButton.BackgroundImage.Width * Program.Settings.ZoomFactor);
            cancelButton.Height = (int)(cancelButton.BackgroundImage.Height * Program.Settings.ZoomFactor);
            cancelButton.Left = (int)(5.0f * Program.Settings.ZoomFactor);
            // Vertically centres the scaled cancel image in the top bar.
            cancelButton.Top = (int)(topBarPanel.Height / 2.0f - cancelButton.Height / 2.0f);

            currenciesListPanel.Width = (int)(renderWidth + mainScrollBar.Width);
            currenciesListPanel.Height = (int)(416 * Program.Settings.ZoomFactor);
            currenciesListPanel.Top = topBarPanel.Height;

            // With Maximum equal to the content height and LargeChange equal to the visible
            // height, the largest value the user can reach is Maximum - LargeChange + 1, e.g. 6000
            // - 416 + 1 = 5585, which puts the last row at the bottom.
            mainScrollBar.Maximum = maxScrollValue;
            mainScrollBar.LargeChange = currenciesListPanel.Height;
            mainScrollBar.SmallChange = (int)(currencyHeight);
            mainScrollBar.Visible = true;

            this.ClientSize = new Size(currenciesListPanel.Width, topBarPanel.Height + currenciesListPanel.Height);

            this.SearchBox.Height = topBarPanel.Height - 8;
            // Width follows the image's aspect ratio for the new height.
            this.SearchBox.Width = SearchBox.BackgroundImage.Width * this.SearchBox.Height / SearchBox.BackgroundImage.Height;
            this.SearchBox.Top = (int)(topBarPanel.Height / 2.0f - this.SearchBox.Height / 2.0f);
            // Uses the outer form width, which includes the border, so the search image is placed
            // slightly further right than a client-width offset would put it.
            this.SearchBox.Left = this.Width - this.SearchBox.Width - 10;
            this.SearchBox.Visible = true;

            // Places the text box inside the search image, leaving 30 px on the left and 10 px on
            // the right of it.
            this.searchTextBox.Height = this.SearchBox.Height - 6;
            this.searchTextBox.Width = this.SearchBox.Width - 40;
            this.searchTextBox.Left = this.SearchBox.Left + 30;
            this.searchTextBox.Top = this.SearchBox.Top + 5;
            this.searchTextBox.Visible = true;
        }

        void SelectCurrencyForm_MouseWheel(object sender, MouseEventArgs e)
        {
            // One wheel notch gives a Delta of 120, so the view moves by MouseWheelScrollDelta
            // pixels per notch; a positive delta (wheel pushed away) lowers the value and scrolls
            // up.
            int value = mainScrollBar.Value - (int)(SystemInformation.MouseWheelScrollDelta * (e.Delta / 120.0));
            if (value < 0) value = 0;
            if (value > mainScrollBar.Maximum - mainScrollBar.LargeChange + 1) value = mainScrollBar.Maximum - mainScrollBar.LargeChange + 1;
            mainScrollBar.Value = value;
            // Only the viewport moves, so the cached listRender is reused.
            DrawCurrencies(null, false);            
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;            
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            
        }

        /// <summary>
        /// Repaints reuse listRender and draw on the supplied Graphics.
        /// </summary>
        private void currenciesListPanel_Paint(object sender, PaintEventArgs e)
        {                        
            DrawCurrencies(e.Graphics, false);
        }

        /// <summary>
        /// Sorts by currency code using culture-aware string comparison.
        /// </summary>
        private int CompareCurrencies(CDS curr1, CDS curr2)
        {
            return curr1.code.CompareTo(curr2.code);
        }

        /// <summary>
        /// With graphics null the method draws straight onto the panel through CreateGraphics and
        /// disposes that Graphics itself; update true rebuilds listRender first.
        /// </summary>
        private void DrawCurrencies(Graphics graphics, bool update)
        {                        
            Graphics drawGraphics = graphics;
            
            // update the leftoever?
            if (listRender == null || update) UpdateForeground();

            if (graphics == null)
            {                
                // paint on it!
                drawGraphics = currenciesListPanel.CreateGraphics();
            }

            // resize the background
            if (resizedBackground == null)
            {
                resizedBackground = new Bitmap(
                    (int)(Resources.background.Width * Program.Settings.ZoomFactor),
                    (int)(Resources.background.Height * Program.Settings.ZoomFactor),
                    PixelFormat.Format24bppRgb);
                Graphics resizedBackgroundGraphics = Graphics.FromImage(resizedBackground);
                resizedBackgroundGraphics.DrawImage(Resources.background,
                    0, 0, resizedBackground.Width, resizedBackground.Height);
                resizedBackgroundGraphics.Dispose();
            }            

            // The frame is composed off-screen and then drawn in a single DrawImage call, so the
            // panel receives one finished image.
            Bitmap finalRender = new Bitmap(
                currenciesListPanel.Width,
                currenciesListPanel.Height,
                PixelFormat.Format32bppArgb);
            Graphics finalRenderGraphics = Graphics.FromImage(finalRender);

            // The source window begins at the scroll value; at value 400 with 40 px rows the panel
            // shows from row 10 down.
            Rectangle bounds = new Rectangle(0, mainScrollBar.Value, currenciesListPanel.Width, currenciesListPanel.Height);

            finalRenderGraphics.DrawImage(resizedBackground, 0, 0);
            finalRenderGraphics.DrawImage(listRender, 0, 0, bounds, GraphicsUnit.Pixel);
            finalRenderGraphics.Dispose();                        

            drawGraphics.DrawImage(finalRender, 0, 0);
            finalRender.Dispose();

            if (graphics == null)
            {
                drawGraphics.Dispose();
            }
        }

        /// <summary>
        /// Rebuilds listRender at the full height of the filtered list; an empty list still gets a
        /// one-row-tall bitmap because a bitmap of height zero cannot be created.
        /// </summary>
        private void UpdateForeground()
        {
            // create some grating surface
            if (listRender != null) listRender.Dispose();
            listRender = new Bitmap(
                currenciesListPanel.Width,
                filteredCurrencies.Count > 0 ? (int)(currencyHeight * filteredCurrencies.Count) : (int)currencyHeight,
                PixelFormat.Format32bppArgb);
            Graphics g = Graphics.FromImage(listRender);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = TextRenderingHint.AntiAlias;

            // prepare rendering settings
            Pen solidLinePen = new Pen(Color.White, 1.0f);
            Pen transparentLinePen = new Pen(Color.FromArgb(100, Color.White), 1.0f);

            Brush solidFontBrush = new SolidBrush(Color.White);
            Brush transparentBrush = new SolidBrush(Color.FromArgb(100, Color.White));
            // Font sizes scale with the zoom factor, like every offset below.
            Font drawFont = new Font("Trebuchet MS", 18.0f * Program.Settings.ZoomFactor, FontStyle.Regular);
            Font subFont = new Font("Arial", 12.5f * Program.Settings.ZoomFactor, FontStyle.Regular);


            float height = 0.0f;
            foreach (CDS currency in filteredCurrencies)
            {
                // The selected row gets a translucent filled box and the hovered row a translucent
                // outline; both are matched by code, not by reference.
                if (this.SelectedCurrency != null && currency.code.Equals(this.SelectedCurrency.code))
                {
                    g.FillRectangle(transparentBrush,
                        5, height + 5,
                        renderWidth - 10,
                        currencyHeight - 10);
                }

                if (this.HoverCurrency != null && currency.code.Equals(this.HoverCurrency.code))
                {
                    g.DrawRectangle(transparentLinePen,
                        5, height + 5,
                        renderWidth - 10,
                        currencyHeight - 10);
                }

                Bitmap image = flags[currency.code];
                if (image != null)
                {
                    g.DrawImage(image, 15.0f * Program.Settings.ZoomFactor, height + 9.0f * Program.Settings.ZoomFactor);
                }

                // The code is drawn at x 71 and the name at x 129 (times zoom), each near the top
                // of its row.
                g.DrawString(currency.code, drawFont, solidFontBrush,
                    71.0f * Program.Settings.ZoomFactor, height + 7.0f * Program.Settings.ZoomFactor, StringFormat.GenericTypographic);

                g.DrawString(currency.name, subFont, solidFontBrush,
                    129.0f * Program.Settings.ZoomFactor, height + 13.0f * Program.Settings.ZoomFactor, StringFormat.GenericTypographic);

                // Draws a separator on the row's last pixel line, then moves down one row.
                g.DrawLine(solidLinePen, 0, height + currencyHeight - 1, renderWidth, height + currencyHeight - 1);
                height += currencyHeight;
            }

            solidLinePen.Dispose();
            transparentLinePen.Dispose();
            solidFontBrush.Dispose();
            transparentBrush.Dispose();
            drawFont.Dispose();
            subFont.Dispose();
            g.Dispose();
        }

        private void mainScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            DrawCurrencies(null, false);

        }

        private void currenciesListPanel_MouseMove(object sender, MouseEventArgs e)
        {
            // Converts the panel Y coordinate to a list index, e.g. Y 50 at scroll 400 with 40 px
            // rows gives (450)/40 = 11.
            int hoverIndex = (int)((e.Y + mainScrollBar.Value) / currencyHeight);

            // Capturing the mouse keeps move events coming after the cursor leaves the rows, so
            // the else branch can clear the hover and release capture. Every move rebuilds the
            // whole listRender.
            if (e.Y > 0 && hoverIndex < filteredCurrencies.Count &&
                e.X > 0 && e.X < renderWidth)
            {                
                this.HoverCurrency = filteredCurrencies[hoverIndex];
                DrawCurrencies(null, true);
                currenciesListPanel.Capture = true;
            }
            else
            {                
                this.HoverCurrency = null;
                DrawCurrencies(null, true);
                currenciesListPanel.Capture = false;                
            }
        }

        private void currenciesListPanel_MouseClick(object sender, MouseEventArgs e)
        {
            // Same index mapping as hover; a click below the last row selects nothing.
            int hoverIndex = (int)((e.Y + mainScrollBar.Value) / currencyHeight);
            if (hoverIndex < filteredCurrencies.Count)
            {
                this.SelectedCurrency = filteredCurrencies[hoverIndex];
                DrawCurrencies(null, true);
                // Setting DialogResult ends the dialog when the form is shown with ShowDialog.
                this.DialogResult = DialogResult.OK;
            }

            // take control back
            if (searchTextBox.Focused)
            {
                unfocusTextbox();
            }
        }

        /// <summary>
        /// A disabled control cannot hold focus, so briefly disabling the text box forces focus out
        /// of it; focus then goes to the panel and the form, and typed letters reach the form's
        /// KeyPress handler again.
        /// </summary>
        private void unfocusTextbox()
        {
            searchTextBox.Visible = false;
            searchTextBox.Enabled = false;
            searchTextBox.Visible = true;
            searchTextBox.Enabled = true;
            currenciesListPanel.Focus();
            this.Focus();
        }

        /// <summary>
        /// KeyPreview lets the form see keys first; while the search box has focus this handler
        /// does nothing, so its text editing is left alone.
        /// </summary>
        private void SelectCurrencyForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!searchTextBox.Focused)
            {
                if (char.IsLetter(e.KeyChar))
                {

                    // how long has it been since last?
                    int thisKeyPressTime = Environment.TickCount;
                    // Keys within 1000 ms extend the prefix: U then S typed quickly gives "US",
                    // and E a second later starts over with "E".
                    if (lastKeyPressTime + 1000 > thisKeyPressTime)
                    {
                        // assume serach
                        searchString += e.KeyChar;
                    }
                    else
                    {
                        searchString = e.KeyChar.ToString();
                    }

                    lastKeyPressTime = thisKeyPressTime;

                    // Codes are matched by uppercase prefix; IndexOf returning 0 means the code
                    // starts with the typed string.
                    searchString = searchString.ToUpper();

                    // let's search the currency code
                    for (int i = 0; i < filteredCurrencies.Count; i++)
                    {
                        CDS currentCurrency = filteredCurrencies[i];

                        if (currentCurrency.code.IndexOf(searchString) == 0)
                        {
                            // this one corresponds to it!
                            SelectedCurrency = currentCurrency;

                            // jump!
                            int newScrollPos = (int)(currencyHeight * i);
                            // Scrolls only when the match is out of view: above the view it is
                            // aligned to the top, below it to the bottom. With a 416 px view and
                            // the match at 800, a value under 800 - 416 + 40 = 424 is moved to
                            // 424.
                            if (mainScrollBar.Value > newScrollPos)
                            {
                                mainScrollBar.Value = newScrollPos;
                            }
                            else if (mainScrollBar.Value < newScrollPos - currenciesListPanel.Height + (int)currencyHeight)
                            {
                                mainScrollBar.Value = Math.Min(mainScrollBar.Maximum,
                                    newScrollPos - currenciesListPanel.Height + (int)(currencyHeight));
                            }                            

                            DrawCurrencies(null, true);

                            return;
                        }
                    }

                    // No code starts with the prefix; the prefix is kept, so the next quick key
                    // extends it further.
                    SystemSounds.Beep.Play();
                }
                // enter?
                else if (e.KeyChar == (char)Keys.Enter && this.SelectedCurrency != null)
                {
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    // Any key that is neither a letter nor Enter resets the typed prefix.
                    searchString = "";
                    lastKeyPressTime = 0;
                }
            }
        }

        private void SelectCurrencyForm_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Arrow keys scroll by one row and page keys by one visible height, without changing the
        /// selection; other keys return early. Math.Max is applied last, so the result is never
        /// below Minimum even when the list is shorter than the view.
        /// </summary>
        private void SelectCurrencyForm_KeyDown(object sender, KeyEventArgs e)
        {
            int newValue = mainScrollBar.Value;

            switch (e.KeyCode)
            {
                case Keys.Up:
                    newValue -= mainScrollBar.SmallChange;
                    break;

                case Keys.Down:
                    newValue += mainScrollBar.SmallChange;
                    break;

                case Keys.PageUp:
                    newValue -= mainScrollBar.LargeChange;
                    break;

                case Keys.PageDown:
                    newValue += mainScrollBar.LargeChange;
                    break;

                default:
                    return;
            }

            mainScrollBar.Value = Math.Max(Math.Min(newValue, mainScrollBar.Maximum - mainScrollBar.LargeChange + 1), mainScrollBar.Minimum);
            DrawCurrencies(null, true);
        }

        /// <summary>
        /// Layout scaling is applied once the form is shown; until then the designer's fixed sizes
        /// are used.
        /// </summary>
        private void SelectCurrencyForm_Shown(object sender, EventArgs e)
        {
            AdjustSizes();
        }

        private void SearchBox_MouseEnter(object sender, EventArgs e)
        {
            
        }

        private void SearchBox_MouseLeave(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Escape clears the text, which through TextChanged restores the full list, and then hands
        /// focus back to the form; Enter confirms the current selection, or plays a sound if there
        /// is none.
        /// </summary>
        private void searchTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (this.searchTextBox.Focused)
            {
                if (e.KeyChar == (char)Keys.Escape)
                {
                    searchTextBox.Text = "";
                    unfocusTextbox();
                }
                else if (e.KeyChar == (char)Keys.Enter)
                {
                    if (this.SelectedCurrency != null)
                    {
                        this.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        SystemSounds.Asterisk.Play();
                    }
                }

            }
        }

        /// <summary>
        /// Filters by case-insensitive substring on name or code; an empty or blank search matches
        /// every currency. The selection is kept if still listed, otherwise it becomes the first
        /// match, or null when nothing matches.
        /// </summary>
        private void searchTextBox_TextChanged(object sender, EventArgs e)
        {
            string search = searchTextBox.Text.Trim().ToUpper();

            lock (unfilteredCurrencies)
            {
                // search!
                filteredCurrencies.Clear();
                foreach (CDS currency in unfilteredCurrencies)
                {
                    if (currency.name.ToUpper().Contains(search) || currency.code.ToUpper().Contains(search))
                    {
                        filteredCurrencies.Add(currency);
                    }
                }

                if (this.SelectedCurrency == null || !filteredCurrencies.Contains(this.SelectedCurrency))
                {
                    this.SelectedCurrency = filteredCurrencies.Count > 0 ? filteredCurrencies.First() : null;
                }
            }

            // The view returns to the top so the first match is visible, and the range is set to
            // the new content height.
            mainScrollBar.Value = mainScrollBar.Minimum;
            mainScrollBar.Maximum = (int)(currencyHeight * filteredCurrencies.Count);

            DrawCurrencies(null, true);
        }

        private void topBarPanel_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Clicking the top bar takes focus away from the search box, so typed letters go back to
        /// the form's prefix search.
        /// </summary>
        private void topBarPanel_MouseClick(object sender, MouseEventArgs e)
        {
            if (searchTextBox.Focused)
            {
                unfocusTextbox();
            }
        }
    }
}

namespace AlviTor
{
    using System;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;

    /// <summary>
    /// The print preview of a grid: a header with icon and title, the column headers and the rows, page by page.
    /// </summary>
    public class GridPrintSettings
    {
        private DataGridView grid;
        private int nextRow;
        private int pageNumber;

        public string Title { get; set; }
        public StringFormatFlags TitleFormat { get; set; }
        public bool SetHeaderOnEveryPage { get; set; }
        public bool SetFooterOnEveryPage { get; set; }
        public bool PrintNumbersOnEachPage { get; set; }
        public StringAlignment HeaderAlignment { get; set; }
        public StringFormatFlags CellFormatting { get; set; }
        public Icon HeaderIcon { get; set; }
        public PrinterSettings PrinterSettings { get; set; }

        /// <summary>
        /// Shows the print preview of the grid; without a printer (as under Mono here) the pages are drawn on images.
        /// </summary>
        public void PrintPreviewDataGridView(DataGridView grid)
        {
            this.grid = grid;
            this.nextRow = this.pageNumber = 0;
            using (PrintDocument document = new PrintDocument { DocumentName = this.Title, PrinterSettings = this.PrinterSettings })
            {
                if (document.PrinterSettings.IsValid)
                {
                    document.BeginPrint += delegate { this.nextRow = this.pageNumber = 0; };
                    document.PrintPage += delegate(object sender, PrintPageEventArgs e) { e.HasMorePages = this.PrintPage(e.Graphics, e.MarginBounds); };
                    using (PrintPreviewDialog dialog = new PrintPreviewDialog { Document = document })
                    {
                        dialog.ShowDialog();
                    }

                    return;
                }
            }

            using (Form preview = new Form { Text = "Print Preview", Size = new Size(720, 800), StartPosition = FormStartPosition.CenterScreen })
            {
                FlowLayoutPanel pages = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, BackColor = SystemColors.AppWorkspace };
                bool morePages = true;
                while (morePages)
                {
                    Bitmap page = new Bitmap(850, 1100);
                    using (Graphics graphics = Graphics.FromImage(page))
                    {
                        graphics.Clear(Color.White);
                        morePages = this.PrintPage(graphics, new Rectangle(100, 100, 650, 900));
                    }

                    pages.Controls.Add(new PictureBox { Image = page, Size = page.Size });
                }

                preview.Controls.Add(pages);
                preview.ShowDialog();
            }
        }

        /// <summary>
        /// Draws the next page within the bounds; true while rows are left for more pages.
        /// </summary>
        private bool PrintPage(Graphics graphics, Rectangle bounds)
        {
            this.pageNumber++;
            Font font = this.grid.Font;
            float y = bounds.Top;
            float bottom = bounds.Bottom - (2 * font.Height);
            if (this.pageNumber == 1 || this.SetHeaderOnEveryPage)
            {
                using (Font titleFont = new Font(font.FontFamily, font.Size * 1.5f, FontStyle.Bold))
                using (StringFormat format = new StringFormat(this.TitleFormat) { Alignment = this.HeaderAlignment })
                {
                    graphics.DrawIcon(this.HeaderIcon, bounds.Left, (int)y);
                    graphics.DrawString(this.Title, titleFont, Brushes.Black, new RectangleF(bounds.Left + 24, y, bounds.Width - 24, titleFont.Height), format);
                    y += titleFont.Height + font.Height;
                }
            }

            float width = bounds.Width / (float)this.grid.Columns.Count;
            using (StringFormat format = new StringFormat(this.CellFormatting))
            {
                for (int column = 0; column < this.grid.Columns.Count; column++)
                {
                    RectangleF cell = new RectangleF(bounds.Left + (column * width), y, width, font.Height + 4);
                    graphics.FillRectangle(Brushes.LightGray, cell);
                    graphics.DrawRectangle(Pens.Black, cell.X, cell.Y, cell.Width, cell.Height);
                    graphics.DrawString(this.grid.Columns[column].HeaderText, font, Brushes.Black, cell, format);
                }

                y += font.Height + 4;
                int firstRow = this.nextRow;
                while (this.nextRow < this.grid.Rows.Count)
                {
                    DataGridViewRow row = this.grid.Rows[this.nextRow];
                    float height = font.Height + 4;
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        height = Math.Max(height, graphics.MeasureString(Convert.ToString(cell.Value), font, (int)width, format).Height + 4);
                    }

                    if (y + height > bottom && this.nextRow > firstRow)
                    {
                        break;
                    }

                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        RectangleF area = new RectangleF(bounds.Left + (cell.ColumnIndex * width), y, width, Math.Min(height, bottom - y));
                        graphics.DrawRectangle(Pens.Black, area.X, area.Y, area.Width, area.Height);
                        graphics.DrawString(Convert.ToString(cell.Value), font, Brushes.Black, area, format);
                    }

                    y += height;
                    this.nextRow++;
                }
            }

            if (this.pageNumber == 1 || this.SetFooterOnEveryPage)
            {
                string footer = DateTime.Now.ToShortDateString() + (this.PrintNumbersOnEachPage ? "    Page " + this.pageNumber : string.Empty);
                graphics.DrawString(footer, font, Brushes.Black, bounds.Left, bounds.Bottom - font.Height);
            }

            return this.nextRow < this.grid.Rows.Count;
        }
    }
}

namespace AlviTor
{
    using System.Drawing;
    using System.Windows.Forms;

    // PENDING (issue 5): the print preview of a grid.
    public class GridPrintSettings
    {
        public string URLToPrint { get; set; }
        public StringFormatFlags TitleFormat { get; set; }
        public bool SetHeaderOnEveryPage { get; set; }
        public bool SetFooterOnEveryPage { get; set; }
        public bool PrintNumbersOnEachPage { get; set; }
        public StringAlignment HeaderAlignment { get; set; }
        public StringFormatFlags CellFormating { get; set; }
        public Icon HeaderIcon { get; set; }

        public void PrintPreviewDataGridView(DataGridView grid)
        {
        }
    }
}

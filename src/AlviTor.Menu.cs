namespace AlviTor
{
    using System;

    public partial class AlviTor
    {
        // PENDING (issue 6): the context menu and the hotkey.
        private void SmallContextMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void RegisterHotKey()
        {
        }
    }
}

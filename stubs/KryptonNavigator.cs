// Stand-in for the Krypton Navigator (ComponentFactory.Krypton.Navigator): the options dialog's pages,
// shown as a plain Windows Forms tab control and its tab pages.
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Navigator
{
    public class KryptonNavigator : TabControl { }

    public class KryptonPage : TabPage { }
}

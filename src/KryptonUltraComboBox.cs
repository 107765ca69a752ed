namespace AlviTor
{
    using ComponentFactory.Krypton.Toolkit;

    /// <summary>
    /// The address bar control.
    /// </summary>
    public class KryptonUltraComboBox : KryptonComboBox
    {
    }
}

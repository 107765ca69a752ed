namespace App.Browsers
{
    using AlviTor.Browsers;

    /// <summary>
    /// The Favorites folder's internet shortcuts (.url files).
    /// </summary>
    internal class BookmarkBrowser : BaseBrowser
    {
        public override void Populate()
        {
        }
    }
}

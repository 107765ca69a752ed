namespace AlviTor
{
    using System.Drawing;

    /// <summary>
    /// The favicons of web sites, downloaded once and kept on disk.
    /// </summary>
    internal class FavIconList
    {
        public Image GetURLFavIconImage(string url, bool download)
        {
            return null;
        }

        public bool CheckInternetConnection()
        {
            return false;
        }
    }
}

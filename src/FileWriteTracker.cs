namespace App.Browsers
{
    using System;
    using System.IO;

    /// <summary>
    /// Tells when a file was written since it was last looked at.
    /// </summary>
    internal class FileWriteTracker
    {
        private readonly string path;
        private DateTime lastWriteTime;

        public FileWriteTracker(string path)
        {
            this.path = path;
            this.lastWriteTime = this.GetLastWriteTime();
        }

        /// <summary>
        /// Whether the file was written since the last call (or since the tracker was made).
        /// </summary>
        public bool IsFileWriteDateTimeNewer()
        {
            DateTime writeTime = this.GetLastWriteTime();
            if (writeTime <= this.lastWriteTime)
            {
                return false;
            }

            this.lastWriteTime = writeTime;
            return true;
        }

        private DateTime GetLastWriteTime()
        {
            return !string.IsNullOrEmpty(this.path) && File.Exists(this.path) ? File.GetLastWriteTimeUtc(this.path) : DateTime.MinValue;
        }
    }
}

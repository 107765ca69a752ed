namespace AlviTor
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Logs how long a named step takes, from its creation to its disposal.
    /// </summary>
    internal sealed class PerformanceTester : IDisposable
    {
        private readonly string name;
        private readonly Stopwatch stopwatch = Stopwatch.StartNew();

        public PerformanceTester(string name)
        {
            this.name = name;
        }

        public void Dispose()
        {
            Utility.LogInfo(this.name + " took " + this.stopwatch.ElapsedMilliseconds + " ms");
        }
    }
}

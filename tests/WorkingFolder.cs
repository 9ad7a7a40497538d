using System;
using System.IO;
using Xunit;

// Storage and ModState use paths relative to the current folder, which all tests share.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GTAModSwitcher2.Tests
{
    /// <summary>
    /// Runs each test in a new temporary folder and goes back afterwards.
    /// </summary>
    public abstract class WorkingFolder : IDisposable
    {
        private readonly string previous = Directory.GetCurrentDirectory();
        protected readonly string Folder = Directory.CreateTempSubdirectory().FullName;

        protected WorkingFolder()
        {
            Directory.SetCurrentDirectory(Folder);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(previous);
            Directory.Delete(Folder, true);
        }
    }
}

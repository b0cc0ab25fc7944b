using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ClampLoggerUtility.Tests
{
    /// <summary>
    /// The program runs with the exe's folder as working directory (default.csv lies there).
    /// </summary>
    internal static class TestEnv
    {
        internal static readonly string BinDir = Path.GetDirectoryName(typeof(TestEnv).Assembly.Location);
        /// <summary>
        /// The checkout (tests/ClampLoggerUtility.Tests/bin/Debug/net48 lies five levels down).
        /// </summary>
        internal static readonly string Root = Path.GetFullPath(Path.Combine(BinDir, "..", "..", "..", "..", ".."));

        static TestEnv()
        {
            Directory.SetCurrentDirectory(BinDir);
            // no USB adapter is attached unless a test attaches one
            Environment.SetEnvironmentVariable("CLU_USB_DIR", NewTempDir());
        }

        internal static string NewTempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "clu-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}

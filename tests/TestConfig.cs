using System;
using System.IO;
using Xunit;

// FileWatcher and ConfigXML are static, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BarcodeDuplicator.Tests
{
    internal static class TestConfig
    {
        /// <summary>
        /// Loads the shipped settings with ImportPath pointed at a new temp folder, and returns
        /// that folder.
        /// </summary>
        public static string Load()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string config = Path.GetTempFileName();
            string shipped = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config.xml"));
            File.WriteAllText(config, shipped.Replace("<ImportPath>import</ImportPath>", "<ImportPath>" + folder + "</ImportPath>"));
            ConfigXML.Load(config);
            return folder;
        }
    }
}

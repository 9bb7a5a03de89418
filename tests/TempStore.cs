/*
 * Gives each test its own copy of the seed data: the constructor copies the files of web/App_Data
 * into a new temporary folder, points the application data path there and resets the store, and
 * Dispose clears the path, resets again and deletes the folder.
 */
using System;
using System.IO;
using Welririx.Core;
using Welririx.Core.Data;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Welririx.AssetManagement.AgencyDefined.Tests
{
    /// <summary>For the rule tests: points the store at a temporary copy of the seed data in web/App_Data.</summary>
    public sealed class TempStore : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "welririx-tests-" + Guid.NewGuid().ToString("N"));

        public TempStore()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "web", "App_Data"))) root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            Directory.CreateDirectory(dir);
            foreach (string f in Directory.GetFiles(Path.Combine(root, "web", "App_Data")))
                System.IO.File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            ServerApplication.AppDataPath = dir;
            Store.Reset();
        }

        public void Dispose()
        {
            ServerApplication.AppDataPath = null;
            Store.Reset();
            Directory.Delete(dir, true);
        }
    }
}

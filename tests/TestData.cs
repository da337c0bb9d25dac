/*
 * Each test gets a new data folder under the temp directory, with settings loaded and the database
 * opened, and the folder is deleted on dispose. Tests run one at a time because Program holds the
 * path statically.
 */
using System;
using System.IO;
using WeighbridgeModule;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WeighbridgeModule.Tests
{
    /// <summary>
    /// A fresh data folder with its settings and database for each test.
    /// </summary>
    public abstract class TestData : IDisposable
    {
        protected TestData()
        {
            OpenDataFolder();
        }

        protected void OpenDataFolder()
        {
            Program.AppDataPath = Path.Combine(Path.GetTempPath(), "WeighbridgeModuleTests", Guid.NewGuid().ToString("N"));
            Program.LoadSettings();
            Assert.True(SQLiteDb.Init());
        }

        public virtual void Dispose()
        {
            // Closed before the delete so that the database file is no longer in use.
            SQLiteDb.Close();
            Directory.Delete(Program.AppDataPath, true);
        }
    }
}

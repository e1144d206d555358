using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using LightChat.Dal;
using OrgDataSource;
using Xunit;

// Every test shares one working directory and the program's one database file.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LightChat.Tests
{
    /// <summary>
    /// The program opens "d:/LightChat.db": the tests run in a fresh temporary directory holding
    /// a folder named "d:", so that path never reaches a real drive.
    /// </summary>
    public static class TestDb
    {
        [ModuleInitializer]
        internal static void UseTemporaryDirectory()
        {
            string dir = Path.Combine(Path.GetTempPath(), "lightchat-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "d:"));
            Directory.SetCurrentDirectory(dir);
        }

        /// <summary>
        /// Removes the database file and the org caches, so the next read starts empty.
        /// </summary>
        public static void Fresh()
        {
            File.Delete("d:/LightChat.db");
            DbDataSource.OrgStructCache = null;
            DbDataSource.AllUsersCache = null;
        }

        /// <summary>
        /// A database as CreateSaveTable.InitDB makes it, with the demo organisation that it
        /// imports in the background; made once and copied for each test.
        /// </summary>
        public static void Demo()
        {
            if (!File.Exists("demo.db"))
            {
                Fresh();
                CreateSaveTable.InitDB();
                Stopwatch wait = Stopwatch.StartNew();
                while (LoadTable.LoadUsers().Rows.Count < DemoEmployees && wait.Elapsed.TotalSeconds < 60) Thread.Sleep(100);
                Assert.Equal(DemoEmployees, LoadTable.LoadUsers().Rows.Count);
                File.Copy("d:/LightChat.db", "demo.db");
            }
            Fresh();
            File.Copy("demo.db", "d:/LightChat.db");
        }

        /// <summary>
        /// 6 surnames with 14 given names, and with 14 x 14 two-character given names.
        /// </summary>
        public const int DemoEmployees = 6 * 14 + 6 * 14 * 14;
    }
}

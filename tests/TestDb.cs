using System;
using System.Data.SQLite;
using System.IO;
using System.Runtime.CompilerServices;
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
        /// An Org table with the columns CreateSaveTable.InitDB gives it, and the given rows:
        /// id, name, isEmployee, username, parentID, orgType, sort.
        /// </summary>
        public static void OrgTable(params object[][] rows)
        {
            Fresh();
            using (SQLiteConnection con = new SQLiteConnection("data source=d:/LightChat.db"))
            using (SQLiteCommand cmd = con.CreateCommand())
            {
                con.Open();
                cmd.CommandText = "create table Org (autoid integer primary key autoincrement, id nvarchar, name nvarchar, isEmployee nvarchar, username nvarchar, parentID nvarchar, icon nvarchar, orgType nvarchar, sort int, fullPath nvarchar, email nvarchar, phone nvarchar, birthDay datetime, jionDate datetime, headImageURL nvarchar, signature nvarchar, location nvarchar, title nvarchar, spPinyin nvarchar, sex nvarchar)";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "insert into Org (id, name, isEmployee, username, parentID, orgType, sort) values (@0, @1, @2, @3, @4, @5, @6)";
                foreach (object[] row in rows)
                {
                    cmd.Parameters.Clear();
                    for (int i = 0; i < row.Length; i++) cmd.Parameters.AddWithValue("@" + i, row[i]);
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}

// Stand-in for the outside SQLiteHelp helper library, which no package registry serves.
// Written from its callers in LightChat/src/Dal and OrgDataSource/src/DbAccess.cs;
// only the members they call, working on the open connection of the command it is given.
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace SQLiteHelp
{
    public class SQLiteHelper
    {
        private readonly SQLiteCommand cmd;

        public SQLiteHelper(SQLiteCommand command)
        {
            cmd = command;
            // Waits for another connection's write (such as InitDB's demo import) instead of
            // failing at once with "database is locked".
            cmd.CommandText = "pragma busy_timeout = 30000";
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// One row per table of the database, in the column "Tables".
        /// </summary>
        public DataTable GetTableList()
        {
            return Select("select name as Tables from sqlite_master where type = 'table'");
        }

        public DataTable Select(string sql)
        {
            cmd.CommandText = sql;
            cmd.Parameters.Clear();
            DataTable dt = new DataTable();
            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
            {
                adapter.Fill(dt);
            }
            return dt;
        }

        public void CreateTable(SQLiteTable table)
        {
            string columns = string.Join(", ", table.Columns.Select(c => "[" + c.Name + "] " + c.SqlType));
            Execute("create table if not exists [" + table.Name + "] (" + columns + ")", new object[0]);
        }

        public void Insert(string tableName, Dictionary<string, object> values)
        {
            string columns = string.Join(", ", values.Keys.Select(k => "[" + k + "]"));
            string names = string.Join(", ", values.Keys.Select((k, i) => "@v" + i));
            Execute("insert into [" + tableName + "] (" + columns + ") values (" + names + ")", values.Values);
        }

        public void Update(string tableName, Dictionary<string, object> values, string keyColumn, object keyValue)
        {
            string sets = string.Join(", ", values.Keys.Select((k, i) => "[" + k + "] = @v" + i));
            Execute("update [" + tableName + "] set " + sets + " where [" + keyColumn + "] = @v" + values.Count,
                values.Values.Concat(new[] { keyValue }));
        }

        private void Execute(string sql, IEnumerable<object> values)
        {
            cmd.CommandText = sql;
            cmd.Parameters.Clear();
            int i = 0;
            foreach (object value in values)
            {
                // Values the provider has no mapping for (such as a JID) are stored as their text.
                object stored = value == null ? System.DBNull.Value : value is System.IConvertible ? value : value.ToString();
                cmd.Parameters.AddWithValue("@v" + i++, stored);
            }
            cmd.ExecuteNonQuery();
        }
    }
}

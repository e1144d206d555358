// Stand-in for the outside SQLiteHelp helper library: a table definition for SQLiteHelper.CreateTable.
using System.Collections.Generic;

namespace SQLiteHelp
{
    public enum ColType
    {
        NVarchar,
        Int,
        DateTime
    }

    public class SQLiteTable
    {
        public string Name;
        public List<SQLiteColumn> Columns = new List<SQLiteColumn>();

        public SQLiteTable(string name)
        {
            Name = name;
        }
    }

    public class SQLiteColumn
    {
        public string Name;
        internal string SqlType;

        /// <summary>
        /// An integer primary key that counts up when autoIncrement is set.
        /// </summary>
        public SQLiteColumn(string name, bool autoIncrement)
        {
            Name = name;
            SqlType = autoIncrement ? "integer primary key autoincrement" : "integer";
        }

        public SQLiteColumn(string name, ColType type)
        {
            Name = name;
            SqlType = type == ColType.NVarchar ? "nvarchar" : type == ColType.Int ? "int" : "datetime";
        }
    }
}

/*
 * Opens a SQLite database, runs a fixed query through SQLiteHelper and returns the resulting
 * DataTable, using a new connection on each call. LoadOrg reads every Org row, while LoadUsers
 * reads only the name and username of rows whose orgType is 3.
 */
using System.Data;
using System.Linq;
using SQLiteHelp;
using System.Data.SQLite;

namespace OrgDataSource
{
    public class DbAccess
    {
        /// <summary>
        /// 取出所有的基础组织，用datatable返回
        /// </summary>
        /// <returns></returns>
        public static DataTable LoadOrg()
        {
            using (SQLiteConnection con = new SQLiteConnection("data source=d:/LightChat.db"))
            {
                if (con == null) return null;
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = con;
                    // The command is bound to the connection, and the connection is opened, before
                    // SQLiteHelper receives the command.
                    con.Open();

                    SQLiteHelper sqlHelper = new SQLiteHelper(cmd);
                    DataTable dt = sqlHelper.Select("select * from Org");

                    return dt;

                }
            }
        }

        /// <summary>
        /// 取出所有的用户（这个是没有加载组织的）
        /// </summary>
        /// <returns></returns>
        internal static DataTable LoadUsers()
        {
           using (SQLiteConnection con = new SQLiteConnection("data source=d:/LightChat.db"))
            {
                if (con == null) return null;
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = con;
                    con.Open();

                    // When ConvertHelper maps this two-column result, only Name and Username are
                    // filled; other OrgElement properties keep their defaults.
                    SQLiteHelper sqlHelper = new SQLiteHelper(cmd);
                      //使用默认的排序
                    DataTable dt = sqlHelper.Select("select name,username from Org where orgType='3'");

                    return dt;

                }
            }
        }
    }
}

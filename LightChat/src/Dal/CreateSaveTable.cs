/*
 * Keeps the account settings row and the local database schema in the SQLite file that the whole
 * data layer shares. Both methods open their own connection, wrap the command in an SQLiteHelper
 * and read the list of existing tables before touching data, creating any table that is missing.
 * SaveSettingsDB then inserts the first settings row or overwrites the row with id 1, the row
 * LoadTable.LoadSettings reads back. InitDB creates the Setting, Message and Org tables when
 * absent and, only when Org is created, queues the demo organisation import from InsertTable on
 * the thread pool. The same column lists are repeated in LoadTable.LoadSettings, so a schema
 * change has to be made in every copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Threading;
using System.Data.SQLite;

namespace LightChat.Dal
{
    /// <summary>
    /// 对数据库业务操作:保存
    /// </summary>
    public class CreateSaveTable
    {
        /// <summary>
        /// 保存账户设置
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="rememberPSW"></param>
        /// <param name="automatic"></param>
        public static void SaveSettingsDB(string username, string password, bool rememberPSW, bool automatic)
        {
            // Like the other data methods here, a fresh connection is opened for this one call;
            // the using blocks dispose the connection and the command even if a step throws.
            using (SQLiteConnection connection = new SQLiteConnection(@"data source=d:/LightChat.db"))
            {
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    // The helper is given only the command, so the command has to carry the opened
                    // connection before any helper call runs.
                    command.Connection = connection;
                    connection.Open();
                    //数据库操作对象
                    SQLiteHelp.SQLiteHelper sh = new SQLiteHelp.SQLiteHelper(command);
                    //创建Setting表
                    DataTable dt = sh.GetTableList();
                    // DataTable.Select with this filter returns the rows of the helper's table
                    // list whose tables column equals Setting; no rows means the table is missing
                    // and is created here, so saving works even if InitDB has not run yet.
                    if (dt.Select(" tables = 'Setting'").Length < 1)
                    {
                        // Priority and Port are Int columns; every other field, including the two
                        // flags, is NVarchar and holds text.
                        SQLiteHelp.SQLiteTable table = new SQLiteHelp.SQLiteTable("Setting");
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("id", true));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("Jid", SQLiteHelp.ColType.NVarchar));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("Password", SQLiteHelp.ColType.NVarchar));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("Resource", SQLiteHelp.ColType.NVarchar));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("Priority", SQLiteHelp.ColType.Int));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("Port", SQLiteHelp.ColType.Int));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("Ssl", SQLiteHelp.ColType.NVarchar));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("Automatic", SQLiteHelp.ColType.NVarchar));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("RememberPSW", SQLiteHelp.ColType.NVarchar));
                        sh.CreateTable(table);

                        dt = sh.GetTableList();
                    }
                    //保存数据
                    DataTable dtSetting = sh.Select("select * from Setting;");
                    // The check looks for any row at all, while the update below is keyed to id 1;
                    // with an empty table a new row is inserted instead.
                    if (dtSetting.Rows.Count < 1)//不存在添加
                    {
                        // The password is kept only when rememberPSW is true, otherwise an empty
                        // string is stored; for example SaveSettingsDB("user", "pw", false, true)
                        // stores Password "", Automatic "true" and RememberPSW "false". Resource,
                        // Priority 1, Port 5222 and Ssl "True" are fixed, not taken from the
                        // caller, and the flags are lowercase words unlike the capitalised Ssl
                        // value.
                        Dictionary<string, object> dicSetting = new Dictionary<string, object>();
                        dicSetting["Jid"] = username; ;
                        dicSetting["Password"] = rememberPSW ? password : "";
                        dicSetting["Resource"] = "";
                        dicSetting["Priority"] = 1;
                        dicSetting["Port"] = 5222;
                        dicSetting["Ssl"] = "True";
                        dicSetting["Automatic"] = automatic ? "true" : "false";
                        dicSetting["RememberPSW"] = rememberPSW ? "true" : "false";

                        sh.Insert("Setting", dicSetting);

                    }
                    else//存在就更新
                    {
                        // This dictionary is built exactly as in the insert branch, so the two
                        // have to be edited together; every save rewrites the whole row, fixed
                        // fields included.
                        Dictionary<string, object> dicSetting = new Dictionary<string, object>();
                        dicSetting["Jid"] = username; ;
                        dicSetting["Password"] = rememberPSW ? password : "";
                        dicSetting["Resource"] = "";
                        dicSetting["Priority"] = 1;
                        dicSetting["Port"] = 5222;
                        dicSetting["Ssl"] = "True";
                        dicSetting["Automatic"] = automatic ? "true" : "false";
                        dicSetting["RememberPSW"] = rememberPSW ? "true" : "false";
                        // Only the row whose id is 1 is changed, the same row
                        // LoadTable.LoadSettings selects.
                        sh.Update("Setting", dicSetting, "id", 1);
                    }
                    connection.Close();
                }
            }

        }

        /// <summary>
        /// 初始化数据库(不存在创建)
        /// </summary>
        public static void InitDB()
        {
            // Same connection and helper setup as SaveSettingsDB; the table list is read once,
            // which is enough because each check below is for a different table.
            using (SQLiteConnection connection = new SQLiteConnection(@"data source=d:/LightChat.db"))
            {
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    command.Connection = connection;
                    connection.Open();
                    //数据库操作对象
                    SQLiteHelp.SQLiteHelper sh = new SQLiteHelp.SQLiteHelper(command);
                    //创建Setting表
                    DataTable dt = sh.GetTableList();
                    // This Setting schema has to match the copies in SaveSettingsDB and
                    // LoadTable.LoadSettings; whichever of them runs first creates the table.
                    if (dt.Select(" tables = 'Setting'").Length < 1)
                    {
                        SQLiteHelp.SQLiteTable table = new SQLiteHelp.SQLiteTable("Setting");
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("id", true));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("Jid", SQLiteHelp.ColType.NVarchar));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("Password", SQLiteHelp.ColType.NVarchar));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("Resource", SQLiteHelp.ColType.NVarchar));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("Priority", SQLiteHelp.ColType.Int));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("Port", SQLiteHelp.ColType.Int));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("Ssl", SQLiteHelp.ColType.NVarchar));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("Automatic", SQLiteHelp.ColType.NVarchar));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("RememberPSW", SQLiteHelp.ColType.NVarchar));
                        sh.CreateTable(table);
                    }
                    //创建Message表
                    if (dt.Select(" tables = 'Message'").Length < 1)
                    {
                        // Message rows are written by InsertTable.SaveMessage; msgType holds the
                        // message type name that the LoadTable queries filter on (chat, groupchat,
                        // normal, headline), and msgDirection and roomID hold short text codes.
                        SQLiteHelp.SQLiteTable table = new SQLiteHelp.SQLiteTable("Message");
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("id", true));
                        //stanza
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("msgID", SQLiteHelp.ColType.NVarchar));        //id
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("fromJID", SQLiteHelp.ColType.NVarchar));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("toJID", SQLiteHelp.ColType.NVarchar));
                        //readTime
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("readTime", SQLiteHelp.ColType.DateTime));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("sendTime", SQLiteHelp.ColType.DateTime));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("serverTime", SQLiteHelp.ColType.DateTime));

                        //body
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("body", SQLiteHelp.ColType.NVarchar));
                        //msgDirection
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("msgDirection", SQLiteHelp.ColType.NVarchar));
                        //msgType
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("msgType", SQLiteHelp.ColType.NVarchar));

                        //subject
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("title", SQLiteHelp.ColType.NVarchar));
                        //isReaded
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("isReaded", SQLiteHelp.ColType.NVarchar));
                        //thread
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("threadID", SQLiteHelp.ColType.NVarchar));
                        //room
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("roomID", SQLiteHelp.ColType.NVarchar));
                        sh.CreateTable(table);
                    }
                    //创建Org表
                    if (dt.Select(" tables = 'Org'").Length < 1)
                    {
                        // Org holds departments and employees in one table: id is text supplied by
                        // the caller or a new GUID, parentID refers to another row's id to form
                        // the tree, and orgType tells the kinds apart, with LoadTable.LoadUsers
                        // reading only orgType 3.
                        SQLiteHelp.SQLiteTable table = new SQLiteHelp.SQLiteTable("Org");
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("autoid", true));     //自动编码
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("id", SQLiteHelp.ColType.NVarchar));        //id
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("name", SQLiteHelp.ColType.NVarchar));        //姓名
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("isEmployee", SQLiteHelp.ColType.NVarchar));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("username", SQLiteHelp.ColType.NVarchar));        //用户名
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("parentID", SQLiteHelp.ColType.NVarchar));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("icon", SQLiteHelp.ColType.NVarchar));                //头像
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("orgType", SQLiteHelp.ColType.NVarchar));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("sort", SQLiteHelp.ColType.Int));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("fullPath", SQLiteHelp.ColType.NVarchar));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("email", SQLiteHelp.ColType.NVarchar));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("phone", SQLiteHelp.ColType.NVarchar));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("birthDay", SQLiteHelp.ColType.DateTime));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("jionDate", SQLiteHelp.ColType.DateTime));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("headImageURL", SQLiteHelp.ColType.NVarchar));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("signature", SQLiteHelp.ColType.NVarchar));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("location", SQLiteHelp.ColType.NVarchar));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("title", SQLiteHelp.ColType.NVarchar));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("spPinyin", SQLiteHelp.ColType.NVarchar));
                        table.Columns.Add(new SQLiteHelp.SQLiteColumn("sex", SQLiteHelp.ColType.NVarchar));
                        sh.CreateTable(table);

                        // The import is queued only in this branch, so it runs once, right after
                        // Org is created; it runs on a pool thread, possibly after InitDB has
                        // returned, and opens a connection per row, so a reader of Org just after
                        // InitDB can find it partly filled.
                        ThreadPool.QueueUserWorkItem((o) =>
                        {
                            //创建测试数据
                            InsertTable.InstallDemoData();//临时创建测试的组织架构
                        });
                    }
                    connection.Close();
                }
            }

        }
    }
}

/*
 * Reads data back from the local SQLite file for the UI: stored account settings, system,
 * one-to-one and group chat history, message search results, the latest message per sender and the
 * employee list. Each method opens its own connection, runs one query and returns the filled
 * DataTable, closing the connection in a finally block so it is closed on both return and
 * exception. LoadSettings also creates the Message and Setting tables if missing, so it can run
 * before CreateSaveTable.InitDB; the other methods expect the tables to exist. Caller-supplied
 * JIDs and search text go in as parameters, while the row limit is appended to the SQL text.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SQLite;
using System.Data.Common;

namespace LightChat.Dal
{
    /// <summary>
    /// 对数据库业务操作:Select
    /// </summary>
    public class LoadTable
    {

        /// <summary>
        /// 加载账户设置
        /// </summary>
        /// <returns></returns>
        public static System.Data.DataTable LoadSettings()
        {
            // Org is not created here; it comes only from CreateSaveTable.InitDB, and LoadUsers
            // and SearchMessageGroup read it.
            using (SQLiteConnection connection = new SQLiteConnection(@"data source=d:/LightChat.db"))
            {
                if (connection == null) return null;
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    try
                    {
                        command.Connection = connection;
                        connection.Open();
                        //数据库操作对象
                        SQLiteHelp.SQLiteHelper sh = new SQLiteHelp.SQLiteHelper(command);
                        //创建Message表
                        DataTable dt = sh.GetTableList();
                        // The filter counts the helper's table-list rows whose tables column
                        // equals Message; the table is created only when that count is 0.
                        if (dt.Select(" tables = 'Message'").Length < 1)
                        {
                            // This column list has to stay identical to the Message schema in
                            // CreateSaveTable.InitDB, since InsertTable.SaveMessage and the
                            // queries below use these column names.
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
                        //创建Setting表
                        if (dt.Select(" tables = 'Setting'").Length < 1)
                        {
                            // Third copy of the Setting schema, matching SaveSettingsDB and
                            // InitDB.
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
                        #region 账户设置
                        // Only the row with id 1 is read, the row SaveSettingsDB updates; before
                        // the first save the table is empty and callers get an empty DataTable,
                        // not null.
                        DataTable dtSetting = sh.Select("select * from Setting where id=1;");
                        #endregion
                        return dtSetting;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// 载入系统消息
        /// </summary>
        /// <returns></returns>
        public static System.Data.DataTable LoadSysMessage()
        {
            using (SQLiteConnection connection = new SQLiteConnection(@"data source=d:/LightChat.db"))
            {
                if (connection == null) return null;
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    try
                    {
                        command.Connection = connection;
                        connection.Open();
                        //数据库操作对象
                        SQLiteHelp.SQLiteHelper sh = new SQLiteHelp.SQLiteHelper(command);
                        #region 系统消息
                        // System messages are rows whose stored type name is normal or headline;
                        // all of them are returned, newest first by id, with no limit.
                        DataTable dtSysMsg = sh.Select(
                                                               "select * from Message where msgType ='normal' or msgType ='headline' order by id desc;");
                        #endregion
                        //加载系统消息
                        return dtSysMsg;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// 载入个人和谈话室用户消息
        /// </summary>
        /// <param name="jid"></param>
        /// <param name="rows"></param>
        /// <returns></returns>
        public static System.Data.DataTable LoadMessage(string jid, int rows)
        {
            using (SQLiteConnection connection = new SQLiteConnection(@"data source=d:/LightChat.db"))
            {
                if (connection == null) return null;
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    try
                    {
                        command.Connection = connection;
                        connection.Open();

                        #region 用户消息
                        // Only chat rows are taken. The JID is matched as a prefix of fromJID or
                        // toJID, so a bare JID a@b also matches a@b/home; SQLite column names
                        // ignore case, so fromjid is the fromJID column. Results are newest first
                        // by id and capped at rows; SQLite returns nothing for a limit of 0 and
                        // applies no cap for a negative one.
                        command.CommandText = "select fromJID,toJID,body,msgDirection,isReaded from Message where msgType ='chat'"
                            + "and (fromjid like @jid || '%' or tojid like @jid || '%') order by id desc limit " + rows + "";
                        // The '%' is appended inside SQLite with ||, so a null jid, turned into an
                        // empty string, becomes the pattern '%' and matches every non-null JID;
                        // any % or _ in jid also acts as a wildcard.
                        command.Parameters.AddWithValue("@jid", jid ?? "");
                        DataTable dtUserMsg = new DataTable();
                        using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
                        {
                            adapter.Fill(dtUserMsg);
                        }
                        #endregion
                        return dtUserMsg;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// 载入MUC消息
        /// </summary>
        /// <param name="jid">jid</param>
        /// <param name="rows">加载行数</param>
        /// <returns></returns>
        public static System.Data.DataTable LoadMucMessage(string jid, int rows)
        {
            using (SQLiteConnection connection = new SQLiteConnection(@"data source=d:/LightChat.db"))
            {
                if (connection == null) return null;
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    try
                    {
                        command.Connection = connection;
                        connection.Open();

                        #region 房间消息
                        // Same query as LoadMessage but for groupchat rows; with a room JID as
                        // jid, the prefix match also picks up senders written as the room address
                        // followed by an occupant suffix.
                        command.CommandText = "select fromJID,toJID,body,msgDirection,isReaded from Message where msgType ='groupchat'"
                                                   + "and (fromjid like @jid || '%' or tojid like @jid || '%') order by id desc limit " + rows + "";
                        command.Parameters.AddWithValue("@jid", jid ?? "");
                        DataTable dtUserMsg = new DataTable();
                        using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
                        {
                            adapter.Fill(dtUserMsg);
                        }
                        #endregion
                        return dtUserMsg;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// 查找消息
        /// </summary>
        public static System.Data.DataTable SearchMessage(string jid, string content, int rows)
        {
            using (SQLiteConnection connection = new SQLiteConnection(@"data source=d:/LightChat.db"))
            {
                if (connection == null) return null;
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    try
                    {
                        command.Connection = connection;
                        connection.Open();

                        #region 搜索消息
                        // Searches every message type. body comes back with each occurrence of
                        // content wrapped in [u][b] and [/b][/u], and keyword echoes content; for
                        // content hi, the body hi there becomes [u][b]hi[/b][/u] there. LIKE
                        // ignores ASCII case but replace does not, so a body containing Hi is
                        // found but left unmarked. Empty content matches every non-null body, and
                        // replace with an empty pattern returns the body unchanged.
                        command.CommandText =
        "select id, fromJID,toJID,replace (body,@content,'[u][b]' || @content || '[/b][/u]')  as body,sendTime,@content as keyword from Message where (fromJID like @jid || '%' or toJID like @jid || '%') and body like '%' || @content || '%'  order by id desc limit " + rows + "";
                        // The single @content value fills all three places it appears in the SQL.
                        command.Parameters.AddWithValue("@content", content ?? "");
                        command.Parameters.AddWithValue("@jid", jid ?? "");
                        DataTable dtUserMsg = new DataTable();
                        using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
                        {
                            adapter.Fill(dtUserMsg);
                        }
                        #endregion
                        return dtUserMsg;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// 查找组聊天消息
        /// </summary>
        public static System.Data.DataTable SearchMessageGroup(string content, int rows)
        {
            using (SQLiteConnection connection = new SQLiteConnection(@"data source=d:/LightChat.db"))
            {
                if (connection == null) return null;
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    try
                    {
                        command.Connection = connection;
                        connection.Open();

                        #region 搜索消息
                        // The sender's user name is the part of fromJID before '@': SQLite
                        // positions start at 1, so substr from 0 with length instr yields one
                        // character less, e.g. alice@host gives instr 6 and substr alice; without
                        // '@' instr is 0 and the name is empty. Rows are grouped by that name, one
                        // per sender; the left join keeps senders with no Org row, whose name is
                        // then null, and sex is the constant '2'.
                        command.CommandText =
        "select Org.name as name,'2' as sex,substr(Message.fromJID,0,instr(Message.fromJID,'@')) as username from Message " +
        "LEFT JOIN Org ON Org.username = substr(Message.fromJID,0,instr(Message.fromJID,'@')) " +
        "where Message.body like '%' || @content || '%'  " +
        "  Group by substr(Message.fromJID,0,instr(Message.fromJID,'@')) " +

        "  limit " + rows + "";
                        command.Parameters.AddWithValue("@content", content ?? "");
                        DataTable dtUserMsg = new DataTable();
                        using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
                        {
                            adapter.Fill(dtUserMsg);
                        }
                        #endregion
                        return dtUserMsg;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// 按发送人分组取出接收的消息
        /// </summary>
        /// <returns></returns>
        public static System.Data.DataTable LoadMessageGroup(int rows)
        {
            using (SQLiteConnection connection = new SQLiteConnection(@"data source=d:/LightChat.db"))
            {
                if (connection == null) return null;
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    try
                    {
                        command.Connection = connection;
                        connection.Open();
                        //数据库操作对象
                        SQLiteHelp.SQLiteHelper sh = new SQLiteHelp.SQLiteHelper(command);
                        #region 接收消息
                        // Only rows with msgDirection exactly '1' are taken, grouped by the
                        // sender's user name computed as in SearchMessageGroup. fromJID, body and
                        // msgType are not aggregated, so SQLite takes them from one row of each
                        // group, not necessarily the newest; groups are then ordered by that row's
                        // id and capped at rows.
                        DataTable dtUserMsg =
                            sh.Select("select fromJID,body,msgType from Message where msgDirection='1' Group by substr(fromJID,0,instr(fromJID,'@')) order by id desc limit " + rows + "");
                        #endregion
                        return dtUserMsg;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// 加载用户
        /// </summary>
        /// <returns></returns>
        public static System.Data.DataTable LoadUsers()
        {
            using (SQLiteConnection connection = new SQLiteConnection(@"data source=d:/LightChat.db"))
            {
                if (connection == null) return null;
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    try
                    {
                        command.Connection = connection;
                        connection.Open();
                        //数据库操作对象
                        SQLiteHelp.SQLiteHelper sh = new SQLiteHelp.SQLiteHelper(command);
                        #region Users
                        // Only orgType '3' rows, the ones InsertTable writes for employees, are
                        // returned; departments with orgType 0, 1 and 2 are left out. No order or
                        // limit is applied, so after the demo import alone 1260 rows come back.
                        DataTable dtFriends = sh.Select("select name,username,phone,signature,location,spPinyin,sex from Org where orgType='3'");
                        #endregion
                        return dtFriends;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
        }
    }
}

/*
 * Writes rows into the local SQLite file: received or sent chat messages into Message, and
 * departments or people into Org. Each call opens its own connection, builds a dictionary from
 * column name to value and hands it to SQLiteHelper.Insert, so the tables must already exist, as
 * CreateSaveTable.InitDB creates them. The four InsertOrg overloads differ in which columns they
 * fill and whether the id is generated; InstallDemoData uses them to build a sample company tree,
 * and InstallOpenfireUsers copies users from an external SQL Server database into Org.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data;

namespace LightChat.Dal
{
    /// <summary>
    /// 对数据库业务操作:插入
    /// </summary>
    public class InsertTable
    {
        /// <summary>
        /// 保存交流消息
        /// </summary>
        /// <param name="message">消息实体</param>
        /// <param name="isRead">是否已读</param>
        /// <param name="msgDirection">消息方向:0表示发送否则为接收</param>
        public static void SaveMessage(agsXMPP.protocol.client.Message message, bool isRead, string msgDirection)
        {
            using (SQLiteConnection connection = new SQLiteConnection(@"data source=d:/LightChat.db"))
            {
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    command.Connection = connection;
                    connection.Open();
                    //数据库操作对象
                    SQLiteHelp.SQLiteHelper sh = new SQLiteHelp.SQLiteHelper(command);

                    // readTime, sendTime and serverTime all get the local clock at the moment of
                    // saving, not times from the stanza, so the three are identical in every row
                    // written here.
                    Dictionary<string, object> dicSetting = new Dictionary<string, object>();
                    dicSetting["msgID"] = message.Id;
                    dicSetting["fromJID"] = message.From;
                    dicSetting["toJID"] = message.To;
                    dicSetting["readTime"] = DateTime.Now;
                    dicSetting["sendTime"] = DateTime.Now;
                    dicSetting["serverTime"] = DateTime.Now;
                    dicSetting["body"] = message.Body;
                    // Stored as given; LoadTable.LoadMessageGroup treats only the exact string "1"
                    // as received.
                    dicSetting["msgDirection"] = msgDirection;
                    // The enum member name, such as chat or groupchat; the LoadTable queries
                    // compare against these exact strings.
                    dicSetting["msgType"] = message.Type.ToString();
                    dicSetting["title"] = message.Subject;
                    dicSetting["isReaded"] = isRead;
                    dicSetting["threadID"] = message.Thread;
                    // "2" for group chat messages and "0" for every other type.
                    dicSetting["roomID"] = message.Type == agsXMPP.protocol.client.MessageType.groupchat ? "2" : "0";

                    // Each call adds a new row; msgID is not checked, so saving the same stanza
                    // twice gives two rows.
                    sh.Insert("Message", dicSetting);

                    connection.Close();

                    message = null;
                }
            }
        }

        /// <summary>
        /// 保存组织
        /// </summary>
        /// <param name="username"></param>
        /// <param name="name"></param>
        /// <param name="isEmployee"></param>
        /// <param name="orgType"></param>
        /// <param name="parentID"></param>
        public static void InsertOrg(string username, string name, string isEmployee, string orgType, string parentID)
        {
            using (SQLiteConnection connection = new SQLiteConnection(@"data source=d:/LightChat.db"))
            {
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    command.Connection = connection;
                    connection.Open();
                    //数据库操作对象
                    SQLiteHelp.SQLiteHelper sh = new SQLiteHelp.SQLiteHelper(command);

                    // id is a new GUID string, so repeated calls with the same username create
                    // separate rows.
                    Dictionary<string, object> dicSetting = new Dictionary<string, object>();
                    dicSetting["id"] = Guid.NewGuid().ToString();
                    dicSetting["username"] = username;
                    dicSetting["name"] = name;
                    dicSetting["orgType"] = orgType;//1:根,2:组,3:员工
                    dicSetting["isEmployee"] = isEmployee;
                    dicSetting["parentID"] = parentID;
                    // Random.Next excludes its upper bound, so the suffix is a nine-digit number
                    // from 100000000 to 999999998 and the phone always has 11 characters; for
                    // example 123456789 gives "13123456789".
                    dicSetting["phone"] = "13" + new Random().Next(100000000, 999999999);
                    // signature and location are the same fixed placeholder texts for every
                    // generated row.
                    dicSetting["signature"] = "个性签名";
                    dicSetting["location"] = "办公位置";

                    sh.Insert("Org", dicSetting);

                    connection.Close();
                }
            }
        }

        /// <summary>
        /// 保存组织成员
        /// </summary>
        /// <param name="username"></param>
        /// <param name="name"></param>
        /// <param name="isEmployee"></param>
        /// <param name="orgType"></param>
        /// <param name="parentID"></param>
        public static void InsertOrg(string username, string name, string isEmployee, string orgType, string parentID, string py, bool insertPy)
        {
            using (SQLiteConnection connection = new SQLiteConnection(@"data source=d:/LightChat.db"))
            {
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    command.Connection = connection;
                    connection.Open();
                    //数据库操作对象
                    SQLiteHelp.SQLiteHelper sh = new SQLiteHelp.SQLiteHelper(command);

                    // Same columns as the five-argument overload, plus spPinyin and sex.
                    Dictionary<string, object> dicSetting = new Dictionary<string, object>();
                    dicSetting["id"] = Guid.NewGuid().ToString();
                    dicSetting["username"] = username;
                    dicSetting["name"] = name;
                    dicSetting["orgType"] = orgType;//1:根,2:组,3:员工
                    dicSetting["isEmployee"] = isEmployee;
                    dicSetting["parentID"] = parentID;
                    dicSetting["phone"] = "13" + new Random().Next(100000000, 999999999);
                    dicSetting["signature"] = "个性签名";
                    dicSetting["location"] = "办公位置";
                    // With insertPy false the spPinyin column is left out of the insert entirely.
                    if (insertPy) dicSetting["spPinyin"] = py;
                    // Next(0, 2) returns 0 or 1, so sex here is a random integer, while the
                    // eight-argument overload stores the caller's string.
                    dicSetting["sex"] = new Random().Next(0, 2);
                    sh.Insert("Org", dicSetting);

                    connection.Close();
                }
            }
        }

        /// <summary>
        /// 保存组织成员
        /// </summary>
        /// <param name="username"></param>
        /// <param name="name"></param>
        /// <param name="isEmployee"></param>
        /// <param name="orgType"></param>
        /// <param name="parentID"></param>
        public static void InsertOrg(string username, string name, string isEmployee, string orgType, string parentID, string py, bool insertPy, string sex)
        {
            using (SQLiteConnection connection = new SQLiteConnection(@"data source=d:/LightChat.db"))
            {
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    command.Connection = connection;
                    connection.Open();
                    //数据库操作对象
                    SQLiteHelp.SQLiteHelper sh = new SQLiteHelp.SQLiteHelper(command);

                    // Identical to the seven-argument overload except that sex comes from the
                    // caller; InstallOpenfireUsers passes "2".
                    Dictionary<string, object> dicSetting = new Dictionary<string, object>();
                    dicSetting["id"] = Guid.NewGuid().ToString();
                    dicSetting["username"] = username;
                    dicSetting["name"] = name;
                    dicSetting["orgType"] = orgType;//1:根,2:组,3:员工
                    dicSetting["isEmployee"] = isEmployee;
                    dicSetting["parentID"] = parentID;
                    dicSetting["phone"] = "13" + new Random().Next(100000000, 999999999);
                    dicSetting["signature"] = "个性签名";
                    dicSetting["location"] = "办公位置";
                    if (insertPy) dicSetting["spPinyin"] = py;
                    dicSetting["sex"] = sex;
                    sh.Insert("Org", dicSetting);

                    connection.Close();
                }
            }
        }

        /// <summary>
        /// 保存组织成员(同步openfire的成员时使用 id 为 username)
        /// </summary>
        /// <param name="username"></param>
        /// <param name="name"></param>
        /// <param name="isEmployee"></param>
        /// <param name="orgType"></param>
        /// <param name="parentID"></param>
        public static void InsertOrg(string id, string username, string name, string isEmployee, string orgType, string parentID)
        {
            using (SQLiteConnection connection = new SQLiteConnection(@"data source=d:/LightChat.db"))
            {
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    command.Connection = connection;
                    connection.Open();
                    //数据库操作对象
                    SQLiteHelp.SQLiteHelper sh = new SQLiteHelp.SQLiteHelper(command);

                    // id comes from the caller and only the six tree columns are filled; phone,
                    // signature, location, spPinyin and sex are left out. This overload has six
                    // string parameters and the GUID one five, so the argument count alone decides
                    // which one a call reaches.
                    Dictionary<string, object> dicSetting = new Dictionary<string, object>();
                    dicSetting["id"] = id;
                    dicSetting["username"] = username;
                    dicSetting["name"] = name;
                    dicSetting["orgType"] = orgType;//1:根,2:组,3:员工
                    dicSetting["isEmployee"] = isEmployee;
                    dicSetting["parentID"] = parentID;

                    sh.Insert("Org", dicSetting);

                    connection.Close();
                }
            }
        }

        /// <summary>
        /// 安装测试用数据
        /// </summary>
        public static void InstallDemoData()
        {
            #region 导入部门
            // Departments get fixed ids so parentID can point at them: 100000 is the root with
            // parent 0 and orgType 0, 100001 and 100002 are orgType 1 under it, and ids 1 to 10
            // are orgType 2, with 1 to 6 under 100001 and 7 to 10 under 100002.
            InsertOrg("100000", "Root", "华南集团", "False", "0", "0");
            InsertOrg("100001", "HN1", "华南分公司", "False", "1", "100000");
            InsertOrg("100002", "HW1", "海外分公司", "False", "1", "100000");
            InsertOrg("1", "", "营销1部", "False", "2", "100001");
            InsertOrg("2", "", "营销2部", "False", "2", "100001");
            InsertOrg("3", "tuozhanbu", "拓展部", "False", "2", "100001");
            InsertOrg("4", "yanfabu", "研发部", "False", "2", "100001");
            InsertOrg("5", "caiwubu", "财务部", "False", "2", "100001");
            InsertOrg("6", "kefubu", "客服部", "False", "2", "100001");
            InsertOrg("7", "", "工厂", "False", "2", "100002");
            InsertOrg("8", "xinzhengbu", "行政部", "False", "2", "100002");
            InsertOrg("9", "renliziyuan", "人力资源部", "False", "2", "100002");
            InsertOrg("10", "caigou", "采购部", "False", "2", "100002");

            #endregion
            #region 导入员工

            // Six surnames and fourteen given names, each mapping the character to its pinyin; the
            // pinyin builds usernames and its first letters build spPinyin.
            Dictionary<string, string> firstName = new Dictionary<string, string>();
            firstName.Add("张", "zhang");
            firstName.Add("王", "wang");
            firstName.Add("李", "li");
            firstName.Add("赵", "zhao");
            firstName.Add("刘", "liu");
            firstName.Add("陈", "chen");

            Dictionary<string, string> secondName = new Dictionary<string, string>();
            secondName.Add("刚", "gang");
            secondName.Add("海", "hai");
            secondName.Add("勇", "yong");
            secondName.Add("伟", "wei");
            secondName.Add("强", "qiang");
            secondName.Add("娜", "na");
            secondName.Add("丽", "li");
            secondName.Add("敏", "min");
            secondName.Add("秀", "xiu");
            secondName.Add("英", "ying");
            secondName.Add("磊", "lei");
            secondName.Add("涛", "tao");
            secondName.Add("娟", "juan");
            secondName.Add("新", "xin");
            // i and j both start at 1 and advance once per surname, so in both loops the six
            // surnames get parentIDs 1 to 6, the first six departments above.
            int i = 1;
            //一级部门
            int j = 1;
            // 6 × 14 = 84 employees with two-character names; zhang and gang, for example, give
            // username zhanggang and spPinyin zg.
            foreach (var item1 in firstName)
            {
                foreach (var item2 in secondName)
                {
                    InsertOrg(item1.Value + item2.Value, item1.Key + item2.Key, "True", "3", j.ToString(), item1.Value.Substring(0, 1) + item2.Value.Substring(0, 1), true);
                }
                j++;
            }
            //二级部门
            foreach (var item1 in firstName)
            {
                // 6 × 14 × 14 = 1176 employees with three-character names; item2 and item3 walk
                // the same dictionary, so repeated given names are included, and zhang, gang, hai
                // give zhangganghai with spPinyin zgh. With the 84 above and 13 departments, the
                // demo writes 1273 rows, each through its own connection.
                foreach (var item2 in secondName)
                {
                    foreach (var item3 in secondName)
                    {

                        InsertOrg(item1.Value + item2.Value + item3.Value, item1.Key + item2.Key + item3.Key, "True", "3", i.ToString(), item1.Value.Substring(0, 1) + item2.Value.Substring(0, 1) + item3.Value.Substring(0, 1), true);

                    }
                }
                i++;
            }
            #endregion
        }

        /// <summary>
        /// Copies users from a SQL Server database into Org as employees under parentID 9999, which
        /// is none of the department ids InstallDemoData inserts. Any failure while connecting,
        /// reading or inserting is caught and shown in a WPF message box, and rows inserted before
        /// the failure stay in Org.
        /// </summary>
        public static void InstallOpenfireUsers()
        {
            try
            {
                using System.Data.SqlClient.SqlConnection cn = new System.Data.SqlClient.SqlConnection("Server=203.0.113.10;Initial Catalog=openfire;User Id=user;Password=password;");
                cn.Open();

                // py is aliased to spPinyin to match the local Org column name; signature,
                // location and sex are constants in the query.
                string sql = "SELECT username,name,phone,'your signature' as signature,'your location' as location,py as spPinyin,'2' as sex  " +
                                            "FROM ofuser";
                //连接数据库io
                using System.Data.SqlClient.SqlCommand cmd = cn.CreateCommand();
                cmd.CommandText = sql;

                using System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(cmd);
                //创建数据表
                DataTable dt = new DataTable("Employee");
                // Fill loads the whole result into memory before any local insert starts.
                da.Fill(dt);
                List<OrgDataSource.OrgElement> listUsers = OrgDataSource.ConvertHelper<OrgDataSource.OrgElement>.ConvertToList(dt);
                foreach (OrgDataSource.OrgElement item in listUsers)
                {
                    // Only Username, Name and SpPinyin of each element are passed on; the
                    // eight-argument overload generates its own phone and fixed signature and
                    // location, and every user gets sex "2", orgType "3" and parentID "9999".
                    InsertOrg(item.Username, item.Name, "True", "3", "9999", item.SpPinyin, true, "2");
                }
            }
            catch (Exception ex)
            {
                // The error text is shown prefixed with "db error", and the method then returns
                // normally.
                System.Windows.MessageBox.Show("db error" + ex.Message);
            }

        }
    }
}

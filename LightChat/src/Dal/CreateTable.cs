using System.Data.SQLite;

namespace LightChat.Dal
{
    //see:CreateSaveTable.InitDB
    /// <summary>
    /// 对数据库业务操作:建库建表
    /// </summary>
    public class CreateTable
    {
    }
}

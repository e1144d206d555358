/*
 * Implements IDataSource with fixed results: GetOrgStruct throws NotSupportedException,
 * GetNameByUsername returns the same text for any argument, and GetAllUsers returns a new empty
 * list.
 */
using System;
using System.Collections.Generic;

namespace OrgDataSource
{
 /// <summary>
    /// 从XML文件中获取数据（自己写的方法）
 /// </summary>
    public class XmlDataSource:IDataSource
    {
        public List<OrgElement> GetOrgStruct()
        {
            throw new NotSupportedException();
        }

        public String GetNameByUsername(String username)
        {
            return "员工名";
        }

        public List<OrgElement> GetAllUsers()
        {
          return  new List<OrgElement>();
        }
    }
}

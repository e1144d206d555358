using System;
using System.Collections.Generic;

namespace OrgDataSource
{
    /// <summary>
    /// 数据源：组织结构树
    /// </summary>
    public interface IDataSource
    {
        /// <summary>
        /// 取出基础的组织结构
        /// </summary>
        /// <returns></returns>
        List<OrgElement> GetOrgStruct();

        /// <summary>
        /// 取出所有的用户
        /// </summary>
        /// <returns></returns>
        List<OrgElement> GetAllUsers();

        /// <summary>
        /// 通过用户ID来得到用户的名字
        /// </summary>
        /// <param name="username"></param>
        /// <returns></returns>
        String GetNameByUsername(String username) ;
    }
}

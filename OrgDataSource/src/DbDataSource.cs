/*
 * Serves organisation and user lists from the database through IDataSource, loading each list once
 * and then reusing it. The results live in static properties, so all instances share one cache.
 * GetNameByUsername reads the user cache through GetAllUsers.
 */
using System;
using System.Collections.Generic;

namespace OrgDataSource
{
   /// <summary>
    /// 从数据库获取数据
   /// </summary>
    public class DbDataSource:IDataSource
    {
       /// <summary>
       /// 组织结构的缓存
       /// </summary>
       public static  List<OrgElement> OrgStructCache
       {
           get;
           set;
       }

       /// <summary>
       /// 所有用户的结构缓存
       /// </summary>
       public static  List<OrgElement> AllUsersCache
       {
           get;
           set;
       }

        /// <summary>
        /// 得到基础的组织结构
        /// </summary>
        /// <returns></returns>
        public  List<OrgElement> GetOrgStruct()
        {
            // Any non-null value, even an empty list, counts as loaded; setting OrgStructCache to
            // null makes the next call reload from the database.
            if (OrgStructCache != null) return OrgStructCache;
            //调用底层的方法取出数据
            List<OrgElement> orgs = ConvertHelper<OrgElement>.ConvertToList(DbAccess.LoadOrg());
            OrgStructCache = orgs;
            return OrgStructCache;
        }


        /// <summary>
        /// 取出所有的用户
        /// </summary>
        /// <returns></returns>
        public List<OrgElement> GetAllUsers()
        {
            // The same caching rule as GetOrgStruct applies to the user list.
            if (AllUsersCache != null) return AllUsersCache;
            //调用底层的方法取出数据
            List<OrgElement> orgs = ConvertHelper<OrgElement>.ConvertToList(DbAccess.LoadUsers());
            AllUsersCache = orgs;
            return AllUsersCache;
        }

        /// <summary>
        /// 根据Username获取用户名
        /// </summary>
        /// <param name="username"></param>
        /// <returns></returns>
        public String GetNameByUsername(String username)
        {
            // The first user whose Username equals the argument exactly, by case-sensitive ordinal
            // comparison, wins; if none matches, the fallback name is returned.
            List<OrgElement> users = GetAllUsers();
           for (int i=0;i<users.Count;i++)
           {
               if (users[i].Username == username)
               {
                   OrgElement element = users[i];
                   return element != null ? element.Name : "未知员工";
               }
           }

            return "未知员工";
        }
    }
}

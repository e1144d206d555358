/*
 * Turns DataTable rows into OrgElement nodes and sorts tables. TreeRecursiveByDataTable adds one
 * new child to the given root for each row whose parentID matches, in ascending Sort order.
 * OrderBy returns a re-sorted copy of a table.
 */
using System;
using System.Data;
using System.Linq;


namespace OrgDataSource
{
    public static class BindList
    {
        public static void TreeRecursiveByDataTable(OrgElement root, DataTable dt, string ParentID)
        {
            // Doubling single quotes keeps the value inside the filter literal, so O'Neil becomes
            // parentID='O''Neil'; a null ParentID becomes an empty string.
            string filter = string.Format("parentID='{0}'", (ParentID ?? "").Replace("'", "''"));
            // Any exception, such as a missing column, is swallowed, and the children added before
            // it stay on root.
            try
            {
                DataRow[] rows = dt.Select(filter, "Sort asc");
                foreach (DataRow row in rows)
                {
                    OrgElement org = new OrgElement();

                    org.ID = row["id"].ToString();
                    org.Name = row["name"].ToString();
                    org.IsEmployee =  (row["isEmployee"].ToString()=="True" ? true : false);
                    org.Username = row["username"].ToString();
                    org.Icon = row["icon"].ToString();
                    org.OrgType = row["orgType"].ToString();
                    // DBNull prints as empty text, so a missing sort value becomes 0.
                    org.Sort = row["sort"].ToString() != "" ? Convert.ToInt32(row["sort"]) : 0;
                    org.FullPath = row["fullPath"].ToString();

                    root.Children.Add(org);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 排序多字段
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public static DataTable OrderBy(this DataTable dt, string orderBy)
        {
            // Setting DefaultView.Sort also re-sorts the view of dt itself; ToTable copies the
            // rows in view order, for example with "Sort asc, name desc".
            dt.DefaultView.Sort = orderBy;
            return dt.DefaultView.ToTable();
        }

    }
}

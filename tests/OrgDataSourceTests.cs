/*
 * Runs DbDataSource against the demo database and checks the users it reads, its name lookup and
 * the organisation rows with their typed columns. It also tests the BindList tree building and
 * DataTable ordering on a small hand-made table, and the sample tree of TreeViewModel.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using OrgDataSource;
using Xunit;

namespace LightChat.Tests
{
    public class OrgDataSourceTests
    {
        [Fact]
        public void GetAllUsersReturnsTheEmployees()
        {
            TestDb.Demo();
            List<OrgElement> users = new DbDataSource().GetAllUsers();
            Assert.Equal(TestDb.DemoEmployees, users.Count);
            Assert.Contains(users, u => u.Username == "zhanggang" && u.Name == "张刚");
            // The Root account is left out of the users.
            Assert.DoesNotContain(users, u => u.Username == "Root");
        }

        [Fact]
        public void GetNameByUsernameFindsKnownAndNamesTheUnknown()
        {
            TestDb.Demo();
            DbDataSource source = new DbDataSource();
            Assert.Equal("王海", source.GetNameByUsername("wanghai"));
            // An unknown username gives a fixed placeholder name, not null or the username.
            Assert.Equal("未知员工", source.GetNameByUsername("nobody"));
        }

        [Fact]
        public void GetOrgStructReadsTypedColumns()
        {
            TestDb.Demo();
            List<OrgElement> orgs = new DbDataSource().GetOrgStruct();
            // The demo organisation holds 13 rows that are not employees, plus every employee.
            Assert.Equal(13 + TestDb.DemoEmployees, orgs.Count);
            OrgElement root = orgs.Single(o => o.ID == "100000");
            Assert.False(root.IsEmployee);
            Assert.Equal("0", root.parentID);
            OrgElement employee = orgs.Single(o => o.Username == "zhanggang");
            Assert.True(employee.IsEmployee);
            Assert.Equal("3", employee.OrgType);
            Assert.Equal("zg", employee.SpPinyin);
        }

        /// <summary>
        /// A small table with every column a string except sort, which is an int. d1 hangs under
        /// root, e1 and e2 under d1, and x1 under d2, which has no row of its own.
        /// </summary>
        private static DataTable Rows()
        {
            DataTable dt = new DataTable();
            foreach (string c in new[] { "id", "name", "isEmployee", "username", "icon", "orgType", "fullPath", "parentID" })
                dt.Columns.Add(c);
            dt.Columns.Add("sort", typeof(int));
            dt.Rows.Add("d1", "部门", "False", "", "", "2", "", "root", 2);
            dt.Rows.Add("e1", "员工乙", "True", "yi", "", "3", "", "d1", 9);
            dt.Rows.Add("e2", "员工甲", "True", "jia", "", "3", "", "d1", 1);
            dt.Rows.Add("x1", "其他", "True", "qita", "", "3", "", "d2", 0);
            return dt;
        }

        [Fact]
        public void TreeRecursiveAddsOneLevelOfChildrenInSortOrder()
        {
            OrgElement root = new OrgElement();
            // Only rows whose parentID is d1 are added, ordered by ascending sort: e2 (1) comes
            // before e1 (9), and x1 is left out.
            BindList.TreeRecursiveByDataTable(root, Rows(), "d1");
            Assert.Equal(new[] { "员工甲", "员工乙" }, root.Children.Select(c => c.Name));
            Assert.True(root.Children[0].IsEmployee);
            Assert.Equal(1, root.Children[0].Sort);

            OrgElement top = new OrgElement();
            BindList.TreeRecursiveByDataTable(top, Rows(), "root");
            Assert.Single(top.Children);
            // d1 gets no children here even though e1 and e2 sit under it, so one call builds just
            // one level.
            Assert.Empty(top.Children[0].Children);
        }

        [Fact]
        public void OrderByReturnsTheRowsSorted()
        {
            // Descending by the int column: 9, 2, 1, 0 gives e1, d1, e2, x1.
            DataTable sorted = Rows().OrderBy("sort desc");
            Assert.Equal(new[] { "e1", "d1", "e2", "x1" }, sorted.Rows.Cast<DataRow>().Select(r => r["id"]));
        }

        [Fact]
        public void CreateDefaultBuildsTheSampleTree()
        {
            // The sample tree has one root with two children, and both children of the first child
            // hold eight entries each.
            TreeViewModel model = TreeViewModel.CreateDefault;
            OrgElement root = Assert.Single(model.OrgGeneration);
            Assert.Equal(2, root.Children.Count);
            Assert.Equal(8, root.Children[0].Children[0].Children.Count);
            Assert.Equal(8, root.Children[0].Children[1].Children.Count);
            Assert.All(root.Children[0].Children[1].Children, e => Assert.True(e.IsEmployee));
        }
    }
}

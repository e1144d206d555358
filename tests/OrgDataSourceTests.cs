using System.Collections.Generic;
using System.Data;
using System.Linq;
using OrgDataSource;
using Xunit;

namespace LightChat.Tests
{
    public class OrgDataSourceTests
    {
        private static void DemoOrg()
        {
            TestDb.OrgTable(
                new object[] { "100000", "华南集团", "False", "Root", "0", "0", 1 },
                new object[] { "1", "营销1部", "False", "", "100000", "2", 2 },
                new object[] { "zhanggang", "张刚", "True", "zhanggang", "1", "3", 3 },
                new object[] { "wanghai", "王海", "True", "wanghai", "1", "3", 4 });
        }

        [Fact]
        public void GetAllUsersReturnsTheEmployees()
        {
            DemoOrg();
            List<OrgElement> users = new DbDataSource().GetAllUsers();
            Assert.Equal(new[] { "zhanggang", "wanghai" }, users.Select(u => u.Username));
            Assert.Equal("张刚", users[0].Name);
        }

        [Fact]
        public void GetNameByUsernameFindsKnownAndNamesTheUnknown()
        {
            DemoOrg();
            DbDataSource source = new DbDataSource();
            Assert.Equal("王海", source.GetNameByUsername("wanghai"));
            Assert.Equal("未知员工", source.GetNameByUsername("nobody"));
        }

        [Fact]
        public void GetOrgStructReadsTypedColumns()
        {
            DemoOrg();
            List<OrgElement> orgs = new DbDataSource().GetOrgStruct();
            Assert.Equal(4, orgs.Count);
            Assert.False(orgs[1].IsEmployee);
            Assert.True(orgs[2].IsEmployee);
            Assert.Equal(3, orgs[2].Sort);
            Assert.Equal("1", orgs[2].parentID);
            Assert.Equal("3", orgs[2].OrgType);
        }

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
            BindList.TreeRecursiveByDataTable(root, Rows(), "d1");
            Assert.Equal(new[] { "员工甲", "员工乙" }, root.Children.Select(c => c.Name));
            Assert.True(root.Children[0].IsEmployee);
            Assert.Equal(1, root.Children[0].Sort);

            OrgElement top = new OrgElement();
            BindList.TreeRecursiveByDataTable(top, Rows(), "root");
            Assert.Single(top.Children);
            Assert.Empty(top.Children[0].Children);
        }

        [Fact]
        public void OrderByReturnsTheRowsSorted()
        {
            DataTable sorted = Rows().OrderBy("sort desc");
            Assert.Equal(new[] { "e1", "d1", "e2", "x1" }, sorted.Rows.Cast<DataRow>().Select(r => r["id"]));
        }

        [Fact]
        public void CreateDefaultBuildsTheSampleTree()
        {
            TreeViewModel model = TreeViewModel.CreateDefault;
            OrgElement root = Assert.Single(model.OrgGeneration);
            Assert.Equal(2, root.Children.Count);
            Assert.Equal(8, root.Children[0].Children[0].Children.Count);
            Assert.Equal(8, root.Children[0].Children[1].Children.Count);
            Assert.All(root.Children[0].Children[1].Children, e => Assert.True(e.IsEmployee));
        }
    }
}

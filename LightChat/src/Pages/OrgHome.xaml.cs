/*
 * Builds the organisation tree once, at construction, from a single table loaded from the
 * database. It then binds the top level of the tree to the view.
 */
using System.Collections.ObjectModel;
using System.Data;
using System.Windows.Controls;
using OrgDataSource;

namespace LightChat.Pages
{
    /// <summary>
    /// 组织架构树：从根（parentID为"0"）到员工
    /// </summary>
    public partial class OrgHome : UserControl
    {
        public OrgHome()
        {
            InitializeComponent();
            DataTable dt = DbAccess.LoadOrg();
            OrgElement top = new OrgElement();
            // Fills only the top level under the empty root element.
            BindList.TreeRecursiveByDataTable(top, dt, "0");
            // Goes down through every department; employees are the leaves.
            AddChildren(top.Children, dt);
            // The read-only collection wraps the list of top-level nodes instead of copying it.
            DataContext = new TreeViewModel { OrgGeneration = new ReadOnlyCollection<OrgElement>(top.Children) };
        }

        /// <summary>
        /// TreeRecursiveByDataTable adds one level a call: each department gets its own.
        /// </summary>
        private static void AddChildren(Collection<OrgElement> nodes, DataTable dt)
        {
            foreach (OrgElement node in nodes)
            {
                // Employees have no rows below them to look up.
                if (node.IsEmployee) continue;
                BindList.TreeRecursiveByDataTable(node, dt, node.ID);
                AddChildren(node.Children, dt);
            }
        }
    }
}

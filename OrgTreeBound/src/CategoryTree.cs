/*
 * Builds a fixed, hard-coded organization tree of nested OrgElement nodes and exposes it through a
 * view model. OrgElement is a mutable node holding a name, an icon path, an employee flag, a
 * username and a child collection. CreateDefault enumerates the private iterator InitCategories,
 * which yields one root node, copies the result into a list and wraps it in a read-only collection
 * assigned to OrgGeneration. Each read of CreateDefault builds a fresh, independent tree.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;

namespace OrgTreeBound
{
    public class OrgElement
    {
        private ObservableCollection<OrgElement> _children;
        private string _name;
        private bool _isEmployee;
        private string _username;
        private string _icon;

        public OrgElement()
        {
            // The nested Children = { ... } initializers in InitCategories call Add on this
            // existing collection rather than assigning a new one, so without this line they would
            // throw a NullReferenceException.
            Children = new ObservableCollection<OrgElement>();
        }

        /// <summary>
        /// Adds and removes inside the collection raise ObservableCollection change notifications,
        /// but replacing the collection through this setter raises nothing, since the class
        /// implements no property-change notification.
        /// </summary>
        public ObservableCollection<OrgElement> Children {
            get => _children;
            set => _children = value;
        }

        public string Name {
            get => _name;
            set => _name = value;
        }

        /// <summary>
        /// Set to true only on the leaf person nodes in the default data; company, branch and
        /// department nodes leave it false.
        /// </summary>
        public bool IsEmployee {
            get => _isEmployee;
            set => _isEmployee = value;
        }

        public string Username {
            get => _username;
            set => _username = value;
        }

        public string Icon {
            get => _icon;
            set => _icon = value;
        }
    }

    public class CategoriesTreeViewModel
    {
        private ReadOnlyCollection<OrgElement> _orgGeneration;

        public ReadOnlyCollection<OrgElement> OrgGeneration {
            get => _orgGeneration;
            set => _orgGeneration = value;
        }

        /// <summary>
        /// Iterator property: every enumeration reruns the body and builds a brand-new tree,
        /// yielding exactly one root element.
        /// </summary>
        private static IEnumerable<OrgElement> InitCategories
        {
            get
            {
                yield return new OrgElement
                {
                    Name = "组织架构（集团）",
                    Icon = "/Image/jituan.png",
                    Children =
                    {
                        new OrgElement
                        {
                            Name = "华东分公司",
                            Icon = "/Image/qiye.png",
                            Children =
                            {
                                new OrgElement
                                {
                                    Name = "IM产品部",
                                    Icon = "/Image/bumen.png",
                                    Children =
                                    {
                                        new OrgElement
                                        {
                                            Name = "张三",
                                            IsEmployee = true,
                                            Username = "zhangsan",
                                            Icon = "/Image/yuangong.png"
                                        },
                                        new OrgElement
                                        {
                                            Name = "李四",
                                            IsEmployee = true,
                                            Username = "lisi",
                                            Icon = "/Image/yuangong.png"
                                        }
                                    }
                                }
                            }
                        },
                        new OrgElement
                        {
                            Name = "华南分公司",
                            Icon = "/Image/qiye.png",
                            Children =
                            {
                                new OrgElement
                                {
                                    // No children are added here, so this department keeps the
                                    // empty collection created by the constructor.
                                    Name = "市场部",
                                    Icon = "/Image/bumen.png"
                                }
                            }
                        }
                    }
                };
            }
        }

        public static CategoriesTreeViewModel CreateDefault
        {
            get
            {
                CategoriesTreeViewModel c = new CategoriesTreeViewModel();
                // ToList runs the iterator once; the read-only wrapper stops roots from being
                // added or removed, but the nodes and their Children collections stay mutable.
                c.OrgGeneration = new System.Collections.ObjectModel.ReadOnlyCollection<OrgElement>(InitCategories.ToList());

                return c;
            }
        }
    }
}

/*
 * Builds sample organisation trees in memory: a root group, companies, departments and employees,
 * each an OrgElement linked through Children. InitOrg and InitOrgFull are iterator properties that
 * each yield a single root node. CreateDefault enumerates InitOrgFull once and wraps the result as
 * OrgGeneration of a new TreeViewModel.
 */
using System.Collections.Generic;
using System.Linq;

namespace OrgDataSource
{
    public class TreeViewModel
    {
       /// <summary>
       /// Holds the top-level nodes of the tree. The collection is read-only, but the setter lets
       /// callers replace it as a whole, and the nodes inside stay mutable.
       /// </summary>
       public System.Collections.ObjectModel.ReadOnlyCollection<OrgElement> OrgGeneration
        {
            get;
            set;
        }

        /// <summary>
        /// Builds the smaller tree: two companies, one department under each, and two employees
        /// under the first department.
        /// </summary>
        private static IEnumerable<OrgElement> InitOrg
        {
            get
            {
                
                    OrgElement rootOrg = new OrgElement()
                    {
                        Name = "组织架构（集团）",
                        Icon = "/Image/jituan.png",
                    };

                    OrgElement org1 = new OrgElement()
                    {
                        Name = "华东分公司",
                        Icon = "/Image/qiye.png"
                    };
                    OrgElement org2 = new OrgElement()
                    {
                        Name = "华南分公司",
                        Icon = "/Image/qiye.png"
                    };

                    OrgElement org11 = new OrgElement()
                    {
                        Name = "IM产品部",
                        Icon = "/Image/bumen.png"
                    };

                    OrgElement org21 = new OrgElement()
                    {
                        Name = "市场部",
                        Icon = "/Image/bumen.png"
                    };

                    OrgElement org111 = new OrgElement()
                    {
                        Name = "张三",
                        IsEmployee=true,
                        Username="zhangsan",
                        Icon = "/Image/yuangong.png"
                    };

                    OrgElement org112 = new OrgElement()
                    {
                        Name = "李四",
                        IsEmployee = true,
                        Username = "lisi",
                        Icon = "/Image/yuangong.png"
                    };



                    // Children are linked only after all nodes exist; since only the root is
                    // yielded, callers reach the rest through Children.
                    rootOrg.Children.Add(org1);
                    rootOrg.Children.Add(org2);
                    org1.Children.Add(org11);
                    org2.Children.Add(org21);
                    org11.Children.Add(org111);
                    org11.Children.Add(org112);

                    yield return rootOrg;
                
            }
        }

        /// <summary>
        /// 用于产出树用的源Json，测试用。
        /// </summary>
        private static IEnumerable<OrgElement> InitOrgFull
        {
            // Nothing here runs until the property is enumerated, and each enumeration creates new
            // objects, so two reads give separate, unrelated trees.
            get
            {
                    OrgElement rootOrg = new OrgElement()
                    {
                        Name = "组织架构（集团）",
                        Icon = "/Image/jituan.png",
                    };

                    OrgElement org1 = new OrgElement()
                    {
                        Name = "海外分公司",
                        Icon = "/Image/qiye.png"
                    };
                    OrgElement org2 = new OrgElement()
                    {
                        Name = "华南分公司",
                        Icon = "/Image/qiye.png"
                    };

                    OrgElement org11 = new OrgElement()
                    {
                        Name = "营销1部",
                        Icon = "/Image/bumen.png"
                    };
                    OrgElement org12 = new OrgElement()
                    {
                        Name = "营销2部",
                        Icon = "/Image/bumen.png"
                    };
                    OrgElement org13 = new OrgElement()
                    {
                        Name = "拓展部",
                        Icon = "/Image/bumen.png"
                    };
                    OrgElement org14 = new OrgElement()
                    {
                        Name = "研发部",
                        Icon = "/Image/bumen.png"
                    };
                    OrgElement org15 = new OrgElement()
                    {
                        Name = "财务部",
                        Icon = "/Image/bumen.png"
                    };
                    OrgElement org16 = new OrgElement()
                    {
                        Name = "客服部",
                        Icon = "/Image/bumen.png"
                    };
                    OrgElement org21 = new OrgElement()
                    {
                        Name = "工厂",
                        Icon = "/Image/bumen.png"
                    };
                    OrgElement org22 = new OrgElement()
                    {
                        Name = "行政部",
                        Icon = "/Image/bumen.png"
                    };
                    OrgElement org23 = new OrgElement()
                    {
                        Name = "人力资源部",
                        Icon = "/Image/bumen.png"
                    };
                    OrgElement org24 = new OrgElement()
                    {
                        Name = "采购部",
                        Icon = "/Image/bumen.png"
                    };

                    // The first company gets six departments and the second gets four; only the
                    // first two departments of the first company receive employees below.
                    rootOrg.Children.Add(org1);
                    rootOrg.Children.Add(org2);
                    org1.Children.Add(org11);
                    org1.Children.Add(org12);
                    org1.Children.Add(org13);
                    org1.Children.Add(org14);
                    org1.Children.Add(org15);
                    org1.Children.Add(org16);
                    org2.Children.Add(org21);
                    org2.Children.Add(org22);
                    org2.Children.Add(org23);
                    org2.Children.Add(org24);

//姓氏
    Dictionary<string,string> dicFamName=new Dictionary<string,string>();
    // Dictionary.Add throws on a repeated key, so each surname and each given-name character must
    // appear once; the values supply the username parts.
    dicFamName.Add("张","zhang");
    dicFamName.Add("王","wang");
    dicFamName.Add("李","li");
    dicFamName.Add("赵","zhao");
    dicFamName.Add("刘","liu");
    dicFamName.Add("陈","chen");
    dicFamName.Add("杨","yang");
    dicFamName.Add("黄","huang");
    dicFamName.Add("吴","wu");
    dicFamName.Add("周","zhou");

//名字
    Dictionary<string,string> dicName = new Dictionary<string, string>();
    // Given-name characters feed both the middle and the inner loop, so the same character can
    // appear twice in one name.
    dicName.Add("刚","gang");
    dicName.Add("海","hai");
    dicName.Add("勇","yong");
    dicName.Add("伟","wei");
    dicName.Add("强","qiang");
    dicName.Add("娜","na");
    dicName.Add("丽","li");
    dicName.Add("敏","min");
    dicName.Add("秀","xiu");
    dicName.Add("英","ying");
    dicName.Add("磊","lei");
    dicName.Add("涛","tao");
    dicName.Add("娟","juan");
    dicName.Add("新","xin");

    // Both counters start at 1 and are incremented before the test, so only the values 2 through 9
    // pass, and each loop adds eight employees.
    int i=1;
    int k=1;

    // Three-character names combine one surname with two given-name characters, e.g. 张 + 刚 + 海
    // gives 张刚海 with username zhangganghai.
    foreach (KeyValuePair<string, string> family in dicFamName)
    {
        foreach (KeyValuePair<string, string> name in dicName)
        {
            foreach (KeyValuePair<string, string> name2 in dicName)
            {
                OrgElement org = new OrgElement()
                {
                    Name = family.Key + name.Key + name2.Key,
                    IsEmployee=true,
                    Username=family.Value + name.Value + name2.Value,
                    Icon = "/Image/yuangong.png"
                };
                i++;
           // Break leaves only the innermost loop. The ninth candidate raises i to 10 and stops
           // that pass; each later given-name pass then builds one element, pushes i past 10 and
           // breaks at once. As a result org11 keeps eight children, all from the first surname
           // enumerated.
           if (i < 10)
              org11.Children.Add(org);
           else
              break;    
            }
        }
    }


    foreach (KeyValuePair<string, string>  family in dicFamName)
    {
        foreach (KeyValuePair<string, string> name in dicName)
        {
        OrgElement org = new OrgElement()
            {
                Name = family.Key + name.Key ,
                IsEmployee=true,
                Username = family.Value + name.Value,
                Icon = "/Image/yuangong.png"
            };
            k++;
        // The same pattern applies with k: the first eight two-character names go to org12, for
        // example 张刚 with username zhanggang under insertion-order enumeration, and the rest are
        // built and dropped.
        if (k < 10)
            org12.Children.Add(org);
        else
          break;
        }
    }

                    // As in InitOrg, only the root node is yielded.
                    yield return rootOrg;

            }
        }

        
        public static TreeViewModel CreateDefault
        {
            get
            {
                // ToList runs the iterator once, so OrgGeneration holds exactly one root node;
                // each read of CreateDefault builds a new model and a new tree.
                TreeViewModel tm = new TreeViewModel
                {
                    //演示用的InitOrgFull是使用C#代码生成的，真正实际中这段代码是从数据源中获取的。
                    OrgGeneration = new System.Collections.ObjectModel.ReadOnlyCollection<OrgElement>(InitOrgFull.ToList())
                };
                return tm;
            }
        }


    }
}

using System;

namespace OrgDataSource
{
    /// <summary>
    /// One node of the org tree: a company, department or employee, with children for tree binding.
    /// </summary>
    public  class OrgElement
    {
        public OrgElement()
        {
            // Children is never null after construction, so nodes can be added at once without
            // checking.
            Children = new System.Collections.ObjectModel.ObservableCollection<OrgElement>();
        }

        //这个是绑定树的，放置子节点
        private System.Collections.ObjectModel.ObservableCollection<OrgElement> _Children;
        /// <summary>
        /// 绑定树的，放置子节点
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<OrgElement> Children
        {
            // Replacing the whole collection through the setter does not notify bound views; only
            // changes inside the collection do.
            get { return _Children; }
            set { _Children = value; }
        }

        /// <summary>
        /// 组织编码
        /// </summary>
        public string ID { set; get; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { set; get; }
        /// <summary>
        /// 节点类型
        /// </summary>
        public bool IsEmployee { set; get; }
        /// <summary>
        /// 员工编码
        /// </summary>
        public string Username { set; get; }
        /// <summary>
        /// 上级编码
        /// </summary>
        public string parentID { set; get; }
        /// <summary>
        /// 图标编码
        /// </summary>
        public string Icon { set; get; }
        /// <summary>
        /// 组织类型
        /// </summary>
        public string OrgType { set; get; }
        /// <summary>
        /// 排序编码
        /// </summary>
        public int Sort { set; get; }
        /// <summary>
        /// 全路径编码
        /// </summary>
        public string FullPath { set; get; }
        /// <summary>
        /// 邮箱地址
        /// </summary>
        public string Email { set; get; }
        /// <summary>
        /// 电话
        /// </summary>
        public string Phone { set; get; }
        /// <summary>
        /// 生日
        /// </summary>
        public DateTime BirthDay { set; get; }
        /// <summary>
        /// 入职日期
        /// </summary>
        public DateTime JionDate { set; get; }
        /// <summary>
        /// 头像链接
        /// </summary>
        public String HeadImageURL { set; get; }
        /// <summary>
        /// 个性签名
        /// </summary>
        public String Signature { set; get; }
        /// <summary>
        /// 地区
        /// </summary>
        public String Location { set; get; }
        /// <summary>
        /// 职务
        /// </summary>
        public String Title { set; get; }
        /// <summary>
        /// 性别
        /// </summary>
        public String Sex { set; get; }
        /// <summary>
        /// 名称拼音
        /// </summary>
        public String SpPinyin { set; get; }

        /// <summary>
        /// Path of the icon a view shows for the node's gender.
        /// </summary>
        public string SexImage
        {
            get
            {
                // A node with no name gets the group icon instead of a gender icon.
                if (Name == null || Name == "") return "/Image/qun.png";
                // The icon file is named after Sex; e.g. a Sex value of "male" gives
                // "/Image/male.png", and a null Sex gives "/Image/.png".
                return string.Format("/Image/{0}.png", Sex);
            }
        }

    }
}

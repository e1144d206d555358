/*
 * Plain data holder for a user entry: an integer id, a name and an active flag, each a property
 * over a private field, all set together by the constructor.
 */
using System.Windows.Media.Animation;
using System.Windows.Threading;
using FirstFloor.ModernUI.Presentation;
using LightChat.Dal;

namespace LightChat.DataBound
{
    public class UserItem
    {
        private int _id;
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private bool _IsActived;

        public bool IsActived
        {
            get { return _IsActived; }
            set { _IsActived = value; }
        }

        /// <summary>
        /// Arguments go through the property setters, which do no checks, so a null or empty name
        /// is stored as given.
        /// </summary>
        public UserItem(int Id, string Name, bool IsActived)
        {
            this.Id = Id;
            this.Name = Name;
            this.IsActived = IsActived;
        }
    }

}

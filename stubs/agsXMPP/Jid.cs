// Stand-in for the outside agsXMPP library, which no package registry serves: an XMPP address.
namespace agsXMPP
{
    public class Jid
    {
        public string User { get; private set; }
        public string Server { get; private set; }
        public string Resource { get; private set; }

        /// <summary>
        /// Parses "user@server/resource"; the user and the resource may be missing.
        /// </summary>
        public Jid(string jid)
        {
            int slash = jid.IndexOf('/');
            string bare = slash < 0 ? jid : jid.Substring(0, slash);
            Resource = slash < 0 ? null : jid.Substring(slash + 1);
            int at = bare.IndexOf('@');
            User = at < 0 ? null : bare.Substring(0, at);
            Server = bare.Substring(at + 1);
        }

        public string Bare
        {
            get { return User == null ? Server : User + "@" + Server; }
        }

        public override string ToString()
        {
            return Resource == null ? Bare : Bare + "/" + Resource;
        }
    }
}

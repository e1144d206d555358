// Stand-in for the outside agsXMPP library, which no package registry serves: the message,
// presence and iq stanzas of the jabber:client namespace.
using System;
using System.Linq;
using System.Xml.Linq;

namespace agsXMPP.protocol.client
{
    /// <summary>
    /// Each stanza class wraps one XElement of the jabber:client namespace and reads and writes its
    /// attributes and child tags through Element. A missing type attribute gives each class's
    /// default type, and an unknown one makes Enum.Parse throw.
    /// </summary>
    public delegate void MessageHandler(object sender, Message msg);
    public delegate void PresenceHandler(object sender, Presence pres);
    public delegate void IqHandler(object sender, IQ iq);

    // Lowercase, as they are written in the stanzas.
    public enum MessageType { normal, error, chat, groupchat, headline }
    public enum PresenceType { available, unavailable, subscribe, subscribed, unsubscribe, unsubscribed, probe, error }
    public enum IqType { get, set, result, error }

    public class Stanza : Element
    {
        public const string Namespace = "jabber:client";

        public Stanza(XElement node) : base(node)
        {
        }

        public string Id
        {
            get { return GetAttribute("id"); }
            set { SetAttribute("id", value); }
        }

        public Jid From
        {
            get { string from = GetAttribute("from"); return from == null ? null : new Jid(from); }
            set { SetAttribute("from", value); }
        }

        public Jid To
        {
            get { string to = GetAttribute("to"); return to == null ? null : new Jid(to); }
            set { SetAttribute("to", value); }
        }

        protected T GetType<T>(T absent) where T : struct
        {
            string type = GetAttribute("type");
            return type == null ? absent : Enum.Parse<T>(type);
        }
    }

    public class Message : Stanza
    {
        public Message(XElement node) : base(node)
        {
        }

        public Message(Jid to, MessageType type, string body) : base(new XElement(XName.Get("message", Namespace)))
        {
            To = to;
            Type = type;
            Body = body;
        }

        public MessageType Type
        {
            get { return GetType(MessageType.normal); }
            set { SetAttribute("type", value); }
        }

        public string Body
        {
            get { return GetTag("body"); }
            set { SetTag("body", value); }
        }

        public string Subject
        {
            get { return GetTag("subject"); }
            set { SetTag("subject", value); }
        }

        public string Thread
        {
            get { return GetTag("thread"); }
            set { SetTag("thread", value); }
        }
    }

    public class Presence : Stanza
    {
        public Presence(XElement node) : base(node)
        {
        }

        public Presence() : base(new XElement(XName.Get("presence", Namespace)))
        {
        }

        /// <summary>
        /// available is written as no type attribute.
        /// </summary>
        public PresenceType Type
        {
            get { return GetType(PresenceType.available); }
            set { SetAttribute("type", value == PresenceType.available ? null : (object)value); }
        }

        public string Status
        {
            get { return GetTag("status"); }
            set { SetTag("status", value); }
        }
    }

    public class IQ : Stanza
    {
        public IQ(XElement node) : base(node)
        {
        }

        public IQ(IqType type) : base(new XElement(XName.Get("iq", Namespace)))
        {
            Type = type;
        }

        public IqType Type
        {
            get { return GetType(IqType.get); }
            set { SetAttribute("type", value); }
        }

        /// <summary>
        /// The query child of any namespace.
        /// </summary>
        public Element Query
        {
            get
            {
                XElement query = Node.Elements().FirstOrDefault(e => e.Name.LocalName == "query");
                return query == null ? null : Wrap(query);
            }
        }

        public iq.vcard.Vcard Vcard
        {
            get
            {
                XElement vcard = Node.Element(XName.Get("vCard", "vcard-temp"));
                return vcard == null ? null : new iq.vcard.Vcard(vcard);
            }
        }
    }
}

// Stand-in for the outside agsXMPP library, which no package registry serves: a small XMPP client
// connection (RFC 6120/6121 over TCP port 5222: STARTTLS, SASL PLAIN, resource binding, session,
// roster, presence, and stanzas handed to events). It does not look up SRV records: it connects to
// Server itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using agsXMPP.protocol.client;
using agsXMPP.protocol.iq.disco;
using agsXMPP.protocol.iq.roster;

namespace agsXMPP
{
    /// <summary>
    /// Open starts a background thread that connects, upgrades to TLS when UseStartTLS is set and
    /// the server offers it, logs in and binds the resource. It then sends the roster query,
    /// presence and disco items request as the Auto flags ask, and reads stanzas until the stream
    /// ends, passing each to Dispatch. Results and errors of IQs reach IqGrabber, which matches
    /// them by id to the callback given to SendIq. Writes from any thread go through one lock, and
    /// OnClose fires whenever the thread ends.
    /// </summary>
    public delegate void ObjectHandler(object sender);
    public delegate void IqCB(object sender, IQ iq, object data);

    public class Capabilities
    {
        public string Node { get; set; }
    }

    /// <summary>
    /// Sends an IQ and hands the answer with the same id to a callback.
    /// </summary>
    public class IqGrabber
    {
        private readonly XmppClientConnection connection;
        private readonly Dictionary<string, Tuple<IqCB, object>> waiting = new Dictionary<string, Tuple<IqCB, object>>();
        private int nextId;

        internal IqGrabber(XmppClientConnection connection)
        {
            this.connection = connection;
        }

        public void SendIq(IQ iq, IqCB callback, object data)
        {
            if (iq.Id == null) iq.Id = "agsXMPP_" + Interlocked.Increment(ref nextId);
            lock (waiting) waiting[iq.Id] = Tuple.Create(callback, data);
            connection.Send(iq);
        }

        internal void Answer(IQ iq)
        {
            Tuple<IqCB, object> entry;
            lock (waiting)
            {
                if (iq.Id == null || !waiting.TryGetValue(iq.Id, out entry)) return;
                waiting.Remove(iq.Id);
            }
            entry.Item1(connection, iq, entry.Item2);
        }
    }

    public class XmppClientConnection
    {
        public delegate void RosterHandler(object sender, RosterItem item);

        private static readonly XNamespace Tls = "urn:ietf:params:xml:ns:xmpp-tls";
        private static readonly XNamespace Sasl = "urn:ietf:params:xml:ns:xmpp-sasl";
        private static readonly XNamespace Bind = "urn:ietf:params:xml:ns:xmpp-bind";
        private static readonly XNamespace Session = "urn:ietf:params:xml:ns:xmpp-session";
        private static readonly XNamespace Roster = "jabber:iq:roster";

        private Stream stream;
        private XmlReader reader;
        private readonly object writeLock = new object();

        public XmppClientConnection()
        {
            Port = 5222;
            Resource = "agsXMPP";
            AutoPresence = true;
            AutoRoster = true;
            Capabilities = new Capabilities();
            DiscoInfo = new DiscoInfo();
            IqGrabber = new IqGrabber(this);
        }

        public string Server { get; set; }
        public int Port { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Resource { get; set; }
        public int Priority { get; set; }
        public bool AutoAgents { get; set; }
        public bool AutoPresence { get; set; }
        public bool AutoRoster { get; set; }
        public bool AutoResolveConnectServer { get; set; }
        public bool UseStartTLS { get; set; }
        public string ClientVersion { get; set; }
        public Capabilities Capabilities { get; private set; }
        public DiscoInfo DiscoInfo { get; private set; }
        public IqGrabber IqGrabber { get; private set; }

        public event ObjectHandler OnLogin;
        public event ObjectHandler OnClose;
        public event ObjectHandler OnRosterStart;
        public event ObjectHandler OnRosterEnd;
        public event RosterHandler OnRosterItem;
        public event PresenceHandler OnPresence;
        public event IqHandler OnIq;
        public event MessageHandler OnMessage;

        /// <summary>
        /// Connects and logs in on a background thread; returns at once.
        /// </summary>
        public void Open()
        {
            new Thread(Run) { IsBackground = true, Name = "XMPP " + Server }.Start();
        }

        /// <summary>
        /// Ends the connection: the reading thread stops and OnClose fires.
        /// </summary>
        public void Close()
        {
            if (stream != null) stream.Dispose();
        }

        public void Send(Element element)
        {
            Write(element.ToString());
        }

        private void Run()
        {
            try
            {
                TcpClient tcp = new TcpClient(Server, Port);
                stream = tcp.GetStream();
                XElement features = StartStream();
                if (UseStartTLS && features.Element(Tls + "starttls") != null)
                {
                    Write("<starttls xmlns='urn:ietf:params:xml:ns:xmpp-tls'/>");
                    if (Next().Name != Tls + "proceed") return;
                    SslStream ssl = new SslStream(stream);
                    ssl.AuthenticateAsClient(Server);
                    stream = ssl;
                    features = StartStream();
                }
                string plain = Convert.ToBase64String(Encoding.UTF8.GetBytes("\0" + Username + "\0" + Password));
                // Only SASL PLAIN is offered, whatever mechanisms the server lists; agsXMPP also
                // negotiates other mechanisms such as DIGEST-MD5.
                Write("<auth xmlns='urn:ietf:params:xml:ns:xmpp-sasl' mechanism='PLAIN'>" + plain + "</auth>");
                // A rejected login here just ends the thread, so the caller sees only OnClose;
                // agsXMPP raises OnAuthError for it.
                if (Next().Name != Sasl + "success") return;
                features = StartStream();

                IQ bind = new IQ(IqType.set) { Id = "bind_1" };
                bind.Node.Add(new XElement(Bind + "bind", new XElement(Bind + "resource", Resource)));
                Send(bind);
                if (new IQ(Next()).Type != IqType.result) return;
                if (features.Element(Session + "session") != null)
                {
                    IQ session = new IQ(IqType.set) { Id = "session_1" };
                    session.Node.Add(new XElement(Session + "session"));
                    Send(session);
                    Next();
                }
                if (OnLogin != null) OnLogin(this);

                if (AutoRoster)
                {
                    IQ roster = new IQ(IqType.get);
                    roster.Node.Add(new XElement(Roster + "query"));
                    IqGrabber.SendIq(roster, RosterResult, null);
                }
                if (AutoPresence) SendPresence();
                if (AutoAgents)
                {
                    IQ items = new IQ(IqType.get) { Id = "agents_1", To = new Jid(Server) };
                    items.Node.Add(new XElement(XName.Get("query", "http://jabber.org/protocol/disco#items")));
                    Send(items);
                }

                for (XElement stanza = Next(); stanza != null; stanza = Next()) Dispatch(stanza);
            }
            catch (Exception)
            {
                // A failed socket or a broken stream ends the connection, as the stream's end does.
            }
            finally
            {
                if (stream != null) stream.Dispose();
                if (OnClose != null) OnClose(this);
            }
        }

        private void Dispatch(XElement stanza)
        {
            switch (stanza.Name.LocalName)
            {
                case "message":
                    if (OnMessage != null) OnMessage(this, new Message(stanza));
                    break;
                case "presence":
                    if (OnPresence != null) OnPresence(this, new Presence(stanza));
                    break;
                case "iq":
                    IQ iq = new IQ(stanza);
                    if (OnIq != null) OnIq(this, iq);
                    if (iq.Type == IqType.result || iq.Type == IqType.error) IqGrabber.Answer(iq);
                    else if (iq.Type == IqType.get && iq.Query != null && iq.Query.Node.Name == DiscoInfo.Node.Name) AnswerDiscoInfo(iq);
                    else if (iq.Type == IqType.get || iq.Type == IqType.set) AnswerUnavailable(iq);
                    break;
            }
        }

        private void AnswerDiscoInfo(IQ request)
        {
            IQ answer = new IQ(IqType.result) { Id = request.Id, To = request.From };
            XElement info = new XElement(DiscoInfo.Node);
            info.SetAttributeValue("node", (string)request.Query.Node.Attribute("node"));
            answer.Node.Add(info);
            Send(answer);
        }

        /// <summary>
        /// RFC 6120 8.2.3: every get and set is answered; one this stand-in does not handle gets
        /// the error service-unavailable.
        /// </summary>
        private void AnswerUnavailable(IQ request)
        {
            IQ answer = new IQ(IqType.error) { Id = request.Id, To = request.From };
            answer.Node.Add(new XElement(answer.Node.Name.Namespace + "error", new XAttribute("type", "cancel"),
                new XElement(XName.Get("service-unavailable", "urn:ietf:params:xml:ns:xmpp-stanzas"))));
            Send(answer);
        }

        private void RosterResult(object sender, IQ iq, object data)
        {
            if (OnRosterStart != null) OnRosterStart(this);
            if (iq.Query != null && OnRosterItem != null)
                foreach (XElement item in iq.Query.Node.Elements(Roster + "item")) OnRosterItem(this, new RosterItem(item));
            if (OnRosterEnd != null) OnRosterEnd(this);
        }

        /// <summary>
        /// Presence with Priority, and the entity capabilities (XEP-0115) of DiscoInfo under
        /// Capabilities.Node.
        /// </summary>
        private void SendPresence()
        {
            Presence presence = new Presence();
            presence.Node.Add(new XElement(presence.Node.Name.Namespace + "priority", Priority));
            if (Capabilities.Node != null)
            {
                XNamespace disco = DiscoInfo.Namespace;
                IEnumerable<string> identities = DiscoInfo.Node.Elements(disco + "identity")
                    .Select(i => (string)i.Attribute("category") + "/" + (string)i.Attribute("type") + "//" + (string)i.Attribute("name") + "<").OrderBy(s => s, StringComparer.Ordinal);
                IEnumerable<string> features = DiscoInfo.Node.Elements(disco + "feature")
                    .Select(f => (string)f.Attribute("var") + "<").OrderBy(s => s, StringComparer.Ordinal);
                string ver = Convert.ToBase64String(SHA1.HashData(Encoding.UTF8.GetBytes(string.Concat(identities.Concat(features)))));
                presence.Node.Add(new XElement(XName.Get("c", "http://jabber.org/protocol/caps"),
                    new XAttribute("hash", "sha-1"), new XAttribute("node", Capabilities.Node), new XAttribute("ver", ver)));
            }
            Send(presence);
        }

        /// <summary>
        /// Opens a new stream on the current transport and returns the server's features.
        /// </summary>
        private XElement StartStream()
        {
            Write("<?xml version='1.0'?><stream:stream xmlns='jabber:client' xmlns:stream='http://etherx.jabber.org/streams' to='"
                + Server + "' version='1.0'>");
            reader = XmlReader.Create(stream, new XmlReaderSettings { IgnoreWhitespace = true });
            reader.MoveToContent();
            return Next();
        }

        /// <summary>
        /// The next top-level element of the stream, or null at its end. It reads no further than
        /// the element's end, so it returns as soon as the element has arrived.
        /// </summary>
        private XElement Next()
        {
            while (reader.Read())
            {
                if (reader.Depth != 1 || reader.NodeType != XmlNodeType.Element) continue;
                using (XmlReader subtree = reader.ReadSubtree())
                {
                    return XElement.Load(subtree);
                }
            }
            return null;
        }

        private void Write(string xml)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(xml);
            lock (writeLock)
            {
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush();
            }
        }
    }
}

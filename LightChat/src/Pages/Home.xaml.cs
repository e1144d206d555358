/*
 * Drives the main chat page by subscribing to the shared XMPP connection and passing each incoming
 * stanza to the UI thread through the dispatcher. Each message goes to UIChangeOnMSG, which stores
 * it, caches it by bare JID, may open a chat view and then calls AddChatItem to update the
 * sender's entry in the left list. The list starts from stored message groups and is a plain List
 * bound as ItemsSource, so every change is followed by an explicit Items.Refresh. Log lines only
 * go to the text box in debug mode.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FirstFloor.ModernUI.Presentation;
using FirstFloor.ModernUI.Windows.Controls;
using System.Windows.Documents;
using agsXMPP;
using agsXMPP.protocol.client;
using agsXMPP.protocol.iq.roster;
using LightChat.Xmpp;
using LightChat.Cache;
using agsXMPP.protocol.iq.disco;
using LightChat.Entity;
using LightChat.Dal;
using LightChat.Interface;
using LightChat.Utils;
using OrgDataSource;

namespace LightChat.Pages
{
    public partial class Home : UserControl
    {
        /// <summary>
        /// Latest stanzas handed from connection callbacks to the dispatcher-run methods; the IQ
        /// and presence handlers read the field when they run, so they see whatever value was
        /// stored last.
        /// </summary>
        private Presence NewestPresence;
        private IQ NewestIQ;
        private Message NewestMSG;

        /// <summary>
        /// Incremented by the refresh button; no shown code reads it.
        /// </summary>
        private int testClickTimes = 0;
        /// <summary>
        /// List bound to LeftListView; after AddChatItem inserts, the newest entry is first.
        /// </summary>
        private List<ILeftItem> itemsList;
        /// <summary>
        /// Scratch list used while rebuilding itemsList; it is replaced with a new list on each
        /// use.
        /// </summary>
        private List<ILeftItem> itemsListOld;

        public Home()
        {
            // Registered before the markup loads so other code can reach this page through
            // UIStatic.
            UIStatic.mainHome = this;

            InitializeComponent();

            // Roster and presence events are only hooked when presence checking is enabled, while
            // IQ and message events are always hooked.
            if (Config.IsCheckPresence)
            {
                XmppStatic.xmppCon.OnRosterStart += new ObjectHandler(xmppCon_OnRosterStart);
                XmppStatic.xmppCon.OnRosterItem += new XmppClientConnection.RosterHandler(xmppCon_OnRosterItem);
                XmppStatic.xmppCon.OnRosterEnd += new ObjectHandler(xmppCon_OnRosterEnd);

                XmppStatic.xmppCon.OnPresence += new PresenceHandler(xmppCon_OnPresence);
            }
            XmppStatic.xmppCon.OnIq += new IqHandler(xmppCon_OnIq);
            XmppStatic.xmppCon.OnMessage += new MessageHandler(xmppCon_OnMessage);

            // The list is filled before it is bound; because it is a plain List, later edits only
            // appear after LeftListView.Items.Refresh.
            LoadListViewDataFromDB();
            LeftListView.ItemsSource = itemsList;
            if (!Config.IsDebug)
            {
                // Outside debug mode the log box is hidden and shrunk, and SetLogText also skips
                // appending.
                LogTextBox.Visibility = Visibility.Collapsed;
                LogTextBox.Height = 1;
            }
        }

        private void xmppCon_OnIq(object sender, IQ iq)
        {
            this.NewestIQ = iq;
            // Queued onto the dispatcher because the handler updates controls, which WPF only
            // allows from the UI thread.
            this.Dispatcher.BeginInvoke(new System.Action(this.UIChangeOnIq), null);
        }

        void UIChangeOnIq()
        {
            if (NewestIQ != null)
            {
                try
                {
                    // Any failure while reading or logging the IQ is swallowed.
                    SetLogText("get IQ:" + NewestIQ.InnerXml);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread for one message with a body; the second argument of
        /// SaveReceiveMessageToDB is true only when the sender is the conversation already open.
        /// </summary>
        void UIChangeOnMSG()
        {
            try
            {
                if (NewestMSG.From != null)
                {
                    // Message from the selected conversation: stored with the flag true and
                    // appended to the open view.
                    if (XmppStatic.SelectedJID == NewestMSG.From.Bare)
                    {
                        MessageParsing.SaveReceiveMessageToDB(this.NewestMSG, true);
                        UpdateMessageArea();
                    }
                    else
                    {
                        // When nothing is selected or the list is empty, the sender becomes the
                        // selected conversation and its view is opened; the message is still
                        // stored with the flag false.
                        if (XmppStatic.SelectedJID == null || LeftListView.Items.Count == 0)
                        {
                            XmppStatic.SelectedJID = NewestMSG.From.Bare;
                            HandleMessage();
                        }
                        MessageParsing.SaveReceiveMessageToDB(this.NewestMSG, false);
                    }
                    // The cache keeps every message per bare JID and creates the list on the
                    // sender's first message.
                    if (LightChat.Cache.MessageCache.LatestMessages.ContainsKey(NewestMSG.From.Bare))
                    {
                        LightChat.Cache.MessageCache.LatestMessages[NewestMSG.From.Bare].Add(NewestMSG);
                        SetLogText("<缓存已有message>: " + NewestMSG.From.Bare);
                    }
                    else
                    {
                        List<Message> msgs = new List<Message>();
                        msgs.Add(NewestMSG);
                        LightChat.Cache.MessageCache.LatestMessages.Add(NewestMSG.From.Bare, msgs);
                        SetLogText("<新缓存message>: " + NewestMSG.From.Bare);
                    }
                    // Runs after the selection may have changed above, so AddChatItem sees the new
                    // SelectedJID and builds the entry without the extra true argument.
                    AddChatItem(NewestMSG);
                    SetLogText(string.Format("<Message From>: {0}", this.NewestMSG.From.Bare));
                    SetLogText(string.Format("<XML>: {0}", this.NewestMSG.ToString()));
                }
            }
            catch (Exception ex)
            {
                // An exception in any step above is logged and the remaining steps are skipped.
                SetLogText("error: " + ex.Message);
            }
        }

        private void HandleMessage()
        {
            // Chooses the view class by message type; error messages open no view, and group and
            // other messages pass the body as the second constructor argument.
            if (this.NewestMSG.Type == MessageType.chat)
            {
                this.SetChatPanelUI(new LightChat.UI.ChatRoom(NewestMSG.From.Bare, NewestMSG.From.Bare));
                UpdateMessageArea();
            }
            else if (this.NewestMSG.Type == MessageType.groupchat)
            {
                this.SetChatPanelUI(new LightChat.UI.MUChatRoom(this.NewestMSG.From.Bare, this.NewestMSG.Body.ToString()));
                UpdateMessageArea();
            }
            else if (this.NewestMSG.Type != MessageType.error)
            {
                this.SetChatPanelUI(new LightChat.UI.SysChatRoom(this.NewestMSG.From.Bare, this.NewestMSG.Body.ToString()));
                UpdateMessageArea();
            }
        }
        private void UpdateMessageArea()
        {
            // Only chat and groupchat bodies are appended. For chat the display name comes from
            // the user part of the JID; for groupchat it comes from the resource, the occupant
            // nickname in a room JID.
            if (this.NewestMSG.Type == MessageType.chat)
            {
                UIStatic.chatRoomWindow.SetBodyText(Config.OrgSource.GetNameByUsername(NewestMSG.From.User), this.NewestMSG.Body.ToString(), false);
            }
            if (this.NewestMSG.Type == MessageType.groupchat)
            {
                UIStatic.mucChatRoomWindow.SetBodyText(Config.OrgSource.GetNameByUsername(NewestMSG.From.Resource), this.NewestMSG.Body.ToString(), false);
            }
        }

        private void UIChangeOnPresence()
        {
            try
            {
                if (this.NewestPresence != null)
                {
                    // Logs the sender, type and status; if reading a field throws, the error text
                    // is logged.
                    SetLogText(string.Format("Got presence from: {0}", this.NewestPresence.From.Bare));
                    SetLogText(string.Format("type: {0}", this.NewestPresence.Type.ToString()));
                    SetLogText(string.Format("status: {0}", this.NewestPresence.Status));
                }
            }
            catch (Exception ex)
            {
                SetLogText("error: "+ex.Message);
            }
        }

        private void xmppCon_OnRosterEnd(object sender)
        {
        }

        private void xmppCon_OnRosterItem(object sender, RosterItem item)
        {
        }

        private void xmppCon_OnRosterStart(object sender)
        {
        }

        private void xmppCon_OnPresence(object sender, Presence pres)
        {
            this.NewestPresence = pres;
            // Same hand-off as for IQs: the presence is stored in a field and logged later on the
            // UI thread.
            this.Dispatcher.BeginInvoke(new System.Action(this.UIChangeOnPresence), null);
        }

        /// <summary>
        /// 新接收到的消息
        /// </summary>
        private void xmppCon_OnMessage(object sender, Message msg)
        {
            //message with a body
            if (msg.Body != null)
            {
                // Messages without a body, such as typing notices, are dropped before they reach
                // the UI. Each queued call sets NewestMSG to its own message before UIChangeOnMSG
                // reads it, so messages arriving before the dispatcher runs are each handled once.
                this.Dispatcher.BeginInvoke(new System.Action(() => { this.NewestMSG = msg; this.UIChangeOnMSG(); }), null);
            }
        }

        public void SetLogText(string str)
        {
            if (Config.IsDebug)
            {
                // Appends one line per call by rebuilding the whole text string.
                LogTextBox.Text = LogTextBox.Text + Environment.NewLine + str;
            }
        }


        private void LoadListViewData()
        {

            itemsList = new List<ILeftItem>();
        }

        private void LoadListViewDataFromDB()
        {
            itemsList = new List<ILeftItem>();
            // Loads stored message groups, passing 300 to LoadMessageGroup, and maps the rows to
            // MessageDB. msgType is compared with the enum names, so a row of type "chat" becomes
            // a ChatContact keyed by its bare JID. Rows of types other than chat, normal and
            // groupchat add nothing.
            List<MessageDB> lst = ConvertHelper<MessageDB>.ConvertToList(LoadTable.LoadMessageGroup(300));
            for (int i = 0; i < lst.Count; i++)
            {
                if (lst[i].msgType == MessageType.chat.ToString())
                {
                    itemsList.Add(new LightChat.UI.ChatContact(new Jid(Utils.UserUtils.GetBareJID(lst[i].fromJID)), Utils.UserUtils.GetNameByFullJID(lst[i].fromJID), lst[i].body));
                }
                else
                    if (lst[i].msgType == MessageType.normal.ToString())
                    {
                        // System rows use the stored JID string both as identifier and as label.
                        itemsList.Add(new LightChat.UI.SysContact(lst[i].fromJID, lst[i].fromJID, lst[i].body));
                    }
                    else
                        if (lst[i].msgType == MessageType.groupchat.ToString())
                        {
                            // Group rows are keyed by the room's bare JID and labelled with its
                            // user part.
                            itemsList.Add(new LightChat.UI.MUCContact(new Jid(lst[i].fromJID).Bare, new Jid(lst[i].fromJID).User, lst[i].body));
                        }
            }

        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            testClickTimes++;

            // Copies the items out, clears the list and re-adds them in the same order, so the
            // content is unchanged and only the view is redrawn.
            itemsListOld = new List<ILeftItem>();
            for (int i = 0; i < itemsList.Count; i++)
            {
                itemsListOld.Add(itemsList[i]);
            }
            itemsList.Clear();

            for (int i = 0; i < itemsListOld.Count; i++)
            {
                itemsList.Add(itemsListOld[i]);
            }
            LeftListView.Items.Refresh();

        }

        private void ClearButton_Click(object sender, RoutedEventArgs e)
        {
            // Both lists are cleared in place; the bound list stays the same object, so Refresh
            // empties the view.
            if (itemsList != null) itemsList.Clear();
            if (itemsListOld != null) itemsListOld.Clear();
            SetLogText("## 清空联系人 ##");
            LeftListView.Items.Refresh();
        }

        public void SetChatPanelUI(UIElement content)
        {
            // Only one view is shown at a time, because the previous one is removed first.
            ChatPanel.Children.Clear();
            ChatPanel.Children.Add(content);
        }

        /// <summary>
        /// Updates or inserts the sender's entry. An entry of matching kind and bare JID is
        /// replaced in place, keeping its position, and the method returns. Otherwise the list is
        /// rebuilt with a new entry first and the earlier entries after it. The extra true
        /// constructor argument is passed only when the sender is not the selected conversation.
        /// </summary>
        public void AddChatItem(Message msg)
        {
            if (msg != null)
            {
                //删除重复的item
                itemsListOld = new List<ILeftItem>();
                // Entries that do not match are copied into itemsListOld so they can be put back
                // after the new entry.
                for (int i = 0; i < itemsList.Count; i++)
                {
                    if (itemsList[i].GetType() == typeof(LightChat.UI.ChatContact))
                    {
                        if (itemsList[i].JID == msg.From.Bare)
                        {
                            if (XmppStatic.SelectedJID != msg.From.Bare)
                            {
                                // The preview keeps the first 15 characters when the body is
                                // longer than 16. For example, a 20-character body shows 15
                                // characters, while a 16-character body is kept whole. Body is
                                // non-null for calls from the message path, because bodiless
                                // messages are dropped before dispatch.
                                itemsList[i] = (new LightChat.UI.ChatContact(msg.From, Config.OrgSource.GetNameByUsername(msg.From.User), msg.Body.Length > 16 ? msg.Body.Substring(0, 15) : msg.Body, true));
                            }
                            else
                            {
                                itemsList[i] = (new LightChat.UI.ChatContact(msg.From, Config.OrgSource.GetNameByUsername(msg.From.User), msg.Body.Length > 16 ? msg.Body.Substring(0, 15) : msg.Body));
                            }
                            LeftListView.Items.Refresh();
                            return;
                        }
                            
                    }
                    // The kind check uses the entry's class, not the message type, so a match
                    // depends on how the entry was first created.
                    if (itemsList[i].GetType() == typeof(LightChat.UI.MUCContact))
                    {
                        if (itemsList[i].JID == msg.From.Bare)
                        {
                            if (XmppStatic.SelectedJID != msg.From.Bare)
                            {
                                itemsList[i] = (new LightChat.UI.MUCContact(msg.From.Bare, msg.From.User, msg.Body.Length > 16 ? msg.Body.Substring(0, 15) : msg.Body, true));
                                LeftListView.Items.Refresh();
                                return;
                            }
                            else
                            {
                                itemsList[i] = (new LightChat.UI.MUCContact(msg.From.Bare, msg.From.User, msg.Body.Length > 16 ? msg.Body.Substring(0, 15) : msg.Body));
                                LeftListView.Items.Refresh();
                                return;
                            }
                        }
                    }
                    if (itemsList[i].GetType() == typeof(LightChat.UI.SysContact))
                    {
                        if (itemsList[i].JID == msg.From.Bare)
                        {
                            // System entries keep the full body and are replaced without checking
                            // the selected conversation.
                            itemsList[i] = (new LightChat.UI.SysContact(msg.From.Bare, msg.From.Bare, msg.Body));
                            LeftListView.Items.Refresh();
                            return;
                        }
                    }
                    itemsListOld.Add(itemsList[i]);
                }

                //添加在前面
                itemsList.Clear();
                // The list has just been cleared, so the new entry goes first. A message type
                // other than chat, groupchat or normal adds no entry, and the old items are simply
                // put back.
                if (msg.Type == MessageType.chat)
                {
                    if (XmppStatic.SelectedJID == msg.From.Bare)
                    {
                        itemsList.Add(new LightChat.UI.ChatContact(msg.From, Config.OrgSource.GetNameByUsername(msg.From.User), msg.Body.Length>16?msg.Body.Substring(0,15):msg.Body));
                    }
                    else
                    {
                        itemsList.Add(new LightChat.UI.ChatContact(msg.From, Config.OrgSource.GetNameByUsername(msg.From.User), msg.Body.Length > 16 ? msg.Body.Substring(0, 15) : msg.Body, true));
                    }
                }
                if (msg.Type == MessageType.groupchat)
                {
                    if (XmppStatic.SelectedJID == msg.From.Bare)
                    {
                        itemsList.Add(new LightChat.UI.MUCContact(msg.From.Bare, msg.From.User, msg.Body.Length > 16 ? msg.Body.Substring(0, 15) : msg.Body));
                    }
                    else
                    {
                        itemsList.Add(new LightChat.UI.MUCContact(msg.From.Bare, msg.From.User, msg.Body.Length > 16 ? msg.Body.Substring(0, 15) : msg.Body, true));
                    }
                }
                if (msg.Type == MessageType.normal)
                {
                    itemsList.Add(new LightChat.UI.SysContact(msg.From.Bare, msg.From.Bare, msg.Body));
                }

                // Restores the earlier entries after the new one, in their previous order.
                for (int i = 0; i < itemsListOld.Count; i++)
                {
                    itemsList.Add(itemsListOld[i]);
                }
                LeftListView.Items.Refresh();
            }
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clears the open view and both lists, logs the clear, then shows a modal information
            // dialog.
            ChatPanel.Children.Clear();
            if (itemsList != null) itemsList.Clear();
            if (itemsListOld != null) itemsListOld.Clear();
            SetLogText("## 清空联系人 ##");
            LeftListView.Items.Refresh();
            ModernDialog.ShowMessage("SolmeTo : 改善企业运转，加速团队执行，企业专属的办公平台。", "提示窗口", MessageBoxButton.OK);
        }

    }
}

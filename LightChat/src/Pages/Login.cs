/*
 * A WPF login page that checks the entered account name and password, builds a new shared XMPP
 * connection from Config values and opens it, then stores the login settings in the local settings
 * table. Connection events are passed back to the UI thread through the Dispatcher. A successful
 * login switches the main window to the Home page and requests the user's bookmark storage, which
 * fills the shared conference list. The last saved account, password and option flags are loaded
 * into the form once the control is constructed.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using agsXMPP;
using FirstFloor.ModernUI.Presentation;
using LightChat.Xmpp;
using FirstFloor.ModernUI.Windows.Controls;
using agsXMPP.protocol.iq.vcard;
using agsXMPP.protocol.iq.disco;
using System.Data;
using LightChat.Dal;
using agsXMPP.protocol.client;

namespace LightChat.Pages
{
    /// <summary>
    /// Interaction logic for Login.xaml
    /// </summary>
    public partial class Login : UserControl
    {
        public Login()
        {
            InitializeComponent();
            // Queued on the dispatcher, so LoadSettings runs after the constructor returns, with
            // the XAML controls already built.
            this.Dispatcher.BeginInvoke(new Action(LoadSettings),null);

        }

        private void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            LoginTalk();
        }

        private void LoginTalk()
        {
            this.Dispatcher.BeginInvoke(new Action(BusyRun), null);
            // The account name is trimmed before the empty check, but the password is compared as
            // entered, so a password of only spaces is accepted.
            if (tbxUsername.Text.Trim() == "")
            {
                ModernDialog.ShowMessage("注意：您的账户名未填写。", "提示", MessageBoxButton.OK);
                BusyStop();
            }
            else if (tbxPassword.Password == "")
            {
                ModernDialog.ShowMessage("注意：您的密码未填写。", "提示", MessageBoxButton.OK);
                BusyStop();
            }
            else
            {
                LoginXMPP();
                // Runs as soon as LoginXMPP returns, before any login result arrives, and also
                // after LoginXMPP has caught an exception.
                SaveSettingsDB();
            } 
        }
        //XMPP登录
        private void LoginXMPP()
        {
            // Handlers come off the old connection before it is closed, so its close event cannot
            // reach this page's OnClose handler and report a failed login.
            if (XmppStatic.xmppCon != null)
            {
                XmppStatic.xmppCon.OnLogin -= this.xmppCon_OnLogin;
                XmppStatic.xmppCon.OnClose -= xmppCon_OnClose;
                XmppStatic.xmppCon.Close();
            }
            // The new connection replaces the one held in XmppStatic, which other pages use.
            XmppStatic.xmppCon = new XmppClientConnection();
            XmppStatic.xmppCon.Server = Config.Server;
            XmppStatic.xmppCon.Username = tbxUsername.Text.Trim();
            XmppStatic.xmppCon.Password = tbxPassword.Password;
            XmppStatic.xmppCon.Resource = Config.ResourceName;
            XmppStatic.xmppCon.Priority = 0;
            XmppStatic.xmppCon.AutoAgents = Config.AutoAgents;
            XmppStatic.xmppCon.AutoPresence = Config.AutoPresence;
            XmppStatic.xmppCon.AutoRoster = Config.AutoRoster;
            XmppStatic.xmppCon.AutoResolveConnectServer = Config.AutoResolveConnectServer;
            XmppStatic.xmppCon.UseStartTLS = true;
            XmppStatic.xmppCon.ClientVersion = Config.Version;
            XmppStatic.xmppCon.Capabilities.Node="http://www.solmeto.example/caps";
            // Fills the new connection's service-discovery info before Open is called.
            SetDiscoInfo();
            try
            {
                // Handlers are attached before Open so that no login or close event raised during
                // connecting is missed.
                XmppStatic.xmppCon.OnLogin += this.xmppCon_OnLogin;
                XmppStatic.xmppCon.OnClose += xmppCon_OnClose;
                XmppStatic.xmppCon.Open();
                // The JID joins the trimmed account name directly to Config.Domain, then "/" and
                // the resource, so Config.Domain has to supply any separator between user and
                // domain.
                XmppStatic.SelfJID = new Jid(tbxUsername.Text.Trim() + Config.Domain + "/" + Config.ResourceName);
            }
            catch (Exception ex)
            {
                // Any failure while opening is shown to the user and clears the busy overlay.
                Console.WriteLine(ex.Message);
                ModernDialog.ShowMessage(ex.Message, "提示", MessageBoxButton.OK);
                BusyStop();
            }
        }

        private void xmppCon_OnClose(object sender)
        {
            // The connection can raise this off the UI thread, and WPF controls may only be
            // changed on their own dispatcher thread.
            this.Dispatcher.BeginInvoke(new Action(UIChangeOnClose), null);
        }


        private void UIChangeOnClose() {
            BusyStop();
            // When the Home page already exists, the close is only logged there. Otherwise no
            // session was set up, and the close is reported as a failed login.
            if (UIStatic.mainHome != null) UIStatic.mainHome.SetLogText("连接关闭");
            else ModernDialog.ShowMessage("登录失败：连接已关闭。", "提示", MessageBoxButton.OK);
        }

        private void  xmppCon_OnLogin(object sender)
        {
            this.Dispatcher.BeginInvoke(new Action(UIChangeOnLogin), null);
        }
        private void UIChangeBeforeLogin() { }
        /// <summary>
        /// Disables the form so a second login cannot start, switches the main window to the Home
        /// page, then asks the server for this user's private bookmark storage.
        /// </summary>
        private void UIChangeOnLogin()
        {
            tbxUsername.IsEnabled = false;
            tbxPassword.IsEnabled = false;
            btnLogin.IsEnabled = false;
            UIStatic.mainWindow.SetBussTabText("Work");
            UIStatic.mainWindow.SetHomeTabText("Chat");
            UIStatic.mainWindow.AddHomeTabLinks();
            UIStatic.mainWindow.ContentSource = new Uri("/Pages/Home.xaml", UriKind.Relative);
            BusyStop();
            //获取页签
            agsXMPP.protocol.iq.@private.PrivateIq iqPrivate = new agsXMPP.protocol.iq.@private.PrivateIq(agsXMPP.protocol.client.IqType.get);
            iqPrivate.Query.Storage = new agsXMPP.protocol.extensions.bookmarks.Storage();
            // IqGrabber passes the reply with the matching id to PrivateIqResult.
            XmppStatic.xmppCon.IqGrabber.SendIq(iqPrivate, PrivateIqResult, null);
        }
        private void VcardIqResult(object sender, IQ iq, object data)
        {
            if (iq.Type == IqType.result)
            {
                Vcard vc = iq.Vcard;
                if (vc != null)
                {
                    string fullname = vc.Fullname;
                    string nickname = vc.Nickname;
                    string role = vc.Description;
                    var photo = vc.Photo;
                }
            }
        }

        /// <summary>
        /// An error reply, a missing Private query or an empty one leaves XmppStatic.Conferences
        /// unchanged.
        /// </summary>
        private void PrivateIqResult(object sender, IQ iq, object data)
        {
            if (iq.Type == IqType.result)
            {
                agsXMPP.protocol.iq.@private.Private pri = iq.Query as agsXMPP.protocol.iq.@private.Private;
                if (pri != null)
                {
                    if (pri.HasChildElements)
                    {
                        // Expects the first child of the private query to be the bookmarks Storage
                        // element requested in UIChangeOnLogin.
                        XmppStatic.Conferences = ((agsXMPP.protocol.extensions.bookmarks.Storage)pri.FirstChild).GetConferences();
                    }
                }
            }
        }

        /// <summary>
        /// Advertises a client identity plus disco#info, disco#items and multi-user chat support to
        /// peers that query this client.
        /// </summary>
        private void SetDiscoInfo()
        {
            //增加自己信息
            XmppStatic.xmppCon.DiscoInfo.AddIdentity(new DiscoIdentity("pc","solmeto","client"));
            XmppStatic.xmppCon.DiscoInfo.AddFeature(new DiscoFeature("http://jabber.org/protocol/disco#info"));
            XmppStatic.xmppCon.DiscoInfo.AddFeature(new DiscoFeature("http://jabber.org/protocol/disco#items"));
            XmppStatic.xmppCon.DiscoInfo.AddFeature(new DiscoFeature("http://jabber.org/protocol/muc"));
        }

        #region Settings
        private string SettingsFilename
        {
            get
            {
                string dir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                // Resolves to Settings.xml in the folder holding the running assembly.
                return dir + "\\Settings.xml";                
            }
        }
        private void LoadSettings()
        {
            // InitDB runs first so the settings table exists before it is read. With no row, only
            // "remember password" is preset.
            CreateSaveTable.InitDB();
            DataTable dt = LoadTable.LoadSettings();
            if (dt == null || dt.Rows.Count < 1)
            {
                chkRememberPSW.IsChecked = true;
                return;
            }
            // Appending "" turns a DBNull column into an empty string rather than throwing.
            tbxUsername.Text = dt.Rows[0]["Jid"] + "";
            // Flags are stored as text, and only the exact string "true" counts as checked.
            chkRememberPSW.IsChecked = dt.Rows[0]["RememberPSW"]+""=="true";
            if (chkRememberPSW.IsChecked == true)
            {
                tbxPassword.Password =  dt.Rows[0]["Password"]+"";
            }
            chkAutomatic.IsChecked = dt.Rows[0]["Automatic"] + "" == "true";
        }
        private void SaveSettingsDB()
        {
            // A blank password is saved unless "remember password" is checked.
            string password = chkRememberPSW.IsChecked.Value ? tbxPassword.Password : "";
            CreateSaveTable.SaveSettingsDB(tbxUsername.Text, password, chkRememberPSW.IsChecked.Value, chkAutomatic.IsChecked.Value);
        }

        #endregion

        private void tbxPassword_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter in the password box takes the same path as the login button.
            if (e.Key == Key.Enter)
            {
                LoginTalk();
            }
        }

        private void BusyRun() {
            // Shows the loading overlay that covers the form.
            _loading.Visibility = Visibility.Visible; }

        private void BusyStop()
        {
            _loading.Visibility = Visibility.Hidden;//隐藏遮罩控制
        }

        public void Log(string str) { }

        

    }


}

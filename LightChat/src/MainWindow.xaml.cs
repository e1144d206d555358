/*
 * Main window code-behind that stores itself in a shared static field and blanks the business tab
 * title at startup. It lets callers rename the home and business tabs or append five fixed
 * navigation links to the home tab. Pressing the left mouse button on an area that no child
 * handles drags the window.
 */
using FirstFloor.ModernUI.Presentation;
using LightChat.Pages;
using System;
using System.Windows.Input;

namespace LightChat
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        public MainWindow()
        {
            // Stored in a static field so other code can call the tab methods below on this
            // instance.
            UIStatic.mainWindow = this;

            InitializeComponent();

            SetBussTabText("");
        }

        public void SetHomeTabText(string str)
        {
            tabHome.DisplayName = str;
        }

        public void SetBussTabText(string str)
        {
            tabBusiness.DisplayName = str;
        }

        /// <summary>
        /// Appends rather than replaces, so each call adds another copy of all five links.
        /// </summary>
        public void AddHomeTabLinks()
        {
            Link tabContactHome = new Link();
            tabContactHome.DisplayName = "Contact";
            tabContactHome.Source = new Uri("/Pages/Home.xaml", UriKind.Relative);

            tabHome.Links.Add(tabContactHome);

            Link tabMucHome = new Link();
            tabMucHome.DisplayName = "Group Chat";
            tabMucHome.Source = new Uri("/Pages/MucHome.xaml", UriKind.Relative);

            tabHome.Links.Add(tabMucHome);

            Link tabSysHome = new Link();
            tabSysHome.DisplayName = "System";
            tabSysHome.Source = new Uri("/Pages/SysHome.xaml", UriKind.Relative);

            tabHome.Links.Add(tabSysHome);

            Link tabOrgHome = new Link();
            tabOrgHome.DisplayName = "Organizational Tree";
            tabOrgHome.Source = new Uri("/Pages/OrgHome.xaml", UriKind.Relative);

            tabHome.Links.Add(tabOrgHome);

            Link tabSearchHome = new Link();
            tabSearchHome.DisplayName = "Message Search";
            tabSearchHome.Source = new Uri("/Pages/SearchHome.xaml", UriKind.Relative);

            tabHome.Links.Add(tabSearchHome);
        }

        private void ModernWindow_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button held down, hence this check.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                base.DragMove();
            }
        }
    }
}

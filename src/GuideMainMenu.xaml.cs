/*
 * Hosts the guide as a borderless, transparent window that swaps its Content between five page
 * controls created once in the constructor. Every page's Next and Back events feed one StepClicked
 * event, and every close feeds HideClicked. The third page's support request is passed on as
 * SupportClicked. Subscribers therefore receive a step number but not which page sent it. Switcher
 * routes page changes back to this window, which is why the constructor registers itself there
 * before any page is shown.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using UserControl = System.Windows.Controls.UserControl;

namespace OpacityWindowWpf
{
    /// <summary>
    /// Interaction logic for GuideMainMenu.xaml
    /// </summary>
    public partial class GuideMainMenu : Window
    {

        /// <summary>
        /// These are static, so constructing a second window replaces all five pages, the language
        /// and the registered Switcher target.
        /// </summary>
        public static GuideMain GuideMain;
        public static GuideMain2Nd GuideMain2Nd;
        public static GuideMain3Rd GuideMain3Rd;
        public static GuideSettings GuideSettings;
        public static GuideSettings2Nd GuideSettings2Nd;
        public static string Lang;

        public delegate void Step(int step);

        public delegate void HidePanel();

        public delegate void Support(UserControl userControl);

        public GuideMainMenu( string lang)
        {
            InitializeComponent();
            Lang = lang;
            // This must run before the pages are built, because their constructors read the
            // translated strings. An unknown culture name makes the CultureInfo constructor throw.
            Translation.Strings.Culture = new CultureInfo(lang);

            this.WindowStyle = System.Windows.WindowStyle.None;
            this.AllowsTransparency = true;
            this.ShowInTaskbar = false;
            this.PreviewKeyDown += OnPreviewKeyDown;

            Switcher.PageSwitcher = this;
            
            GuideMain = new GuideMain();
            GuideMain.NextClicked += this.StepClickedPanel;
            GuideMain.BackClicked += this.StepClickedPanel;
            GuideMain.HideClicked += HideClickedPanel;

            GuideMain2Nd = new GuideMain2Nd();
            GuideMain2Nd.NextClicked += this.StepClickedPanel;
            GuideMain2Nd.BackClicked += this.StepClickedPanel;
            GuideMain2Nd.HideClicked += HideClickedPanel;

            GuideMain3Rd = new GuideMain3Rd();
            GuideMain3Rd.NextClicked += this.StepClickedPanel;
            GuideMain3Rd.BackClicked += this.StepClickedPanel;
            GuideMain3Rd.HideClicked += HideClickedPanel;
            GuideMain3Rd.SupportClicked += this.OnSupportClicked;

            GuideSettings = new GuideSettings();
            GuideSettings.NextClicked += this.StepClickedPanel;
            GuideSettings.BackClicked += this.StepClickedPanel;
            GuideSettings.HideClicked += HideClickedPanel;

            GuideSettings2Nd = new GuideSettings2Nd();
            GuideSettings2Nd.NextClicked += this.StepClickedPanel;
            GuideSettings2Nd.BackClicked += this.StepClickedPanel;
            GuideSettings2Nd.HideClicked += HideClickedPanel;

            this.ResizeMode = ResizeMode.NoResize;
        }


        private void HideClickedPanel()
        {
            HideClicked?.Invoke();
        }

        private void StepClickedPanel(int step)
        {
            StepClicked?.Invoke(step);
        }

        private void OnSupportClicked(UserControl userControl)
        {
            SupportClicked?.Invoke(userControl);
        }

        public void Navigate(UserControl nextPage)
        {
            this.Content = null;
            this.Content = nextPage;
        }

        public void Navigate(UserControl nextPage, object state)
        {
            // A page that does not implement ISwitchable closes the window instead of receiving
            // the state.
            this.Content = nextPage;
            ISwitchable s = nextPage as ISwitchable;
            if (s != null)
                s.ForwardedObjectState(state);
            else
                this.Close();
        }

        public void ShowPage(UserControl pageControl)
        {
            Switcher.Switch(pageControl);

            if (Visibility != Visibility.Visible)
                this.Show();
            // Unlike ShowPageCustom, this also brings the window to the front.
            this.Activate();
        }

        public void ShowPageCustom(UserControl pageControl, object state)
        {
            Switcher.Switch(pageControl, state);

            if (Visibility != Visibility.Visible)
                this.Show();
        }

        void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Alt+F4 arrives as Key.System with the real key in SystemKey. Marking it handled
            // keeps the shortcut from closing the window.
            if (e.Key == Key.System && e.SystemKey == Key.F4)
            {
                e.Handled = true;
            }
        }

        public void CloseWindow()
        {
            // Content is cleared first so the shared page instance is no longer this window's
            // content when it closes.
            this.Content = null;
            this.Close();
        }


        public event Step StepClicked;

        public event HidePanel HideClicked;

        public event Support SupportClicked;
    }
}

/*
 * Builds an 800 by 600 canvas of sample controls and copies each control's rectangle into the
 * static hole fields of one guide page. Then it runs the host window, and once the host has
 * rendered it creates the guide window that it owns. Each guide button picks a page sequence,
 * resets the index and places the guide over the canvas before showing the first page. Step events
 * then move through that sequence, and the guide hides when a step goes past either end.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using OpacityWindowWpf;

namespace GuideHost
{
    /// <summary>
    /// An example host: a window with the controls that the guide's pages explain, and two
    /// buttons that start the main guide and the settings guide.
    /// </summary>
    public static class Program
    {
        private static Window host;
        private static Canvas content;
        private static GuideMainMenu guide;
        /// <summary>
        /// Page sequence of the guide last started; current is the index of the page now shown
        /// within it.
        /// </summary>
        private static UserControl[] pages;
        private static int current;

        /// <summary>
        /// WPF needs its UI thread to be a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // The guide window gets the same 800 by 600 size, so hole rectangles measured on this
            // canvas line up with the guide once PlaceGuide puts its corner on the canvas corner.
            content = new Canvas { Width = 800, Height = 600 };
            var locations = Add(new ListBox { ItemsSource = new[] { "Amsterdam", "London", "New York" } }, 20, 20, 160, 220);
            var connect = Add(new Button { Content = "Connect" }, 220, 20, 120, 36);
            var support = Add(new Button { Content = "Support" }, 220, 70, 120, 36);
            var startWithWindows = Add(new CheckBox { Content = "Start with Windows" }, 20, 380, 200, 24);
            var showNotifications = Add(new CheckBox { Content = "Show notifications" }, 20, 420, 200, 24);
            var mainGuide = Add(new Button { Content = "Main screen guide" }, 560, 20, 180, 36);
            var settingsGuide = Add(new Button { Content = "Settings guide" }, 560, 70, 180, 36);

            // The pages read their holes in their constructors, so these come before the guide.
            Hole(locations, out GuideMain.PunchHoleLocationX, out GuideMain.PunchHoleLocationY, out GuideMain.PunchHoleWidth, out GuideMain.PunchHoleHeight);
            Hole(connect, out GuideMain2Nd.PunchHoleLocationX, out GuideMain2Nd.PunchHoleLocationY, out GuideMain2Nd.PunchHoleWidth, out GuideMain2Nd.PunchHoleHeight);
            Hole(support, out GuideMain3Rd.PunchHoleLocationX, out GuideMain3Rd.PunchHoleLocationY, out GuideMain3Rd.PunchHoleWidth, out GuideMain3Rd.PunchHoleHeight);
            Hole(startWithWindows, out GuideSettings.PunchHoleLocationX, out GuideSettings.PunchHoleLocationY, out GuideSettings.PunchHoleWidth, out GuideSettings.PunchHoleHeight);
            Hole(showNotifications, out GuideSettings2Nd.PunchHoleLocationX, out GuideSettings2Nd.PunchHoleLocationY, out GuideSettings2Nd.PunchHoleWidth, out GuideSettings2Nd.PunchHoleHeight);

            // SizeToContent makes the window fit the canvas exactly, and NoResize keeps it at that
            // size.
            host = new Window
            {
                Title = "Guide host",
                Content = content,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize
            };

            // A window can own another only once it has been shown.
            host.ContentRendered += (sender, e) =>
            {
                guide = new GuideMainMenu("en-US") { Owner = host, Width = 800, Height = 600 };
                guide.StepClicked += OnStepClicked;
                guide.HideClicked += () => guide.Hide();
                guide.SupportClicked += page => MessageBox.Show(host, "Support was asked for on " + page.GetType().Name + ".");
            };
            host.Closing += (sender, e) => guide.CloseWindow();

            mainGuide.Click += (sender, e) =>
            {
                pages = new UserControl[] { GuideMainMenu.GuideMain, GuideMainMenu.GuideMain2Nd, GuideMainMenu.GuideMain3Rd };
                current = 0;
                PlaceGuide();
                guide.ShowPage(GuideMainMenu.GuideMain);
            };
            settingsGuide.Click += (sender, e) =>
            {
                pages = new UserControl[] { GuideMainMenu.GuideSettings, GuideMainMenu.GuideSettings2Nd };
                current = 0;
                PlaceGuide();
                guide.ShowPageCustom(GuideMainMenu.GuideSettings, "settings");
            };

            new Application().Run(host);
        }

        /// <summary>
        /// Adds step to the index, and any result outside the sequence hides the guide. With the
        /// three main pages, a step of 1 at current 2 gives 3, which is not below pages.Length, so
        /// the guide hides. A step of -1 at 0 gives -1 and also hides.
        /// </summary>
        private static void OnStepClicked(int step)
        {
            int next = current + step;
            if (next < 0 || next >= pages.Length)
            {
                guide.Hide();
                return;
            }

            current = next;
            guide.ShowPage(pages[current]);
        }

        private static void PlaceGuide()
        {
            // Lay the guide exactly over the host's content, in device-independent units.
            Point corner = content.PointToScreen(new Point(0, 0));
            // PointToScreen returns device pixels, while Window.Left and Top are in
            // device-independent units. At 150% scaling, a corner at pixel (300, 150) becomes
            // (200, 100).
            corner = PresentationSource.FromVisual(content).CompositionTarget.TransformFromDevice.Transform(corner);
            guide.Left = corner.X;
            guide.Top = corner.Y;
        }

        /// <summary>
        /// Sizes the control, pins it at (x, y) on the canvas and returns it with its own type so
        /// the caller can keep using it.
        /// </summary>
        private static T Add<T>(T control, int x, int y, int width, int height) where T : FrameworkElement
        {
            control.Width = width;
            control.Height = height;
            Canvas.SetLeft(control, x);
            Canvas.SetTop(control, y);
            content.Children.Add(control);
            return control;
        }

        /// <summary>
        /// Reads back the rectangle that Add set, truncated to whole units. It depends on
        /// Canvas.Left and Top having been set, as Add does.
        /// </summary>
        private static void Hole(FrameworkElement control, out int x, out int y, out int width, out int height)
        {
            x = (int)Canvas.GetLeft(control);
            y = (int)Canvas.GetTop(control);
            width = (int)control.Width;
            height = (int)control.Height;
        }
    }
}

/*
 * Shows one guide page as a 70%-opaque black overlay with a rectangular hole, a dashed white
 * outline around that hole, and text with arrow, dot and close images whose mouse-downs are raised
 * as events. The hole's position and size come from the static PunchHole fields, which are read
 * only in the constructor, so they must be set before an instance is built. Next raises 1, Back
 * raises -1, a dot raises its Tag as a number, and the close image raises HideClicked. What those
 * numbers mean is left to the subscriber.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Brushes = System.Windows.Media.Brushes;
using Image = System.Windows.Controls.Image;
using Point = System.Windows.Point;
using OpacityWindowWpf.Translation;

namespace OpacityWindowWpf
{
    /// <summary>
    /// Interaction logic for GuideMain2Nd.xaml
    /// </summary>
    public partial class GuideMain2Nd : UserControl,ISwitchable
    {
        public delegate void Next(int step);

        public delegate void Back(int step);

        public delegate void HidePanel();

        /// <summary>
        /// Built once in the constructor; its geometry is not rebuilt if the PunchHole fields or
        /// the control size change later.
        /// </summary>
        private readonly Path PanelGridPath;

        /// <summary>
        /// The hole rectangle is shared by every instance. For example, X=100, Y=50, Width=200 and
        /// Height=80 cut out the area from (100,50) to (300,130).
        /// </summary>
        public static int PunchHoleLocationX;
        public static int PunchHoleLocationY;
        public static int PunchHoleWidth;
        public static int PunchHoleHeight;

        public event Next NextClicked;
        public event Back BackClicked;

        public event HidePanel HideClicked;

        public GuideMain2Nd()
        {
            InitializeComponent();
            TextBlockText.Text = Strings.ClickConnect;

            TextBlockNext.Text = Strings.ScreenTracking_ScreenTracking_Next;
            TextBlockBack.Text = Strings.TxtGoBack;
            TextBlockText.Foreground = TextBlockNext.Foreground = TextBlockBack.Foreground = new SolidColorBrush(Skin.TextColor);

            // The dashed outline of the hole uses the same PunchHole values as the overlay, so the
            // two line up.
            PanelMain2Nd.Children.Add(new VisualHost { Visual = CreateDrawingVisualRectangle() });

            PanelGridPath = new Path();
            PanelGridPath.Name = "GridLogins2";
            PanelGridPath.Stroke = Brushes.Black;
            PanelGridPath.Fill = Brushes.Black;
            PanelGridPath.Opacity = 0.70;
            PanelGridPath.Margin = new Thickness(0);
            PanelGridPath.Stretch = Stretch.Fill;
            PanelGridPath.Width = Width;
            PanelGridPath.Height = Height;

            RectangleGeometry big = new RectangleGeometry(new Rect(0, 0, Width, Height));
            RectangleGeometry small = new RectangleGeometry(new Rect(PunchHoleLocationX, PunchHoleLocationY, PunchHoleWidth, PunchHoleHeight));
            // Exclude subtracts the small rectangle from the big one, leaving a frame that darkens
            // everything except the hole.
            PanelGridPath.Data = Geometry.Combine(big, small, GeometryCombineMode.Exclude, null);

            PanelMain2Nd.Children.Add(PanelGridPath);

            var items = new List<UIElement>();

            foreach (UIElement child in PanelMain2Nd.Children)
                items.Add(child);

            // Later children draw on top. Reversing puts the overlay first and the outline second,
            // so the XAML content is drawn over the dark frame; it also flips the order of the
            // XAML children themselves.
            items.Reverse();

            PanelMain2Nd.Children.Clear();

            foreach (UIElement child in items)
                PanelMain2Nd.Children.Add(child);
        }

        private void ArrowRight_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            NextClicked?.Invoke(1);
        }

        private void ArrowLeft_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            BackClicked?.Invoke(-1);
        }

        private void ImageClose_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            HideClicked?.Invoke();
        }

        private DrawingVisual CreateDrawingVisualRectangle()
        {
            DrawingVisual drawingVisual = new DrawingVisual();
            DrawingContext drawingContext = drawingVisual.RenderOpen();

            Pen pen = new Pen(new SolidColorBrush(Colors.White), 1.5);
            pen.DashStyle = DashStyles.Dash;
            Rect rect = new Rect(new Point(PunchHoleLocationX, PunchHoleLocationY), new System.Windows.Size(PunchHoleWidth, PunchHoleHeight));
            drawingContext.DrawRectangle(Brushes.Transparent, pen, rect);

            drawingContext.Close();
            return drawingVisual;
        }

        public void ForwardedObjectState(object state)
        {
        }

        private void ImageDot_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Image img = (Image)sender;
            var tag = img?.Tag;
            if (tag != null)
            {
                // If the Tag cannot be converted, the exception is swallowed and step stays 0, so
                // 0 is raised; a Tag of "2" raises 2.
                int step = 0;
                try
                {
                    step = Convert.ToInt32(tag);
                }
                catch (Exception)
                {
                }

                BackClicked?.Invoke(step);
            }
        }
    }
}

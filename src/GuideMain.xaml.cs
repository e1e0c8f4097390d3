/*
 * A guide page that dims its whole area except one rectangle, taken from the static hole fields,
 * and outlines that rectangle with a dashed white line. The constructor adds both layers after the
 * markup loads and then restacks the panel's children. The mouse handlers only raise events, so
 * whoever subscribes does the actual navigation.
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
    /// Interaction logic for GuideMain.xaml
    /// </summary>
    public partial class GuideMain : UserControl,ISwitchable
    {
        public delegate void Next(int step);

        public delegate void Back(int step);

        public delegate void HidePanel();

        /// <summary>
        /// The dim layer is a black path at 70% opacity whose geometry is the page rectangle with
        /// the hole cut out, so the area of the hole is left undimmed.
        /// </summary>
        private readonly Path PanelGridPath;

        /// <summary>
        /// These static values are read only in the constructor, so set them before creating the
        /// page.
        /// </summary>
        public static int PunchHoleLocationX;
        public static int PunchHoleLocationY;
        public static int PunchHoleWidth;
        public static int PunchHoleHeight;

        public event Next NextClicked;
        public event Back BackClicked;

        public event HidePanel HideClicked;

        public GuideMain()
        {
            InitializeComponent();
            TextBlockText.Text = Strings.ThisGuideShowsYouAroundTheMainScreen;

            TextBlockNext.Text = Strings.ScreenTracking_ScreenTracking_Next;
            TextBlockText.Foreground = TextBlockNext.Foreground = new SolidColorBrush(Skin.TextColor);

            PanelMain.Children.Add(new VisualHost { Visual = CreateDrawingVisualRectangle() });

            PanelGridPath = new Path();
            PanelGridPath.Name = "GridLogins1";
            PanelGridPath.Stroke = Brushes.Black;
            PanelGridPath.Fill = Brushes.Black;
            PanelGridPath.Opacity = 0.70;
            PanelGridPath.Margin = new Thickness(0);
            PanelGridPath.Stretch = Stretch.Fill;
            // Width and Height are the values the control has after InitializeComponent. The hole
            // fields use the same space, with (0, 0) at the page's top-left corner.
            PanelGridPath.Width = Width;
            PanelGridPath.Height = Height;

            RectangleGeometry big = new RectangleGeometry(new Rect(0, 0, Width, Height));
            RectangleGeometry small = new RectangleGeometry(new Rect(PunchHoleLocationX, PunchHoleLocationY, PunchHoleWidth, PunchHoleHeight));
            // Exclude subtracts small from big. For an 800 by 600 page with a hole at (20, 20)
            // sized 160 by 220, this leaves a frame with that rectangle empty.
            PanelGridPath.Data = Geometry.Combine(big, small, GeometryCombineMode.Exclude, null);

            PanelMain.Children.Add(PanelGridPath);

            // The children are copied out first because the collection can't change while it is
            // enumerated. The panel is cleared before re-adding because an element can have only
            // one parent. Reversing also flips the markup's own children, so [a, b, outline, dim]
            // becomes [dim, outline, b, a].
            var items = new List<UIElement>();

            foreach (UIElement child in PanelMain.Children)
                items.Add(child);

            // The dim layer goes to the bottom, the outline and the hints above it.
            items.Reverse();

            PanelMain.Children.Clear();

            foreach (UIElement child in items)
                PanelMain.Children.Add(child);
        }

        private void ArrowRight_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            NextClicked?.Invoke(1);
        }

        private void ImageClose_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            HideClicked?.Invoke();
        }

        /// <summary>
        /// Draws a 1.5-wide dashed white rectangle with a transparent fill, in the same coordinates
        /// as the cut-out. Close ends the drawing so the visual can be rendered.
        /// </summary>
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

        /// <summary>
        /// The dot image's Tag is sent as the step through BackClicked. A tag that Convert.ToInt32
        /// cannot convert leaves the step at 0, and a null tag raises nothing.
        /// </summary>
        private void ImageDot_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Image img = (Image)sender;
            var tag = img?.Tag;
            if (tag != null)
            {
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

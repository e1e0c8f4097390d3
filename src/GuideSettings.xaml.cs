/*
 * Shows the settings page of the guide: a 70%-opaque black overlay with a rectangular hole, a
 * dashed white rounded outline around that hole, and text with arrow, dot and close images whose
 * mouse-downs become events. The hole comes from static PunchHole fields that are read only while
 * the constructor runs, so callers must set them first. Next raises 1, Back raises -1, a dot
 * raises its Tag converted to a number, and close raises HideClicked. The Skin class below holds
 * the text color that the guide pages read when they are constructed.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using OpacityWindowWpf.Translation;
using Brushes = System.Windows.Media.Brushes;
using Color = System.Windows.Media.Color;
using Image = System.Windows.Controls.Image;
using Point = System.Windows.Point;

namespace OpacityWindowWpf
{
    /// <summary>
    /// Interaction logic for GuideSettings.xaml
    /// </summary>
    public partial class GuideSettings : UserControl,ISwitchable
    {

        public delegate void Next(int step);

        public delegate void Back(int step);

        public delegate void HidePanel();

        private Path PanelGridPath;

        /// <summary>
        /// These fields are separate from GuideMain2Nd's, so each page can cut its own hole. For
        /// example, X=20, Y=40, Width=300 and Height=60 leave the area from (20,40) to (320,100)
        /// undarkened.
        /// </summary>
        public static int PunchHoleLocationX;
        public static int PunchHoleLocationY;
        public static int PunchHoleWidth;
        public static int PunchHoleHeight;

        #region Events

        public event Next NextClicked;
        public event Back BackClicked;

        public event HidePanel HideClicked;

        #endregion Events

        #region Public Methods

        public GuideSettings()
        {
            InitializeComponent();
            TextBlockText.Text = Strings.YouCanClickOnEachSwitchToTurnTheSettingsOffOrOn;

            TextBlockNext.Text = Strings.ScreenTracking_ScreenTracking_Next;
            TextBlockText.Foreground = TextBlockNext.Foreground = new SolidColorBrush(Skin.TextColor);

            // The outline has rounded corners, but the overlay's hole is a plain rectangle, so the
            // hole's square corners sit just outside the dashed curve.
            PanelSettings.Children.Add(new VisualHost { Visual = CreateDrawingVisualRoundedRectangle() });

            PanelGridPath = new Path();
            PanelGridPath.Name = "GridSettings1";
            PanelGridPath.Stroke = Brushes.Black;
            PanelGridPath.Fill = Brushes.Black;
            PanelGridPath.Opacity = 0.70;
            PanelGridPath.Margin = new Thickness(0);
            PanelGridPath.Stretch = Stretch.Fill;
            PanelGridPath.Width = Width;
            PanelGridPath.Height = Height;

            RectangleGeometry big = new RectangleGeometry(new Rect(0, 0, Width, Height));
            RectangleGeometry small = new RectangleGeometry(new Rect(PunchHoleLocationX, PunchHoleLocationY, PunchHoleWidth, PunchHoleHeight));
            // Exclude subtracts the hole from the full-size rectangle, so only the frame around it
            // is painted dark.
            PanelGridPath.Data = Geometry.Combine(big, small, GeometryCombineMode.Exclude, null);

            PanelSettings.Children.Add(PanelGridPath);

            var items = new List<UIElement>();

            foreach (UIElement child in PanelSettings.Children)
                items.Add(child);

            // Later children draw on top. After reversing, the overlay is drawn first, then the
            // outline, then the XAML content, whose own order is also flipped.
            items.Reverse();

            PanelSettings.Children.Clear();

            foreach (UIElement child in items)
                PanelSettings.Children.Add(child);
        }

        #endregion Public Methods

        #region Private Methods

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

        private DrawingVisual CreateDrawingVisualRoundedRectangle()
        {
            DrawingVisual drawingVisual = new DrawingVisual();
            DrawingContext drawingContext = drawingVisual.RenderOpen();

            Pen pen = new Pen(new SolidColorBrush(Colors.White), 1.5);
            pen.DashStyle = DashStyles.Dash;
            Rect rect = new Rect(new Point(PunchHoleLocationX, PunchHoleLocationY), new System.Windows.Size(PunchHoleWidth, PunchHoleHeight));
            // Both corner radii are 10, so each corner is a quarter circle of radius 10 inside the
            // hole rectangle.
            drawingContext.DrawRoundedRectangle(Brushes.Transparent, pen, rect, 10, 10);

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
                int step = 0;
                try
                {
                    // A Tag that does not convert leaves step at 0, and 0 is still raised; a Tag
                    // of "3" raises 3.
                    step = Convert.ToInt32(tag);
                }
                catch (Exception)
                {
                }

                BackClicked?.Invoke(step);
            }
        }

        #endregion Private Methods
    }


    /// <summary>
    /// These are static fields rather than constants, so they can be reassigned. Pages build their
    /// brushes from them in their constructors, so a change affects only pages created afterwards.
    /// </summary>
    public static class Skin
    {
        public static Color TextColor = Colors.White;

        public static Color TextColorStress = Color.FromRgb(252, 201, 49);
    }
}

/*
 * Wraps a single Visual in a UIElement so drawn content can be added to a panel. It reports one
 * visual child when Visual is set and none when it is null.
 */
using System.Windows;
using System.Windows.Media;

namespace OpacityWindowWpf
{
    public class VisualHost : UIElement
    {
        public Visual Visual { get; set; }

        protected override int VisualChildrenCount
        {
            get
            {
                if (this.Visual == null)
                {
                    return 0;
                }
                return 1;
            }
        }

        /// <summary>
        /// WPF only asks for indexes below VisualChildrenCount, so index 0 is the only one
        /// requested and is not checked.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            return Visual;
        }
    }
}

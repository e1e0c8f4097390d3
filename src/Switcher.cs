/*
 * Gives pages one static entry point that forwards to the GuideMainMenu in PageSwitcher. Calling
 * Switch before PageSwitcher is set throws a NullReferenceException.
 */
using System.Windows.Controls;

namespace OpacityWindowWpf
{
    public static class Switcher
    {
        public static GuideMainMenu PageSwitcher;

        public static void Switch(UserControl newPage)
        {
            PageSwitcher.Navigate(newPage);
        }

        public static void Switch(UserControl newPage, object state)
        {
            PageSwitcher.Navigate(newPage, state);
        }
    }
}

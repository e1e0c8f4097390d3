/*
 * Lets a page receive a state object; every page shown here ignores it.
 */
namespace OpacityWindowWpf
{
    public interface ISwitchable
    {
        void ForwardedObjectState(object state);
    }
}

// Stand-in for the InControl library (asset-store library, not here): the binding types that the
// interfaces in src/InControl name; nothing in the game creates or reads them.
namespace InControl
{
    public abstract class BindingSource { }

    public class BindingListenOptions { }
}

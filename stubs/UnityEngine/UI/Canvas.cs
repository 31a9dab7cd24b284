// Stand-in for UnityEngine's Canvas (the Unity engine is not here): the root of a UI, found by the
// mini map with GetComponentInParent; nothing is drawn.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour { }
}

// Part of the Unity player stand-in (the Unity engine is not here): Host.Reset also clears the state
// that the library stand-ins keep in statics, so each test starts fresh.
namespace UnityEngine
{
    public static partial class Host
    {
        static partial void ResetParts()
        {
            InControl.InputManager.Reset();
            Steamworks.SteamAPI.Reset();
            GUI.BeginPass();
        }
    }
}

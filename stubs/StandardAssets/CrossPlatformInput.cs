// Stand-in for the standard assets' input namespace (UnityStandardAssets.CrossPlatformInput): the
// game's files only import it, so one empty type makes the namespace.
namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager { }
}

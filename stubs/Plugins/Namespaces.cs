// Stand-ins for namespaces the game's scripts name in a using directive and take nothing from:
// Prime31 (a store plugin) and Unity's Standard Assets image effects.
namespace Prime31
{
	internal static class Placeholder { }
}

namespace UnityStandardAssets.ImageEffects
{
	internal static class Placeholder { }
}

// Stand-in for Piccolo.NET: the code imports UMD.HCIL.Piccolo.Activities and
// UMD.HCIL.PiccoloX.Nodes but uses nothing from them (no activities or timers are used), so each
// holds only an internal marker that makes the namespace exist.
namespace UMD.HCIL.Piccolo.Activities
{
	internal static class NamespaceMarker
	{
	}
}

namespace UMD.HCIL.PiccoloX.Nodes
{
	internal static class NamespaceMarker
	{
	}
}

// Stand-in for the namespaces the game's scripts import from plug-ins without using anything in them (TalleTecDebug, Respawn).
namespace TalleTecDebug
{
	public class DebugManager
	{
	}
}

namespace Respawn
{
}

/*
 * An empty ProjectNode subclass, the base of the bundle, layer, list, rule and schema records.
 */
using Models;

namespace Data.Modules
{
	internal class ModuleBase : ProjectNode
	{
	}
}

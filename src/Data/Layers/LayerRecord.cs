using Data.Modules;
using System.Runtime.CompilerServices;

namespace Data.Layers
{
	internal class LayerRecord : ModuleBase
	{
		private string layerName;

		private string layerColor;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string LayerName()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string LayerColor()
		{
			return null;
		}
	}
}

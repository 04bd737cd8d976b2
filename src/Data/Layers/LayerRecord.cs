using Data.Modules;
using System.Runtime.CompilerServices;

namespace Data.Layers
{
	internal class LayerRecord : ModuleBase
	{
		private string layerName;

		private string layerColor;

		public LayerRecord(string name, string color)
		{
			layerName = name;
			layerColor = color;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string LayerName()
		{
			return layerName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string LayerColor()
		{
			return layerColor;
		}
	}
}

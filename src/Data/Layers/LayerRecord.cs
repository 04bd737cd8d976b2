/*
 * A ModuleBase record that holds a layer's name and colour as given, with no check, and returns
 * them unchanged from its two accessors.
 */
using Data.Modules;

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

		public string LayerName()
		{
			return layerName;
		}

		public string LayerColor()
		{
			return layerColor;
		}
	}
}

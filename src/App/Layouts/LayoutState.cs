using Tooltips;

namespace App.Layouts {
	static class LayoutState {

		/// <summary>
		/// The version counter is a long, so wrapping it is not a practical concern.
		/// </summary>
		static long version;

		static ITooltipHost host;

		static object state;
		
		public static void Reset() {}

		public static void SetLayout(ITooltipHost a) {}

		public static void SetLayoutWithState(ITooltipHost a, object b) {}

		static void Update() {}
	}
}

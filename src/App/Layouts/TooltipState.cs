using Tooltips;

namespace App.Layouts {
	/// <summary>
	/// The one tooltip host showing a tooltip, and what for: a new host hides the tooltip of the
	/// one before it.
	/// </summary>
	static class TooltipState {

		/// <summary>
		/// The version counter is a long, so wrapping it is not a practical concern.
		/// </summary>
		static long version;

		static ITooltipHost host;

		static object state;
		
		/// <summary>
		/// Hides the tooltip shown, if any.
		/// </summary>
		public static void Reset() {
			if (host != null) {
				host.HideTooltip(state);
			}
			host = null;
			state = null;
			version++;
		}

		public static void Show(ITooltipHost tooltipHost) {
			Show(tooltipHost, null);
		}

		/// <summary>
		/// Has the host show its tooltip for the target, unless it shows it already.
		/// </summary>
		public static void Show(ITooltipHost tooltipHost, object target) {
			if (tooltipHost == host && Equals(target, state)) {
				return;
			}
			Reset();
			host = tooltipHost;
			state = target;
			Update();
		}

		static void Update() {
			if (host != null) {
				host.DisplayTooltip(state);
			}
		}
	}
}

using Tooltips;

namespace App.Layouts {
	/// <summary>
	/// The one tooltip host showing a tooltip, and what for: a new host hides the tooltip of the
	/// one before it.
	/// </summary>
	static class LayoutState {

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

		public static void SetLayout(ITooltipHost a) {
			SetLayoutWithState(a, null);
		}

		/// <summary>
		/// Has the host show its tooltip for the target, unless it shows it already.
		/// </summary>
		public static void SetLayoutWithState(ITooltipHost a, object b) {
			if (a == host && Equals(b, state)) {
				return;
			}
			Reset();
			host = a;
			state = b;
			Update();
		}

		static void Update() {
			if (host != null) {
				host.DisplayTooltip(state);
			}
		}
	}
}

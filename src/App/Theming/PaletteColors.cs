/*
 * Stores thirty colors in numbered slots, each a private System.Drawing.Color field with its own
 * get and set method. Nothing ties the slots together: each method touches one field, none
 * validates, converts or defaults a value, and no call order is required, so any slot can be read
 * before it is set. No event or callback runs when a slot changes.
 */
namespace App.Theming
{
    internal class PaletteColors
    {
		/// <summary>
		/// Each slot starts as default(Color), which equals Color.Empty: IsEmpty is true and all
		/// four ARGB components are 0, so an unset slot is fully transparent rather than black.
		/// </summary>
		private System.Drawing.Color colorSlot01;
		private System.Drawing.Color colorSlot02;
		private System.Drawing.Color colorSlot03;
		private System.Drawing.Color colorSlot04;
		private System.Drawing.Color colorSlot05;
		private System.Drawing.Color colorSlot06;
		private System.Drawing.Color colorSlot07;
		private System.Drawing.Color colorSlot08;
		private System.Drawing.Color colorSlot09;
		private System.Drawing.Color colorSlot10;
		private System.Drawing.Color colorSlot11;
		/// <summary>
		/// The slots are separate fields rather than an array, so code that walks them by number,
		/// such as slot 12 then slot 13, has to call each named method in turn.
		/// </summary>
		private System.Drawing.Color colorSlot12;
		private System.Drawing.Color colorSlot13;
		private System.Drawing.Color colorSlot14;
		private System.Drawing.Color colorSlot15;
		private System.Drawing.Color colorSlot16;
		private System.Drawing.Color colorSlot17;
		private System.Drawing.Color colorSlot18;
		private System.Drawing.Color colorSlot19;
		private System.Drawing.Color colorSlot20;
		private System.Drawing.Color colorSlot21;
		private System.Drawing.Color colorSlot22;
		private System.Drawing.Color colorSlot23;
		private System.Drawing.Color colorSlot24;
		private System.Drawing.Color colorSlot25;
		private System.Drawing.Color colorSlot26;
		private System.Drawing.Color colorSlot27;
		private System.Drawing.Color colorSlot28;
		private System.Drawing.Color colorSlot29;
		private System.Drawing.Color colorSlot30;

		/// <summary>
		/// Color is a struct, so the value returned is a copy; changing the slot takes a call to
		/// SetColorSlot01.
		/// </summary>
		public System.Drawing.Color GetColorSlot01()
		{
			return colorSlot01;
		}
		/// <summary>
		/// Any Color is stored as given, including Color.Empty or a partly transparent one; no
		/// check limits the alpha or any other component.
		/// </summary>
		public void SetColorSlot01(System.Drawing.Color value)
		{
			colorSlot01 = value;
		}

		public System.Drawing.Color GetColorSlot02()
		{
			return colorSlot02;
		}
		public void SetColorSlot02(System.Drawing.Color value)
		{
			colorSlot02 = value;
		}

		public System.Drawing.Color GetColorSlot03()
		{
			return colorSlot03;
		}
		public void SetColorSlot03(System.Drawing.Color value)
		{
			colorSlot03 = value;
		}

		public System.Drawing.Color GetColorSlot04()
		{
			return colorSlot04;
		}
		public void SetColorSlot04(System.Drawing.Color value)
		{
			colorSlot04 = value;
		}

		/// <summary>
		/// Each pair is tied to its field only by its number: GetColorSlot05 and SetColorSlot05
		/// both use colorSlot05, so a copied pair must have all three numbers changed.
		/// </summary>
		public System.Drawing.Color GetColorSlot05()
		{
			return colorSlot05;
		}
		public void SetColorSlot05(System.Drawing.Color value)
		{
			colorSlot05 = value;
		}

		public System.Drawing.Color GetColorSlot06()
		{
			return colorSlot06;
		}
		public void SetColorSlot06(System.Drawing.Color value)
		{
			colorSlot06 = value;
		}

		public System.Drawing.Color GetColorSlot07()
		{
			return colorSlot07;
		}
		public void SetColorSlot07(System.Drawing.Color value)
		{
			colorSlot07 = value;
		}

		public System.Drawing.Color GetColorSlot08()
		{
			return colorSlot08;
		}
		public void SetColorSlot08(System.Drawing.Color value)
		{
			colorSlot08 = value;
		}

		public System.Drawing.Color GetColorSlot09()
		{
			return colorSlot09;
		}
		/// <summary>
		/// Color equality compares more than ARGB: storing Color.Red here and later comparing it
		/// with == against Color.FromArgb(255, 0, 0) gives false even though the components match.
		/// </summary>
		public void SetColorSlot09(System.Drawing.Color value)
		{
			colorSlot09 = value;
		}

		public System.Drawing.Color GetColorSlot10()
		{
			return colorSlot10;
		}
		public void SetColorSlot10(System.Drawing.Color value)
		{
			colorSlot10 = value;
		}

		public System.Drawing.Color GetColorSlot11()
		{
			return colorSlot11;
		}
		public void SetColorSlot11(System.Drawing.Color value)
		{
			colorSlot11 = value;
		}

		public System.Drawing.Color GetColorSlot12()
		{
			return colorSlot12;
		}
		public void SetColorSlot12(System.Drawing.Color value)
		{
			colorSlot12 = value;
		}

		public System.Drawing.Color GetColorSlot13()
		{
			return colorSlot13;
		}
		public void SetColorSlot13(System.Drawing.Color value)
		{
			colorSlot13 = value;
		}

		public System.Drawing.Color GetColorSlot14()
		{
			return colorSlot14;
		}
		public void SetColorSlot14(System.Drawing.Color value)
		{
			colorSlot14 = value;
		}

		public System.Drawing.Color GetColorSlot15()
		{
			return colorSlot15;
		}
		public void SetColorSlot15(System.Drawing.Color value)
		{
			colorSlot15 = value;
		}

		public System.Drawing.Color GetColorSlot16()
		{
			return colorSlot16;
		}
		public void SetColorSlot16(System.Drawing.Color value)
		{
			colorSlot16 = value;
		}

		public System.Drawing.Color GetColorSlot17()
		{
			return colorSlot17;
		}
		public void SetColorSlot17(System.Drawing.Color value)
		{
			colorSlot17 = value;
		}

		public System.Drawing.Color GetColorSlot18()
		{
			return colorSlot18;
		}
		public void SetColorSlot18(System.Drawing.Color value)
		{
			colorSlot18 = value;
		}

		public System.Drawing.Color GetColorSlot19()
		{
			return colorSlot19;
		}
		public void SetColorSlot19(System.Drawing.Color value)
		{
			colorSlot19 = value;
		}

		public System.Drawing.Color GetColorSlot20()
		{
			return colorSlot20;
		}
		public void SetColorSlot20(System.Drawing.Color value)
		{
			colorSlot20 = value;
		}

		public System.Drawing.Color GetColorSlot21()
		{
			return colorSlot21;
		}
		/// <summary>
		/// A set overwrites the previous color and keeps no record of it, so restoring an earlier
		/// palette requires the caller to have read and kept the old values first.
		/// </summary>
		public void SetColorSlot21(System.Drawing.Color value)
		{
			colorSlot21 = value;
		}

		public System.Drawing.Color GetColorSlot22()
		{
			return colorSlot22;
		}
		public void SetColorSlot22(System.Drawing.Color value)
		{
			colorSlot22 = value;
		}

		public System.Drawing.Color GetColorSlot23()
		{
			return colorSlot23;
		}
		public void SetColorSlot23(System.Drawing.Color value)
		{
			colorSlot23 = value;
		}

		public System.Drawing.Color GetColorSlot24()
		{
			return colorSlot24;
		}
		public void SetColorSlot24(System.Drawing.Color value)
		{
			colorSlot24 = value;
		}

		public System.Drawing.Color GetColorSlot25()
		{
			return colorSlot25;
		}
		public void SetColorSlot25(System.Drawing.Color value)
		{
			colorSlot25 = value;
		}

		public System.Drawing.Color GetColorSlot26()
		{
			return colorSlot26;
		}
		public void SetColorSlot26(System.Drawing.Color value)
		{
			colorSlot26 = value;
		}

		public System.Drawing.Color GetColorSlot27()
		{
			return colorSlot27;
		}
		public void SetColorSlot27(System.Drawing.Color value)
		{
			colorSlot27 = value;
		}

		public System.Drawing.Color GetColorSlot28()
		{
			return colorSlot28;
		}
		public void SetColorSlot28(System.Drawing.Color value)
		{
			colorSlot28 = value;
		}

		public System.Drawing.Color GetColorSlot29()
		{
			return colorSlot29;
		}
		public void SetColorSlot29(System.Drawing.Color value)
		{
			colorSlot29 = value;
		}

		/// <summary>
		/// Slot 30 is the last; adding a slot 31 requires a new field and a new method pair, since
		/// nothing here counts the slots at run time.
		/// </summary>
		public System.Drawing.Color GetColorSlot30()
		{
			return colorSlot30;
		}
		public void SetColorSlot30(System.Drawing.Color value)
		{
			colorSlot30 = value;
		}

    }
}

/*
 * A rectangle kept as the float positions of its four edges.
 */
namespace App.Geometry {
	struct FloatRect {

		public float Left;

		public float Top;

		public float Right;

		public float Bottom;
	}
}

/*
 * Names three plane-triangle results, front, back and split, numbered 0 to 2 in order.
 */
namespace DranoRia.MuffinSlicer {
	public enum PlaneTriResult {
		PTR_FRONT,
		PTR_BACK,
		PTR_SPLIT
	}
}

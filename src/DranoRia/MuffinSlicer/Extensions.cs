/*
 * Vector3 extensions where Average divides Sum by Count.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace DranoRia.MuffinSlicer {
	public static class Extensions {
		
		public static Vector3 Sum(this IEnumerable<Vector3> set) {
			var sum = Vector3.zero;
			foreach (var vec in set) { sum += vec; }
			return sum;
		}
		
		public static Vector3 Average(this ICollection<Vector3> set) {
			// An empty collection divides zero by zero, so every component comes back NaN.
			return set.Sum() / (float) set.Count;
		}
	}
}

// Replacement for uTools' uTweenPosition: tweens transform.localPosition.
using UnityEngine;

namespace uTools {
	public class uTweenPosition : uTweener {
		public Vector3 from = Vector3.zero;
		public Vector3 to = Vector3.zero;

		protected override void Apply (float t) {
			transform.localPosition = Lerp(from, to, t);
		}
	}
}

// Replacement for uTools' uTweenScale: tweens transform.localScale.
using UnityEngine;

namespace uTools {
	public class uTweenScale : uTweener {
		public Vector3 from = Vector3.zero;
		public Vector3 to = Vector3.one;

		protected override void Apply (float t) {
			transform.localScale = Lerp(from, to, t);
		}
	}
}

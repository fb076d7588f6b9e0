// Replacement for uTools' uTweenColor: tweens the color of the Image on its object.
using UnityEngine;
using UnityEngine.UI;

namespace uTools {
	public class uTweenColor : uTweener {
		public Color from = Color.white;
		public Color to = Color.white;

		protected override void Apply (float t) {
			GetComponent<Image>().color = new Color(
				from.r + (to.r - from.r) * t,
				from.g + (to.g - from.g) * t,
				from.b + (to.b - from.b) * t,
				from.a + (to.a - from.a) * t);
		}
	}
}

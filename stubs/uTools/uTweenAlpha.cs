// Replacement for uTools' uTweenAlpha: tweens the alpha of the Image on its object.
using UnityEngine;
using UnityEngine.UI;

namespace uTools {
	public class uTweenAlpha : uTweener {
		public float from = 0f;
		public float to = 1f;

		protected override void Apply (float t) {
			float alpha = from + (to - from) * t;
			Image image = GetComponent<Image>();
			Color c = image.color;
			c.a = alpha;
			image.color = c;
		}
	}
}

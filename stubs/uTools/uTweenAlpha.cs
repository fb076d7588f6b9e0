// Replacement for uTools' uTweenAlpha: tweens the alpha of the Image (else the Text) on its object.
using UnityEngine;
using UnityEngine.UI;

namespace uTools {
	public class uTweenAlpha : uTweener {
		public float from = 0f;
		public float to = 1f;

		protected override void Apply (float t) {
			float alpha = from + (to - from) * t;
			Image image = GetComponent<Image>();
			if (image != null) {
				Color c = image.color;
				c.a = alpha;
				image.color = c;
				return;
			}
			Text text = GetComponent<Text>();
			if (text != null) {
				Color c = text.color;
				c.a = alpha;
				text.color = c;
			}
		}
	}
}

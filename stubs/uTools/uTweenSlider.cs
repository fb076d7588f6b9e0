// Replacement for uTools' uTweenSlider: tweens the value of the Slider on its object.
using UnityEngine;
using UnityEngine.UI;

namespace uTools {
	public class uTweenSlider : uTweener {
		public float from = 0f;
		public float to = 1f;

		protected override void Apply (float t) {
			GetComponent<Slider>().value = from + (to - from) * t;
		}
	}
}

// Replacement for the uTools tween library (uTweener base, EaseType, PlayDirection): own code written from the
// game's callers. A tween keeps a factor from 0 (from) to 1 (to) that Update moves by Time.deltaTime / duration in
// the direction of the last Play, eased by easeType; the subclasses apply the eased value to their target.
using UnityEngine;

namespace uTools {
	public enum EaseType {
		linear,
		easeOutBounce,
		easeOutBack,
		easeInOutBack,
	}

	public enum PlayDirection {
		Forward,
		Reverse,
	}

	public abstract class uTweener : MonoBehaviour {
		public float duration = 1f;
		public EaseType easeType = EaseType.linear;

		float factor;
		// Reverse, so that the first Toggle plays forward from the state set in the scene.
		PlayDirection direction = PlayDirection.Reverse;
		bool playing;

		public void Play () {
			Play(PlayDirection.Forward);
		}

		public void Play (PlayDirection playDirection) {
			direction = playDirection;
			playing = true;
		}

		/// Plays the other way than the last time.
		public void Toggle () {
			Play(direction == PlayDirection.Forward ? PlayDirection.Reverse : PlayDirection.Forward);
		}

		/// Stops and goes back to the start (factor 0); the target keeps its value until the next Play.
		public void Reset () {
			factor = 0f;
			direction = PlayDirection.Reverse;
			playing = false;
		}

		public void Update () {
			if (!playing) {
				return;
			}
			float step = duration > 0f ? Time.deltaTime / duration : 1f;
			factor += direction == PlayDirection.Forward ? step : -step;
			if (factor >= 1f) {
				factor = 1f;
				playing = false;
			} else if (factor <= 0f) {
				factor = 0f;
				playing = false;
			}
			Apply(Ease(easeType, factor));
		}

		/// Sets the target to the value at t (0 = from, 1 = to; the back and bounce eases may leave 0..1).
		protected abstract void Apply (float t);

		static float Ease (EaseType type, float t) {
			switch (type) {
			case EaseType.easeOutBounce:
				return OutBounce(t);
			case EaseType.easeOutBack: {
				const float s = 1.70158f;
				float u = t - 1f;
				return u * u * ((s + 1f) * u + s) + 1f;
			}
			case EaseType.easeInOutBack: {
				const float s = 1.70158f * 1.525f;
				float u = t * 2f;
				if (u < 1f) {
					return 0.5f * (u * u * ((s + 1f) * u - s));
				}
				u -= 2f;
				return 0.5f * (u * u * ((s + 1f) * u + s) + 2f);
			}
			default:
				return t;
			}
		}

		static float OutBounce (float t) {
			const float n = 7.5625f;
			const float d = 2.75f;
			if (t < 1f / d) {
				return n * t * t;
			}
			if (t < 2f / d) {
				t -= 1.5f / d;
				return n * t * t + 0.75f;
			}
			if (t < 2.5f / d) {
				t -= 2.25f / d;
				return n * t * t + 0.9375f;
			}
			t -= 2.625f / d;
			return n * t * t + 0.984375f;
		}

		protected static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}
}

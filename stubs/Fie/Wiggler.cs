// Replacement for Fie.Utility.Wiggler: shakes a transform's localPosition around the position it had when the shake
// began, wiggleCount swings within ±range over totalTime (fading out), then puts it back. Own code written from the
// callers (DamageManager's camera shake, Animation.Shake/ShakeStop).
using System;
using UnityEngine;

namespace Fie.Utility {
	public class Wiggler {
		Transform target;
		Vector3 restPosition;
		float totalTime;
		int wiggleCount;
		Vector3 range;
		float elapsed;
		bool wiggling;

		public Wiggler (Transform target) {
			this.target = target;
		}

		/// Starts a shake; a shake started while one runs keeps the first rest position.
		/// Initialize(0, 0, Vector3.zero) stops at once and puts the transform back.
		public void Initialize (float totalTime, int wiggleCount, Vector3 range) {
			if (!wiggling) {
				restPosition = target.localPosition;
			}
			this.totalTime = totalTime;
			this.wiggleCount = wiggleCount;
			this.range = range;
			elapsed = 0f;
			wiggling = true;
			if (totalTime <= 0f || wiggleCount <= 0) {
				Rest();
			}
		}

		public void UpdateWiggler (float deltaTime) {
			if (!wiggling) {
				return;
			}
			elapsed += deltaTime;
			if (elapsed >= totalTime) {
				Rest();
				return;
			}
			float p = elapsed / totalTime;
			// Each wiggle is one swing to a side; y swings at a quarter phase from x so the shake is not a line.
			float angle = (float)Math.PI * wiggleCount * p;
			float fade = 1f - p;
			target.localPosition = new Vector3(
				restPosition.x + range.x * (float)Math.Sin(angle) * fade,
				restPosition.y + range.y * (float)Math.Sin(angle + Math.PI / 2) * fade,
				restPosition.z + range.z * (float)Math.Sin(angle) * fade);
		}

		void Rest () {
			target.localPosition = restPosition;
			wiggling = false;
		}
	}
}

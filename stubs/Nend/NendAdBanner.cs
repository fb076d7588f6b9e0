// Stand-in for the nend ad SDK's banner (NendUnityPlugin.AD.NendAdBanner), a component on the banner prefabs:
// prints what it is asked and keeps whether it is shown.
using UnityEngine;

namespace NendUnityPlugin.AD {
	public class NendAdBanner : MonoBehaviour {
		// Test hook: true between Show and Hide.
		public bool isShown;

		// A banner placed in a scene loads and shows itself, as the SDK's automatic display does.
		void Start () {
			Show();
		}

		public void Show () {
			isShown = true;
			Debug.Log("[nend] banner show " + name);
		}

		public void Hide () {
			isShown = false;
			Debug.Log("[nend] banner hide " + name);
		}

		public void Pause () {
			Debug.Log("[nend] banner pause " + name);
		}

		public void Resume () {
			Debug.Log("[nend] banner resume " + name);
		}
	}
}

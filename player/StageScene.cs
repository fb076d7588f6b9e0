// The stage scene, its prefabs and the data its inspector carried.
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		static void RegisterStage() { }
	}
}

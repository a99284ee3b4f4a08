// Stand-in for the sample cross-platform input (UnitySampleAssets.CrossPlatformInput), not its
// code: the axes are the ones the host set on the engine stand-in's Input.
using UnityEngine;

namespace UnitySampleAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		public static float GetAxisRaw (string name)
		{
			return Input.GetAxisRaw (name);
		}
	}
}

// Replacement for Unity Standard Assets' cross-platform input: buttons come from Input.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		public static bool GetButtonDown(string name)
		{
			return Input.GetButtonDown(name);
		}
	}
}

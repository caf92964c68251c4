// Stands in for the device and renderer parts: a circle-mesh builder that keeps its angle, a vibration counter, and the Hayate namespace.
using UnityEngine;

public class BuildCircleMesh : MonoBehaviour
{
	public float endAngle;
}

public static class VibrationManager
{
	public static int count;

	static VibrationManager() { Player.Resetting += delegate { count = 0; }; }

	public static void Vibrate(long milliseconds) { count++; }
}

namespace Hayate
{
}

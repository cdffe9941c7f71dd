// Stand-ins for the camera's image effects (noise and motion blur): components with the fields
// that TimeMaster and TimeMasterKeyboard set. They draw nothing.
using UnityEngine;

public class NoiseEffect : MonoBehaviour
{
	public static float grainSize = 1;
}

public class MotionBlur : MonoBehaviour
{
	public float _enfoncementGachette;
}

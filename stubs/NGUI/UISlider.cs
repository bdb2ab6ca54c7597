// Stand-in for NGUI's UISlider, written for this project.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	// How full the slider is, 0 to 1.
	public float value;
}

/*
 * Drives a UI slider's value, starting it at zero on Awake.
 */
using UnityEngine;

public class EnergyBar : MonoBehaviour
{

    public UISlider bar;

    private void Awake()
    {
        SetProgress(0f);
    }

	public void SetProgress(float value)
	{
	    bar.value = value;
	}
}

using UnityEngine;

/// <summary>
/// Running in edit mode lets the scene view camera trigger reflection rendering too, not only play
/// mode cameras.
/// </summary>
[ExecuteInEditMode]
public class WaterTile : MonoBehaviour
{
	public PlanarReflection reflection;
    public WaterBase waterBase;

    public WaterTile()
    {
    }

    public void Start()
    {
        AcquireComponents();
    }

    /// <summary>
    /// Fields set in the inspector are kept; only missing ones are looked up, on the parent first
    /// when there is one, else on this object.
    /// </summary>
    void AcquireComponents()
    {
        if (!reflection)
        {
            if (transform.parent)
            {
                reflection = transform.parent.GetComponent<PlanarReflection>();
            }
            else
            {
                reflection = transform.GetComponent<PlanarReflection>();
            }
        }

        if (!waterBase)
        {
            if (transform.parent)
            {
                waterBase = transform.parent.GetComponent<WaterBase>();
            }
            else
            {
                waterBase = transform.GetComponent<WaterBase>();
            }
        }
    }

    // This is called when it's known that the object will be rendered by some
    // camera. We render reflections and do other updates here.
    // Because the script executes in edit mode, reflections for the scene view
    // camera will just work!
    public void OnWillRenderObject()
    {
		// Each component is optional; a tile with neither still renders without error.
		if( reflection)
			reflection.WaterTileBeingRendered(transform, Camera.current);
        if (waterBase)
            waterBase.WaterTileBeingRendered(transform, Camera.current);
    }
}

/*
 * Holds a splash color and radius from Init, tints an attached sprite, and on ApplyColor has the
 * level splash that color around this position.
 */
using UnityEngine;

public class ColorSplash : MonoBehaviour
{
    private ColorKind color;
    private float radius = 5f;

    public void Init(ColorKind color, float radius)
    {
        this.color = color;
        this.radius = radius;

        var spr = GetComponent<SpriteRenderer>();
        if (spr != null)
        {
            spr.color = color.GetColor();
        }
    }

    public void ApplyColor()
    {
        The.level.ApplySplash(color, transform.position, radius);
    }
}

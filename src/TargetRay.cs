using UnityEngine;

/// <summary>
/// The aiming ray under the cannon's emitter: it points along direction and takes the colour of
/// the cannon's current ball.
/// </summary>
public class TargetRay : MonoBehaviour
{
    public Vector2 direction;
    public ColorKind currentColor;

    private void Update()
    {
        transform.LookTo2D(direction);
    }

    public void SetCurrentColor(ColorKind color)
    {
        currentColor = color;
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        if (sprite != null)
        {
            sprite.color = color.GetColor();
        }
    }
}

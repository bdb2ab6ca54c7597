/*
 * Places an end-of-path object, scales it uniformly, turns it away from the last path node, and
 * drives a tongue scale and a closing animation from numeric inputs.
 */
using UnityEngine;

public class FinishHole : MonoBehaviour
{
    public Transform tongue;
    public Animator animator;

	public void SetFactor(float f)
	{
		// Tongue height grows linearly from 0.46 at f=0 to 1.0 at f=1.
		tongue.localScale = new Vector3(1, 0.46f + 0.54f * f, 1);
	}

	public void SetDepth(int mapDepth)
	{
	}

	public void SetPosition(Vector2 position)
	{
		transform.position = position;
        transform.localScale = Vector3.one * 0.7812295f;
	}

	public void SetRotation(PathNode lastNode)
	{
		var vector = (Vector3) (lastNode.position + lastNode.left);
	    // Rotates the object so its up axis points from the node's position plus its left vector
	    // toward this object's position.
	    transform.rotation = Quaternion.FromToRotation(transform.up, transform.position - vector)*
	                         transform.rotation;
	}

	public void SetValue(float value)
	{
        // Values up to 0.9 give 0, and 1.0 or above gives 1. Any value above 0.9, such as 0.95
        // giving 0.5, sets close to true.
        float factor = Mathf.Clamp((value - 0.9f) * 10, 0f, 1f);
        animator.SetBool("close", factor > 0f);
    }
}

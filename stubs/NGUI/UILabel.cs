// Stand-in for NGUI's UILabel, written for this project.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

// Stand-in for the engine's Color (UnityEngine), written for this project.
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's Color, this stub has no arithmetic operators, no Lerp and no conversion to or
	/// from Vector4.
	/// </summary>
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color (float r, float g, float b) : this (r, g, b, 1f)
		{
		}

		public static Color red { get { return new Color (1f, 0f, 0f); } }
		public static Color green { get { return new Color (0f, 1f, 0f); } }
		public static Color blue { get { return new Color (0f, 0f, 1f); } }
		public static Color white { get { return new Color (1f, 1f, 1f); } }
		public static Color yellow { get { return new Color (1f, 0.92f, 0.016f); } }
		public static Color magenta { get { return new Color (1f, 0f, 1f); } }
		public static Color black { get { return new Color (0f, 0f, 0f); } }
		public static Color clear { get { return new Color (0f, 0f, 0f, 0f); } }

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}
}

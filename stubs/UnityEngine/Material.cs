// Stand-in for the engine's Material (UnityEngine), written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		[NonSerialized] internal Renderer owner;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color> ();

		/// <summary>
		/// Unity's Material has no public parameterless constructor, but this stub allows one.
		/// </summary>
		public Material () { }

		public Material (Material source)
		{
			name = source.name + " (Instance)";
			colors = new Dictionary<string, Color> (source.colors);
		}

		public void SetColor (string propertyName, Color color) { colors [propertyName] = color; }

		public Color GetColor (string propertyName)
		{
			Color color;
			colors.TryGetValue (propertyName, out color);
			return color;
		}
	}
}

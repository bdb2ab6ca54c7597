using UnityEngine;


/// <summary>
/// Implemented by path objects whose geometry can be rebuilt on request.
/// </summary>
public interface Ferr2D_IPath
{
	void RecreatePath (bool aFullRebuild);
}

/// <summary>
/// Closed is 0, so an unset fill mode reads as Closed.
/// </summary>
public enum Ferr2DT_FillMode
{
	/// <summary>
	/// In closed mode, the path will be capped off with triangles at the end.
	/// </summary>
	Closed,

	/// <summary>
	/// In skirt mode, the path will be connected to the skirt coord, creating a wall.
	/// </summary>
	Skirt,

	/// <summary>
	/// In none mode, the texture will fill the region, but there will be no connection points.
	/// </summary>
	None,

	/// <summary>
	/// Same as closed, except the winding order of the polygon will be reversed.
	/// </summary>
	InvertedClosed,


	/// <summary>
	/// Draw only the closing polygon. Ignore tri-strip skin entirely. Good for 3d.
	/// </summary>
	FillOnlyClosed,

	/// <summary>
	/// Draw only the Skirt polygon.
	/// </summary>
	FillOnlySkirt
}

public enum Ferr2DT_TerrainDirection
{
	Top = 0,
	Left = 1,
	Right = 2,
	Bottom = 3,
	/// <summary>
	/// None is 100, outside 0–3, so it can't index four-entry direction arrays.
	/// </summary>
	None = 100
}

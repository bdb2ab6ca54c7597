/*
 * Keeps an editable chain of cubic Bezier nodes, measures it, and resamples it into a polyline
 * whose points carry sorting layers and instant flags. GetShiftPosition reads only the resampled
 * arrays. So CalculateDiscretePath, or AlignFerrTerrain with discrete set, must run after node
 * edits and before GetShiftPosition. AddNode and RemoveNode refresh only the curve lengths.
 * AlignFerrTerrain also mirrors the path into a child Ferr2D terrain.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class ZumaPath : MonoBehaviour
{
	public PathNode[] nodes = new PathNode[] {
		new PathNode()
	};

	public float [] lengths = new float[0];

	public float length = 0.0f;

	/// <summary>
	/// There is one entry per sample, and discreteLayers and discreteInstants run parallel to this
	/// array, index for index.
	/// </summary>
	public Vector2[] discreteNodes = new Vector2[0];

	/// <summary>
	/// discreteLengths[i] spans samples i to i+1 and is zero when sample i is instant.
	/// discreteDistances[i] is the total distance from the first sample to sample i, starting at 0.
	/// </summary>
	public float[] discreteLengths = new float[0];

	public float[] discreteDistances = new float[0];

	public int[] discreteLayers = new int[0];

	public bool[] discreteInstants = new bool[0];

	public float discreteLength = 0.0f;

	//discrete step in pixels
	public float discreteStep = 1.0f;

	//per ball speed. Objects that depend on path speed (like path)
	//should multiply this value on their own speed setting.
	public float defaultSpeed = 2.0f;
	public float speed;

	//Ball, that are sucked to hole in storyline mode
	public Ball pushBall;

	//Path is transfered to loss state
	//Battle should be finished
	public bool suckingBack = false;

	public FinishHole finishHole;

	public float lastBallAt = 0.0f;

	/// <summary>
	/// Returns the index of the node nearest pos, or -1 for a null or empty array. The strict
	/// comparison keeps the earlier node on ties.
	/// </summary>
	public int GetClosestSegment (Vector2 pos)
	{
		var closest = -1;
		if (nodes != null) {
			var closestDist = float.MaxValue;
			int count = nodes.Length;
			for (int i = 0; i < count; i++) {
				var node = nodes [i];
				var dist = Vector2.Distance (node.position, pos);
				if (dist < closestDist) {
					closestDist = dist;
					closest = i;
				}
			}
		}
		return closest;
	}

	/// <summary>
	/// Returns whichever of the nodes beside index lies nearer pos, keeping the previous one on
	/// ties. At index 0 only the next node is compared, because prevDist starts at float.MaxValue.
	/// Returns -1 for index -1 or fewer than two nodes.
	/// </summary>
	public int GetClosestNeighbor (int index, Vector2 pos)
	{
		int closestNeighbor = -1;
		if (index == -1 || nodes.Length < 2) {
			return closestNeighbor;
		}
		float prevDist = float.MaxValue;
		if (index > 0) {
			closestNeighbor = index - 1;
			prevDist = Vector2.Distance (nodes [closestNeighbor].position, pos);
		}
		if (index + 1 < nodes.Length) {
			float actDist = Vector2.Distance (nodes [index + 1].position, pos);
			if (actDist < prevDist) {
				closestNeighbor = index + 1;
			}
		}
		return closestNeighbor;
	}

	/// <summary>
	/// Refreshes lengths but not the discrete arrays. An out-of-range index throws from
	/// List.RemoveAt.
	/// </summary>
	public void RemoveNode (int index)
	{
		var list = new List<PathNode> (nodes);
		list.RemoveAt (index);
		nodes = list.ToArray ();

		CalculateLength ();
	}

	public void AddNode (Vector2 pos, int closest, int closestNeighbor)
	{
		// For two adjacent indices, the larger one places the node between them: closest 3 with
		// neighbor 4, or 4 with 3, both insert at 4.
		int insertAt = Math.Max (closest, closestNeighbor);

		var list = new List<PathNode> (nodes);
		var node = new PathNode () { position = pos };
		// A -1 neighbor with closest at the last index appends instead. This is the case for a
		// one-node path, and for an empty one where both are -1.
		if (closestNeighbor == -1 && closest == nodes.Length - 1) {
			list.Add (node);
		} else {
			list.Insert (insertAt, node);
		}
		nodes = list.ToArray ();

		CalculateLength ();
	}

	public void CalculateLength ()
	{
		length = 0.0f;
		lengths = new float[0];

		if (nodes.Length < 2) {
			return;
		}

		var lengthsList = new List<float> ();
		PathNode previous = nodes [0];
		for (int i = 1; i < nodes.Length; i++) {
			var node = nodes [i];
			// Segment i is the cubic from node i-1 to node i, with controls at each node's
			// position plus right or left, so those fields are offsets. It is measured with step
			// 0.1.
			var len = Bezier.CalculateCubicLength2 (
				          previous.position, node.position,
				          previous.position + previous.right, node.position + node.left,
				          0.1f);
			lengthsList.Add (len);
			length += len;

			previous = node;
		}
		lengths = lengthsList.ToArray ();
	}

	/// <summary>
	/// Resamples first when discrete is set, then finds or creates the child Ferr2D path and
	/// terrain and replaces its vertices. The new vertices are either a thinned subset of
	/// discreteNodes or the raw node positions without their handles.
	/// </summary>
	public void AlignFerrTerrain (bool discrete = false, int discreteCount = 4)
	{
		if (discrete) {
			CalculateDiscretePath ();
		}

		var ferrPath = gameObject.GetComponentInChildren<Ferr2D_Path> ();
		var ferrTerrain = gameObject.GetComponentInChildren<Ferr2DT_PathTerrain> ();
		if (ferrPath == null) {
			var ferrPathObj = new GameObject ("Ferr2Path");
			var trans = ferrPathObj.transform;
			trans.parent = transform;
			trans.localScale = Vector3.one;
			trans.localPosition = Vector3.zero;

			ferrPath = ferrPathObj.AddComponent<Ferr2D_Path> ();
			ferrTerrain = ferrPathObj.AddComponent<Ferr2DT_PathTerrain> ();
			ferrTerrain.renderer.sortingOrder = -1;
		}
		ferrPath.gameObject.isStatic = true;

		ferrTerrain.createCollider = false;
		ferrTerrain.splitCorners = false;
		ferrTerrain.smoothPath = true;
		ferrPath.pathVerts.Clear ();
		ferrPath.closed = false;

		var defNodes = new List<Vector2> ();
		if (discrete) {
			int index = 0;
			if (discreteCount == 0) {
				ferrTerrain.smoothPath = true;
				ferrTerrain.splitCount = 1;
			} else {
				ferrTerrain.smoothPath = true;
				ferrTerrain.splitCount = discreteCount * 2;
			}
			foreach (var node in discreteNodes) {
				var first = false;
				var last = false;
				if (index == 0) {
					first = true;
				}
				if (index == discreteNodes.Length - 1) {
					last = true;
				}

				// Keeps the first, the last and every discreteCount-th sample. Ten samples with
				// discreteCount 4 keep indices 0, 4, 8 and 9; discreteCount 0 keeps all of them.
				if (first || last || discreteCount == 0 || index % discreteCount == 0) {
					defNodes.Add (node);
				}

				index++;
			}
		} else {
			ferrTerrain.smoothPath = true;
			ferrTerrain.splitCount = 5;
			foreach (var aNode in nodes) {
				defNodes.Add (aNode.position);
			}
		}

		ferrPath.pathVerts = new List<Vector2> (defNodes.Count);

		int j = 0;
		foreach (var node in defNodes) {
			if (ferrPath.pathVerts.Count <= j) {
				ferrPath.pathVerts.Add (Vector2.one * j);
			}
			ferrPath.pathVerts [j] = new Vector2 (node.x, node.y);
			j++;
		}
		ferrPath.UpdateDependants (true);
	}

	//Create path with predefined node count in each segment
	public void CalculateDiscretePath ()
	{
		if (nodes == null || nodes.Length == 0) {
			return;
		}

		var path = new List<Vector2> ();
		var layers = new List<int> ();
		var instants = new List<bool> ();

		var from = nodes [0];

		int nodesCount = nodes.Length;
		for (int i = 1; i < nodesCount; i++) {
			var to = nodes [i];
			// segmentMult divides the spacing. Chord 3, discreteStep 1 and segmentMult 2 give step
			// 0.5, 7 steps and 7 points from start, leaving the end point to the next segment.
			var step = discreteStep / from.segmentMult;
			// An instant segment adds only its start point, flagged true, so
			// CalculateDiscreteLengths counts its gap to the next node as zero length.
			if (from.instant) {
				path.Add (from.position);
				layers.Add (from.sortingLayer);
				instants.Add (true);
			} else {
				var coords = Bezier.CalculateCubicSegments2 (
					             from.position, to.position,
					             from.position + from.right, to.position + to.left,
					             step, true);
				path.AddRange (coords);

				for (int j = 0; j < coords.Count; j++) {
					layers.Add (from.sortingLayer);
					instants.Add (false);
				}
			}

			from = to;
		}
		// Every segment skipped its end point, so the last node is added once here and is never
		// flagged instant.
		path.Add (from.position);
		layers.Add (from.sortingLayer);
		instants.Add (false);

		discreteNodes = path.ToArray ();
		discreteLayers = layers.ToArray ();
		discreteInstants = instants.ToArray ();

		CalculateDiscreteLengths ();
	}

	//Calculate lengths for path with predefined node count
	private void CalculateDiscreteLengths ()
	{
		discreteLength = 0.0f;
		discreteLengths = new float[0];
		discreteDistances = new float[0];

		if (discreteNodes.Length < 2) {
			return;
		}

		var lengthsList = new List<float> ();
		var distancesList = new List<float> () { 0.0f };

		var prev = discreteNodes [0];
		var prevInstant = discreteInstants [0];
		var discreteNodesCount = discreteNodes.Length;
		for (int i = 1; i < discreteNodesCount; i++) {
			var node = discreteNodes [i];
			var instant = discreteInstants [i];

			var len = prevInstant ? 0.0f : Vector2.Distance (prev, node);
			lengthsList.Add (len);
			discreteLength += len;
			distancesList.Add (discreteLength);

			prev = node;
			prevInstant = instant;
		}

		discreteLengths = lengthsList.ToArray ();
		discreteDistances = distancesList.ToArray ();
	}

	/// <summary>
	/// Maps a segment index and an offset that may overshoot that segment into a point. Overflow
	/// carries into neighboring segments and is clamped at the path's ends. segment must be a valid
	/// index into discreteLengths.
	/// </summary>
	public ShiftInfo GetShiftPosition (int segment, float distance)
	{
		float segmentLength = discreteLengths [segment];
		int segmentCount = discreteLengths.Length - 1;
		//Shift to another segment if distance out of bouns
		if (distance < 0.0f) {
			// Backward: with lengths [2,3,1], segment 2 and distance -4 become segment 1 at -1,
			// then segment 0 at 1.
			while (distance < 0.0f && segment > 0) {
				segment--;
				segmentLength = discreteLengths [segment];
				distance += segmentLength;
			}
		} else {
			// Forward is strict, so an offset equal to the length stays at that segment's end.
			// With lengths [2,3,1], segment 0 and distance 4 become segment 1 at 2.
			while (distance > segmentLength && segment < segmentCount) {
				segment++;
				distance -= segmentLength;
				segmentLength = discreteLengths [segment];
			}
		}

		//calculate desired position
		//and return
		bool begin = false;
		if (segment == 0 && distance <= 0.0f) {
			distance = 0.0f;
			begin = true;
		}

		bool end = false;
		if (segment >= segmentCount && distance >= segmentLength) {
			distance = segmentLength;
			end = true;
		}

		var segmentStart = discreteNodes [segment];
		var segmentEnd = discreteNodes [segment + 1];
		int segmentLayer = discreteLayers [segment];
		// Continuing the example: the position lies 2/3 of the way from sample 1 to sample 2,
		// pathDistance is 2 + 2 = 4, and pathCompletion is 4/6.
		float distanceBalance = distance / segmentLength;
		float pathDistance = discreteDistances [segment] + distance;

		return new ShiftInfo () {
			position = Vector2.Lerp (segmentStart, segmentEnd, distanceBalance),
			segment = segment,
			segmentLength = segmentLength,
			distance = distance,
			pathDistance = pathDistance,
			pathCompletion = pathDistance / discreteLength,
			layer = segmentLayer,
			from = segmentStart,
			to = segmentEnd,
			begin = begin,
			end = end
		};
	}

	internal bool IsCleared ()
	{
		return pushBall == null || (pushBall.metaBall && pushBall.next == null);
	}
}

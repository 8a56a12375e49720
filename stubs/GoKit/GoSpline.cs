// Stand-in for GoKit (prime31 tween library): a path through points for PositionPathTweenProperty.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A path through its nodes, walked at even speed. Segments are straight lines whether or not
/// a curved path was asked for.
/// </summary>
public class GoSpline
{
	private readonly List<Vector3> _nodes;
	private float[] _lengths;

	public GoSpline(List<Vector3> nodes, bool straightPath = false)
	{
		_nodes = new List<Vector3>(nodes);
	}

	/// <summary>Measures the segments; done on first use when not called.</summary>
	public void buildPath()
	{
		_lengths = new float[_nodes.Count];
		for (int i = 1; i < _nodes.Count; i++)
			_lengths[i] = _lengths[i - 1] + Vector3.Distance(_nodes[i - 1], _nodes[i]);
	}

	/// <summary>The point a fraction t (0 to 1) of the way along the path.</summary>
	public Vector3 getPointOnPath(float t)
	{
		if (_lengths == null)
			buildPath();
		float total = _lengths[_lengths.Length - 1];
		if (_nodes.Count == 1 || total <= 0)
			return _nodes[0];
		float distance = Mathf.Clamp01(t) * total;
		int segment = 1;
		while (segment < _nodes.Count - 1 && _lengths[segment] < distance)
			segment++;
		float length = _lengths[segment] - _lengths[segment - 1];
		float along = length > 0 ? (distance - _lengths[segment - 1]) / length : 1;
		return Vector3.Lerp(_nodes[segment - 1], _nodes[segment], along);
	}
}

/*
 * Three play directions with explicit signed values, zero meaning toggle.
 */
using UnityEngine;
using AnimationOrTween;

namespace AnimationOrTween
{
public enum Direction
{
	Reverse = -1,
	Toggle = 0,
	Forward = 1,
}
}

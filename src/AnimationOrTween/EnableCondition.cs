/*
 * Two enable options with implicit values, DoNothing 0 and EnableThenPlay 1.
 */
using UnityEngine;
using AnimationOrTween;

namespace AnimationOrTween
{
public enum EnableCondition
{
	DoNothing,
	EnableThenPlay,
}
}

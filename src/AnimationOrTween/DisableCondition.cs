/*
 * Disable conditions use the same signs: -1 after reverse, 0 never, 1 after forward.
 */
using UnityEngine;
using AnimationOrTween;

namespace AnimationOrTween
{
public enum DisableCondition
{
	DisableAfterReverse = -1,
	DoNotDisable = 0,
	DisableAfterForward = 1,
}
}

/*
 * Fourteen input events, numbered implicitly 0 to 13 in declared order.
 */
using UnityEngine;

namespace AnimationOrTween
{
public enum Trigger
{
	OnClick,
	OnHover,
	OnPress,
	OnHoverTrue,
	OnHoverFalse,
	OnPressTrue,
	OnPressFalse,
	OnActivate,
	OnActivateTrue,
	OnActivateFalse,
	OnDoubleClick,
	OnSelect,
	OnSelectTrue,
	OnSelectFalse,
}
}

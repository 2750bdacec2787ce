using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Type of trigger -- determines what kind of action will start the animation.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Unity stores enums as integers, so reordering these shifts saved Inspector choices.
		/// </summary>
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

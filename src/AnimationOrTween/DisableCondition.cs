using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// What to do with the target when the tween has finished.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The values mirror Direction's signs: -1 reverse, 0 never, 1 forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable		= 0,
		DisableAfterForward = 1,
	}
}

using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Direction on the tweener.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The values are signs: -1 reverse, 1 forward, 0 toggles.
		/// </summary>
		Reverse	= -1,
		Toggle	= 0,
		Forward = 1,
	}
}

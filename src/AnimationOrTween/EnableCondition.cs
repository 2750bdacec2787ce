using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// What to do with the target when the tween has finished.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing is zero, so it is the value of an unset field.
		/// </summary>
		DoNothing				= 0,
		EnableThenPlay			= 1,
	}
}

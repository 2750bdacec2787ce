// Stand-in for the NGUI user-interface library: widgets that hold their text or width, panels,
// NGUITools.AddChild, and tweens that really move the local position or scale. Nothing is drawn.
using UnityEngine;

public static class NGUITools {
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (parent != null) {
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}
}

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UISprite : MonoBehaviour {
	public int width;
}

public class UIPanel : MonoBehaviour { }

public abstract class UITweener : MonoBehaviour {
	public enum Style { Once }

	public float duration = 1;
	public float delay;
	public Style style;
	// The message sent to this object once the tween has finished.
	public string callWhenFinished;
	float elapsed;

	void Update() {
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		float factor = duration > 0 ? (elapsed - delay) / duration : 1;
		Sample(factor < 1 ? factor : 1);
		if (factor < 1) return;
		enabled = false;
		if (!string.IsNullOrEmpty(callWhenFinished)) {
			SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
	}

	protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener {
	public Vector3 from, to;
	protected override void Sample(float factor) { transform.localPosition = from + (to - from) * factor; }
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Sample(float factor) { transform.localScale = from + (to - from) * factor; }
}

using UnityEngine;

/// <summary>
/// Tween the sprite's fill amount.
/// </summary>

[AddComponentMenu("NGUI/Tween/Sprite Fill Amount")]
public class TweenSpriteFillAmount : UITweener
{
	public float from = 1f;
	public float to = 1f;

	Transform mTrans;
	UISprite mWidget;

	/// <summary>
	/// Without a UISprite this reads 0 and ignores writes.
	/// </summary>
	public float FillAmount
	{
		get
		{
			if (mWidget != null) return mWidget.fillAmount;
			return 0f;
		}
		set
		{
			if (mWidget != null) mWidget.fillAmount = value;
		}
	}

	void Awake () { mWidget = GetComponent<UISprite>(); }
	
	/// <summary>
	/// Interpolate and update the fill amount on the target.
	/// </summary>

	protected override void OnUpdate (float factor, bool isFinished) { FillAmount = Mathf.Lerp(from, to, factor); }

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public TweenSpriteFillAmount Begin (GameObject go, float duration, float fillAmount)
	{
		TweenSpriteFillAmount comp = UITweener.Begin<TweenSpriteFillAmount>(go, duration);
		// Starts from the current fill, so a new tween continues from wherever the sprite is.
		comp.from = comp.FillAmount;
		comp.to = fillAmount;

		// A duration of zero or less applies the end value at once and disables the tween.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}

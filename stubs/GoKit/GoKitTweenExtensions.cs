// Stand-in for GoKit (prime31 tween library): one-call tweens on transforms and materials.
using UnityEngine;

/// <summary>Each method builds a tween and hands it to Go, which starts running it.</summary>
public static class GoKitTweenExtensions
{
	public static GoTween positionTo(this Transform self, float duration, Vector3 endValue, bool isRelative = false) =>
		run(self, duration, new PositionTweenProperty(endValue, isRelative));

	public static GoTween localPositionTo(this Transform self, float duration, Vector3 endValue, bool isRelative = false) =>
		run(self, duration, new PositionTweenProperty(endValue, isRelative, true));

	public static GoTween rotationTo(this Transform self, float duration, Vector3 endValue, bool isRelative = false) =>
		run(self, duration, new RotationTweenProperty(endValue, isRelative));

	public static GoTween rotationTo(this Transform self, float duration, Quaternion endValue, bool isRelative = false) =>
		run(self, duration, new RotationTweenProperty(endValue, isRelative));

	public static GoTween localRotationTo(this Transform self, float duration, Vector3 endValue, bool isRelative = false) =>
		run(self, duration, new RotationTweenProperty(endValue, isRelative, true));

	public static GoTween localRotationTo(this Transform self, float duration, Quaternion endValue, bool isRelative = false) =>
		run(self, duration, new RotationTweenProperty(endValue, isRelative, true));

	public static GoTween scaleTo(this Transform self, float duration, float endValue, bool isRelative = false) =>
		scaleTo(self, duration, new Vector3(endValue, endValue, endValue), isRelative);

	public static GoTween scaleTo(this Transform self, float duration, Vector3 endValue, bool isRelative = false) =>
		run(self, duration, new ScaleTweenProperty(endValue, isRelative));

	public static GoTween shake(this Transform self, float duration, Vector3 shakeMagnitude,
		GoShakeType shakeType = GoShakeType.Position, int frequencyMod = 1, bool useLocalProperties = false) =>
		run(self, duration, new ShakeTweenProperty(shakeMagnitude, shakeType, frequencyMod, useLocalProperties));

	/// <summary>Tweens a shader colour of the material ("_Color" by default).</summary>
	public static GoTween colorTo(this Material self, float duration, Color endValue, string colorName = "_Color") =>
		run(self, duration, new ColorTweenProperty(colorName, endValue));

	private static GoTween run(object target, float duration, AbstractTweenProperty property) =>
		Go.to(target, duration, new GoTweenConfig().addTweenProperty(property));
}

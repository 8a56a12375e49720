/*
 * Static helpers that drive sticky-wild effects on a symbol's transform through Go tweens. Each
 * tween helper first kills every tween on that transform, so effects replace each other instead of
 * stacking, and StopEffects performs only that kill step.
 */
using UnityEngine;

public class SymbolAnimator: MonoBehaviour
{
	private const float WILD_LOOP = 2.0f;
	private const float SPIN_TWEEN_DURATION = 360.0f;
	private const float SPIN_REGULAR_DURATION = 0.5f;

	private static System.Action<AbstractGoTween> showCallback;
	
	private static System.Action<AbstractGoTween> hideCallback;


	public static void StickyWildEffect(GameObject sym)
	{
		Go.killAllTweensWithTarget(sym.transform); 
		
		var config = new GoTweenConfig();
		config.setEaseType(GoEaseType.Linear);
		
		// SPIN_TWEEN_DURATION supplies the 360-degree Y angle here; the 0.5 s length comes from
		// SPIN_REGULAR_DURATION, with linear easing.
		var spinAngle = new EulerAnglesTweenProperty(new Vector3(0.0f, SPIN_TWEEN_DURATION, 0.0f), false, false);
		config.addTweenProperty(spinAngle);
		var tween = new GoTween(sym.transform, SPIN_REGULAR_DURATION, config, delegate(AbstractGoTween t) {});
		Go.addTween(tween);
	}

	public static void StickyWildSpinEffect(GameObject sym)
	{
		Go.killAllTweensWithTarget(sym.transform); 
		
		var config = new GoTweenConfig();
		config.setEaseType(GoEaseType.Linear);
		
		// Shakes the position by WILD_LOOP on x and y for 0.5 s.
		var spinAngle = new ShakeTweenProperty(new Vector3(WILD_LOOP, WILD_LOOP, 0.0f), GoShakeType.Position, 1, false);
		config.addTweenProperty(spinAngle);
		var tween = new GoTween(sym.transform, SPIN_REGULAR_DURATION, config, delegate(AbstractGoTween t) {});
		Go.addTween(tween);
	}
	
	public static GameObject AddStickyWildLightEffect(GameObject sym, string resourceRequestTag)
	{
		var lightPrefab = ResourceManager.sharedManager.LoadPrefab(Common.Strings.STICKY_WILD_EFFECT_PREFAB, resourceRequestTag);
		var lightEffect = GameObject.Instantiate(lightPrefab) as GameObject;
		// Parented to the symbol and placed at its position so it moves with it; StopEffects kills
		// tweens only and leaves this object in place.
		lightEffect.transform.parent = sym.transform;
		lightEffect.transform.position = sym.transform.position;				
		
		return lightEffect;
	}
	
	public static void StopEffects(GameObject sym)
	{
		Go.killAllTweensWithTarget(sym.transform); 
	}
}

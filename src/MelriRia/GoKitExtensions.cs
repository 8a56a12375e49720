/*
 * Extension methods that build GoTween objects for fading sprites, materials and text and for
 * moving a transform along a spline, returning each tween to the caller.
 */
using UnityEngine;
using TMPro;

namespace MelriRia
{
	public static class GoKitExtensions
	{
		/// <summary>
		/// Keeps the current RGB and tweens only alpha toward the given value, with SineIn easing.
		/// </summary>
		public static GoTween Fade( this SpriteRenderer target, float duration, float alpha )
		{
			var config = new GoTweenConfig()
				.setEaseType(GoEaseType.SineIn);

			var prop = new ColorTweenProperty( "color", new Color(target.color.r, target.color.g, target.color.b, alpha), false );
			config.addTweenProperty( prop );
			var tween = new GoTween( target, duration, config );
			return tween;
		}
		/// <summary>
		/// Tweens the material's _Color through colorTo with SineIn easing; the target RGB comes
		/// from the renderer's color, not the material's.
		/// </summary>
		public static GoTween FadeUUShader( this SpriteRenderer target, float duration, float alpha )
		{
			var originalColor = target.material.GetColor("_Color");

			Color newColor =  new Color(target.color.r, target.color.g, target.color.b, alpha );
			var tween = target.material.colorTo( duration, newColor,"_Color" );
			tween.easeType = GoEaseType.SineIn;
			return tween;
		}

		/// <summary>
		/// The tk2dSprite and TextMeshPro fades match the SpriteRenderer one except that no ease
		/// type is set on the config.
		/// </summary>
		public static GoTween Fade( this tk2dSprite target, float duration, float alpha )
		{
			var prop = new ColorTweenProperty( "color", new Color(target.color.r, target.color.g, target.color.b, alpha), false );
			var config = new GoTweenConfig().addTweenProperty( prop );
			var tween = new GoTween( target, duration, config );
			return tween;
		}
		public static GoTween Fade( this TextMeshPro target, float duration, float alpha )
		{
			var prop = new ColorTweenProperty( "color", new Color(target.color.r, target.color.g, target.color.b, alpha), false );
			var config = new GoTweenConfig().addTweenProperty( prop );
			var tween = new GoTween( target, duration, config );
			return tween;
		}

		/// <summary>
		/// Moves the transform's position along the given spline over the given duration.
		/// </summary>
		public static GoTween FollowPath( this Transform target, float duration, GoSpline path )
		{
			var prop = new PositionPathTweenProperty( path );
			var config = new GoTweenConfig().addTweenProperty( prop );
			var tween = new GoTween( target, duration, config );
			return tween;
		}
	}
}

/*
 * Plays a compass symbol sequence as a coroutine. The golden star particles start and the needle
 * can scale in; after a short pause the needle spins while the tk2d background and foreground
 * animators alternate between the front and glow clips. After two pulse cycles the needle recoils
 * a little, and the shooting object flies off in the direction set by setSpinAngle, then is
 * destroyed. spinDirection is shared state: it offsets the spin target and also picks the flight
 * vector. Call setSpinAngle before startSymbolAnimation so that both uses agree.
 */
using UnityEngine;
using System.Collections;


public class CompassSymbolAnimationScript : MonoBehaviour {

	public GameObject needle;
	public GameObject objectToShoot;

	public tk2dSpriteAnimator backgroundAnimator;
	public tk2dSpriteAnimator foregroundAnimator;

	public ParticleSystem goldenStarsParticles;

	public string BACK_ANIMATION_CLIP_NAME = "CompassSymbol_Animation_Glow";
	public string FRONT_ANIMATION_CLIP_NAME = "CompassSymbol_Animation_Front";

	public float MOVEMENT_RANGE = 2000.0f;
	public float BACK_MOVEMENT_VALUE = 150.0f;

	public float ANIMATION_PULSE_TIME = 0.5f;
	public float SPIN_ANGLE = 720.0f;

	public float SHOOT_ANIMATION_DURATION = 1.0f;

	public bool needleShouldScaleIn = true;

	public bool needleHasBounceOff;
	public bool resetNeedlePosition;


	//direction used for the needle animation ( used for when SYMBOL_ANIMATION_ON_WHEEL_END is set true, and we need to accout for spin differences )
	private int spinDirection = 0;
	/// <summary>
	/// Time before the shot is 0.1 s plus two cycles of 2 × ANIMATION_PULSE_TIME. With the default
	/// 0.5 that is 2.1 s, just longer than the 2 s needle spin.
	/// </summary>
	public System.Collections.IEnumerator startSymbolAnimation(){


		goldenStarsParticles.Play ();

		startNeedleAnimation ();

		yield return new WaitForSeconds (0.1f);


		startNeedSpinAnimation ();
		startBackgroundAnimation (FRONT_ANIMATION_CLIP_NAME);


		for (int totalPulseTimes = 0; totalPulseTimes < 2; totalPulseTimes++) {
			startForegroundPulseAnimation (FRONT_ANIMATION_CLIP_NAME);

			yield return new WaitForSeconds (ANIMATION_PULSE_TIME);

			startForegroundPulseAnimation (BACK_ANIMATION_CLIP_NAME);

			// The background switches to the glow clip only in the second cycle, so it stays on
			// the front clip for three half-pulses (1.5 s with the defaults).
			if (totalPulseTimes == 1) {
				startBackgroundAnimation (BACK_ANIMATION_CLIP_NAME);
			}
		
			yield return new WaitForSeconds (ANIMATION_PULSE_TIME);
		}

		startNeedleShootAnimation();
	}

	void startNeedleAnimation(){

		if (needleShouldScaleIn) {
			var needleScaleTween = needle.transform.scaleTo (0.1f, Vector3.one);
			Go.addTween (needleScaleTween);
		}
	}

	void startBackgroundAnimation(string clipName){

		if (backgroundAnimator != null) {
			backgroundAnimator.Play (backgroundAnimator.GetClipByName (clipName));
		}
	}

	void startForegroundPulseAnimation(string clipName){

		if (foregroundAnimator != null) {
			foregroundAnimator.Play (foregroundAnimator.GetClipByName (clipName));
		}
	}

	void startNeedSpinAnimation(){

		// This is a relative rotation of -(SPIN_ANGLE + spinDirection) about Z. With 720 and 90,
		// the needle makes two full turns plus 90 degrees, so its final angle matches the flight
		// vector picked later from the same value.
		var tweenSequence = needle.transform.localRotationTo (2.0f, new Vector3 (0, 0, -SPIN_ANGLE - spinDirection), true);

		tweenSequence.easeType = GoEaseType.CubicInOut;
		Go.addTween (tweenSequence);
	}

	void startNeedleShootAnimation(){

		if (objectToShoot == null) {
			objectToShoot = needle;
		}


		float xMovementValue = 0.0f;
		float yMovementValue = 0.0f;

		// Only multiples of 45 from 0 to 315 are mapped. Any other value leaves both components at
		// zero, so the recoil and the flight have no travel.
		switch (spinDirection) {
		case 0:
			xMovementValue = 0f;
			yMovementValue = MOVEMENT_RANGE;
			break;
		case 45:
			xMovementValue = MOVEMENT_RANGE;
			yMovementValue = MOVEMENT_RANGE;
			break;
		case 90:
			xMovementValue = MOVEMENT_RANGE;
			yMovementValue = 0f;
			break;
		case 135:
			xMovementValue = MOVEMENT_RANGE;
			yMovementValue = -MOVEMENT_RANGE;
			break;
		case 180:
			xMovementValue = 0f;
			yMovementValue = -MOVEMENT_RANGE;
			break;
		case 225:
			xMovementValue = -MOVEMENT_RANGE;
			yMovementValue = -MOVEMENT_RANGE;
			break;
		case 270:
			xMovementValue = -MOVEMENT_RANGE;
			yMovementValue = 0f;
			break;
		case 315:
			xMovementValue = -MOVEMENT_RANGE;
			yMovementValue = MOVEMENT_RANGE;
			break;
		default:
			break;
		}

		var spinRotation = new GoTweenChain ();
		goldenStarsParticles.Stop ();
		// The recoil is the flight vector reversed and divided by BACK_MOVEMENT_VALUE. With the
		// defaults at 45 degrees, 2000/150 moves the needle about (-13.3, -13.3) relative to where
		// it is.
		var backMovement = needle.transform.positionTo ( 0.3f, new Vector3 ( -xMovementValue/BACK_MOVEMENT_VALUE, -yMovementValue/BACK_MOVEMENT_VALUE, 0 ), true );
		backMovement.easeType = GoEaseType.ExpoOut;
		var forwardMovement =  objectToShoot.transform.positionTo(SHOOT_ANIMATION_DURATION, new Vector3(xMovementValue, yMovementValue, 0), true);
		// The chain runs its steps in order: recoil, then the optional bounce back, then the
		// flight, then the optional rotation reset.
		var sequence01 = spinRotation.append(backMovement);

		if (needleHasBounceOff) {
			var forwardReturnMotion = needle.transform.positionTo ( 0.1f, new Vector3 ( xMovementValue/BACK_MOVEMENT_VALUE, yMovementValue/BACK_MOVEMENT_VALUE, 0 ), true );
			forwardReturnMotion.easeType = GoEaseType.ExpoOut;
			spinRotation.append (forwardReturnMotion);
		}

		var sequence02 = spinRotation.append(forwardMovement);

		if (resetNeedlePosition) {
			var resetTransform = needle.transform.localRotationTo (1f, new Vector3 (0f, 0f, 0f));
			spinRotation.append (resetTransform);
		}

		// objectToShoot is destroyed when its own flight finishes. When it defaulted to the
		// needle, the needle itself is destroyed.
		forwardMovement.setOnCompleteHandler((tween) => {Destroy(objectToShoot.gameObject); });
		spinRotation.play ();
	}

	/// <summary>
	/// Stores the angle used both as the spin offset and by the direction switch. Only the
	/// multiples of 45 listed there produce movement.
	/// </summary>
	public void setSpinAngle(int degree){
		spinDirection = degree;

	}
}

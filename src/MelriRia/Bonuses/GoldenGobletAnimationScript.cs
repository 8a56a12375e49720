/*
 * Plays the animations and sounds of a three-goblet bonus round. A poison vial drops into a random
 * goblet, the goblets rise and swap places, the queen or the player picks a goblet, and then the
 * score, skull lives and banner sprites are updated. Public coroutines are yielded by a caller in
 * turn, and each one starts GoKit tweens and then waits fixed times close to those tweens'
 * lengths. Several things carry across calls: the lasting banner with its destroy flag, which
 * texture layer of the mirror material is showing, the lives left and the score. Shader values and
 * the score are tweened through public properties that GoKit finds by name, so the string
 * constants must match those property names.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia.Bonuses {

    /// <summary>
    /// Expects a GoldenGobletBonus on the same GameObject, read for the life count, the final win
    /// amount and the end flag.
    /// </summary>
    public class GoldenGobletAnimationScript : MonoBehaviour {

        public Sprite queenTurnSprite, playerTurnSprite, queenWinSprite, playerWinSprite, queenPoisonSprite, playerPoisonSprite;

        public GameObject gameHandlerTextPrefab;

        /// <summary>
        /// Arrays are indexed in parallel: one random index selects a poison position, a goblet and
        /// a cloud position. showQueenTurn and the shuffle assume at least three goblets, and
        /// skullLivesArray needs one entry per starting life.
        /// </summary>
        public GameObject[] skullLivesArray, gobletsArray, poisonPositionsArray, poisonCloudPositions;

        public GameObject poisonVialBody, poisonVialCork, poisonDropPrefab, poisonInstantiationPoint, poisonCloudParticle, purpleCloudParticle;

        public GameObject mirrorQueen, queenBackgroundFrame, gobletContentPrefab, pointsPrefab, scoreTextObject;

        public GameObject endGamePopup, popupStayPosition, popupPopPosition;

        public Sprite mirrorQueenNatural, mirrorQueenHappy, mirrorQueenPick, mirrorQueenAngry;

        public Sprite frameMirrorBlue, frameMirrorGreen, frameGobletBlue, frameGobletGold;

        public AudioClip grapeSound, liftCupSound, openBottleSound, poisonDropSound, skullPoisonSound, smokeShuffleSound;

        private ParticleSystem poisonCloudParticleSystem, purpleCloudParticleSystem;

        // Internal class variables.
        private tk2dSprite mirrorQueenTK2D;

        /// <summary>
        /// Shader uniform names written on the mirror material.
        /// </summary>
        const string DISPLACEMENT_PROPERTY_NAME = "_DisplacementPower";
        const string BLENDING_PROPERTY_NAME     = "_TexBlend";

        /// <summary>
        /// Names of this class's C# properties below, which GoKit tween properties look up by name.
        /// Renaming either property without changing these strings breaks the queen transition
        /// tweens.
        /// </summary>
        private const string DISPLACEMENT_PROPERTY = "displacementProperty";
        private const string BLENDING_PROPERTY     = "blendingProperty";

        private const string MAIN_TEXTURE_PROPERTY_NAME   = "_MainTex";
        private const string SECONDARY_TEXTURE_PROPERTY_NAME = "_Tex2";
    
        /// <summary>
        /// Sprite names passed to tk2dSprite.SetSprite, so they must exist in the content prefab's
        /// sprite collection.
        /// </summary>
        private const string goldSpriteName   = "goblet_content_gold";
        private const string silverSpriteName = "goblet_content_silver";
        private const string skullSpriteName  = "goblet_content_skull";

        private float displacementPropertyFloat = 0.0f, blendingPropertyFloat = 0.0f;

        private Material materialHolder;

        /// <summary>
        /// Chooses which texture layer receives the next queen image. It starts true in Awake and
        /// flips on every switchQueenPicture call.
        /// </summary>
        private bool isQueenTransitioningToShowQueenTurn;

        private SpriteRenderer frameTextureHolder;

        private int scoreAmount = 0;
        /// <summary>
        /// Copied from GoldenGobletBonus.numberOfLives in Awake and decremented on each losing
        /// player pick. It is also used as the index of the next skull to remove.
        /// </summary>
        private int numberOfSkullLivesLeft;

        private TMPro.TextMeshPro scoreTextHolder;
        /// <summary>
        /// Set by startPlayerTurn and read in the player branch of runGobletChosenRoutine for the
        /// sprite choice and the points display.
        /// </summary>
        private int winAmountThisTurn;
        /// <summary>
        /// The banner that stays on screen after a popTextAnimation call with shouldTextRemain set.
        /// destroyCurrentTextHolder removes it only once canDestroyCurrentTextHolder is true again.
        /// </summary>
        private GameObject currentTextHolder;
        private bool canDestroyCurrentTextHolder = false;

        private void Awake() {
            // Lives come from the sibling bonus component, so that component must already carry
            // its value when Awake runs.
            numberOfSkullLivesLeft = GetComponent<GoldenGobletBonus>().numberOfLives;

            scoreTextHolder = scoreTextObject.GetComponent<TMPro.TextMeshPro>();
            scoreAmount = 0;

            frameTextureHolder = queenBackgroundFrame.GetComponent<SpriteRenderer>();
            isQueenTransitioningToShowQueenTurn = true;

            // Renderer.material returns this renderer's own material instance, so the shader
            // values set later affect only the mirror queen.
            materialHolder = mirrorQueen.GetComponent<SpriteRenderer> ().material;
            mirrorQueenTK2D = mirrorQueen.GetComponent<tk2dSprite>();

            poisonCloudParticleSystem = poisonCloudParticle.GetComponent<ParticleSystem>();
            purpleCloudParticleSystem = purpleCloudParticle.GetComponent<ParticleSystem>();
        }

        /// <summary>
        /// Moves the vial to a random spot, opens it, drops a poison droplet onto the goblet at the
        /// same index, closes the vial and shrinks it to zero scale. The fixed waits are set to
        /// match the tween lengths, so a caller that yields on this resumes after the whole
        /// sequence, about 1.58 seconds in total.
        /// </summary>
        public IEnumerator playPoisonVialAnimationRoutine() {
            // Random.Range with ints excludes the upper bound, giving an index from 0 to Length -
            // 1. The same index is used for gobletsArray and poisonCloudPositions.
            int randomIndex = Random.Range (0, poisonPositionsArray.Length);
                
            poisonVialBody.transform.parent.transform.position = poisonPositionsArray[randomIndex].transform.position;

            // Stored before any tween so the close step can put the body back by local position,
            // whatever relative moves happened in between.
            Vector3 originalPositionOfVialBody = poisonVialBody.transform.localPosition;

            GoTween scaleVialUp   = poisonVialBody.transform.parent.transform.scaleTo (0.125f, new Vector3 (1.2f, 1.2f, 1f));
            GoTween scaleVialDown = poisonVialBody.transform.parent.transform.scaleTo (0.05f, new Vector3 (1.0f, 1.0f, 1f));

            GoTween rotateVialBodyUp   = poisonVialBody.transform.rotationTo (0.15f, Quaternion.Euler(0.0f, 0.0f, -105.0f), true);
            GoTween displaceVialBodyUp = poisonVialBody.transform.positionTo (0.15f, new Vector3 (20.0f, 0.0f, 0.0f), true);

            GoTween displaceVialCapUp = poisonVialCork.transform.positionTo (0.15f, new Vector3(150.0f, -40.0f, 0.0f), true);
            GoTween rotateVialCapUp   = poisonVialCork.transform.rotationTo (0.15f, Quaternion.Euler (0.0f, 0.0f, -45.0f), true);

            // Everything inserted at time 0 in a flow runs together, while the chain runs its
            // parts in order: pop up, settle, pause 0.2 s, then tilt and uncork.
            GoTweenFlow bottleOpenFlow = new GoTweenFlow ();
            bottleOpenFlow.insert (0.0f, rotateVialBodyUp);
            bottleOpenFlow.insert (0.0f, displaceVialCapUp);
            bottleOpenFlow.insert (0.0f, rotateVialCapUp);
            bottleOpenFlow.insert (0.0f, displaceVialBodyUp);
            
            GoTweenChain bottleOpenChain = new GoTweenChain ();
            bottleOpenChain.append (scaleVialUp);
            bottleOpenChain.append (scaleVialDown);
            bottleOpenChain.appendDelay (0.2f);
            bottleOpenChain.append (bottleOpenFlow);
            bottleOpenChain.play ();

            SoundManager.sharedManager().playEffect(openBottleSound);

            // 0.125 + 0.05 + 0.2 + 0.15 for the chain, plus a small margin.
            yield return new WaitForSeconds (0.55f);

            GoTween displaceVialBodyToCenter2 = poisonVialBody.transform.positionTo (0.15f, new Vector3 (20.0f, 0.0f, 0.0f), true);
            Go.addTween (displaceVialBodyToCenter2);

            yield return new WaitForSeconds (0.15f);

            // Recorded after the second 20-unit shift. The later tween back to this point, with
            // its completion handler, holds the vial at this world position while the drop falls.
            Vector3 originalPositionVial = poisonVialBody.transform.position;

            GameObject poisonDropReference = (GameObject) Object.Instantiate (poisonDropPrefab, poisonInstantiationPoint.transform.position, Quaternion.identity);
            // Keeps the droplet's own z and takes only x and y from the target goblet, so its
            // depth does not change while it moves.
            Vector3 position2Move = new Vector3 (gobletsArray [randomIndex].transform.position.x, gobletsArray [randomIndex].transform.position.y, poisonDropReference.transform.position.z);

            GoTween moveDropTween = poisonDropReference.transform.positionTo (0.175f, position2Move);
            // The sound, the cloud burst at the matching cloud position and the droplet's removal
            // happen only when the droplet reaches the goblet.
            moveDropTween.setOnCompleteHandler((AbstractGoTween tweenRef) => {                
                SoundManager.sharedManager().playEffect(poisonDropSound);

                poisonCloudParticle.transform.position = poisonCloudPositions[randomIndex].transform.position;
                poisonCloudParticleSystem.Play();
                Destroy (poisonDropReference, 0.5f);
            });

            GoTween displaceVialBodyToOriginal = poisonVialBody.transform.positionTo (0.15f, originalPositionVial);
            displaceVialBodyToOriginal.setOnCompleteHandler((AbstractGoTween tweenRef) => {
                poisonVialBody.transform.position = originalPositionVial;
            });
            Go.addTween(displaceVialBodyToOriginal);
            Go.addTween (moveDropTween);

            yield return new WaitForSeconds (0.175f);

            // A relative +105 degrees cancels the -105 opening tilt. The cork's -150, 40 and +45
            // likewise undo its earlier relative moves.
            GoTween rotateVialBodyDown   = poisonVialBody.transform.rotationTo (0.15f, Quaternion.Euler(0.0f, 0.0f, 105.0f), true);
            GoTween displaceVialBodyDown = poisonVialBody.transform.localPositionTo (0.15f, originalPositionOfVialBody);

            GoTween displaceVialCapDown = poisonVialCork.transform.positionTo (0.15f, new Vector3(-150.0f, 40.0f, 0.0f), true);
            GoTween rotateVialCapDown   = poisonVialCork.transform.rotationTo (0.15f, Quaternion.Euler (0.0f, 0.0f, 45.0f), true);

            GoTweenFlow bottleCloseFlow = new GoTweenFlow ();
            bottleCloseFlow.insert (0.0f, rotateVialBodyDown);
            bottleCloseFlow.insert (0.0f, displaceVialBodyDown);
            bottleCloseFlow.insert (0.0f, displaceVialCapDown);
            bottleCloseFlow.insert (0.0f, rotateVialCapDown);

            bottleCloseFlow.play ();

            yield return new WaitForSeconds (0.5f);

            // Both scale tweens are added at once. The vial ends at zero scale and stays hidden
            // until something rescales its parent.
            GoTween vialBodyScaleUp   = poisonVialBody.transform.parent.transform.scaleTo (0.05f, new Vector3 (1.2f, 1.2f, 1f));
            GoTween vialBodyScaleDown = poisonVialBody.transform.parent.transform.scaleTo (0.125f, new Vector3 (0.0f, 0.0f, 0.0f));

            Go.addTween (vialBodyScaleUp);
            Go.addTween (vialBodyScaleDown);

            yield return new WaitForSeconds (0.2f);
        }

        /// <summary>
        /// Raises the goblets one after another in the order 1, 0, 2, swaps their places three
        /// times, and then stops their rotation and floating.
        /// </summary>
        public IEnumerator playShuffleGobletsAnimationRoutine() {
            tk2dSprite currentGoldletTK2D = gobletsArray [0].GetComponent<tk2dSprite>();

            // The rise is a quarter of goblet 0's half-height. For example, extents.y = 2 gives a
            // 0.5 unit lift.
            Vector3 goletRiseOffsetVectorPos = new Vector3 (0.0f, currentGoldletTK2D.GetBounds ().extents.y / 4.0f, 0.0f);

            // Each rise coroutine is yielded, so the next goblet starts about 0.55 s after the
            // previous one.
            yield return StartCoroutine (runGobletRiseRoutine (gobletsArray [1], goletRiseOffsetVectorPos));
            yield return StartCoroutine (runGobletRiseRoutine (gobletsArray [0], goletRiseOffsetVectorPos));
            yield return StartCoroutine (runGobletRiseRoutine (gobletsArray [2], goletRiseOffsetVectorPos));

            yield return StartCoroutine (shuffleGoblets());

            // These only stop the rotation and float scripts. No position tween is started here.
            runGobletsGoDownRoutine (gobletsArray [1]);
            runGobletsGoDownRoutine (gobletsArray [0]);
            runGobletsGoDownRoutine (gobletsArray [2]);

            yield return new WaitForSeconds (1.0f);
        }

        /// <summary>
        /// Lifts the goblet by a relative offset, starts its rotation 0.15 s in and its floating
        /// 0.4 s later. Both helper coroutines run on this component, and the method returns right
        /// after starting the float without waiting for it.
        /// </summary>
        private IEnumerator runGobletRiseRoutine (GameObject goblet, Vector3 positionToMoveBy) {
            GoTween goGobletTween = goblet.transform.positionTo (0.3f, positionToMoveBy, true);
            Go.addTween (goGobletTween);

            SoundManager.sharedManager().playEffect(liftCupSound);

            yield return new WaitForSeconds (0.15f);

            Coroutine rotateCorotuine = StartCoroutine (goblet.GetComponent<GoldenGobletRotationScript>().startRotationOnThisObject ());
            yield return new WaitForSeconds (0.4f);
            Coroutine floatCoroutine = StartCoroutine (goblet.GetComponent<GoldenGobletFloatingScript>().startFloatationOnThisObject ());
        }

        private void runGobletsGoDownRoutine(GameObject goblet) {
            goblet.GetComponent<GoldenGobletRotationScript>().disableRotation();
            goblet.GetComponent<GoldenGobletFloatingScript>().disableFloatation();
        }

        /// <summary>
        /// All three parent positions are read once, before any movement, so every round moves
        /// between the same three starting spots.
        /// </summary>
        private IEnumerator shuffleGoblets() {
            Vector3 firstPosition  = gobletsArray [2].transform.parent.transform.position;
            Vector3 secondPosition = gobletsArray [1].transform.parent.transform.position;
            Vector3 thirdPosition  = gobletsArray [0].transform.parent.transform.position;

            // Turning the cloud object off and back on runs its activation again on every shuffle.
            purpleCloudParticle.SetActive (false);
            purpleCloudParticle.SetActive (true);

            // Trace with P0, P1, P2 as the starting spots of parents 0, 1 and 2. Round one sends
            // goblet 0 to P2, goblet 1 to P0 and goblet 2 to P1.
            runShuffleAccordingToPositions (firstPosition, thirdPosition, secondPosition);
            SoundManager.sharedManager().playEffect(smokeShuffleSound);
            yield return new WaitForSeconds (0.6f);

            // Round two sends goblet 0 to P1, goblet 1 to P2 and goblet 2 to P0.
            runShuffleAccordingToPositions (secondPosition, firstPosition, thirdPosition);
            SoundManager.sharedManager().playEffect(smokeShuffleSound);
            yield return new WaitForSeconds (0.6f);

            // Round three sends goblet 0 to P0, goblet 1 to P1 and goblet 2 to P2, so the goblets
            // end where they began. Each 0.6 s wait matches the 0.6 s tweens.
            runShuffleAccordingToPositions (thirdPosition, secondPosition, firstPosition);
            SoundManager.sharedManager().playEffect(smokeShuffleSound);
            yield return new WaitForSeconds (0.6f);
        }

        /// <summary>
        /// Moves the parents of goblets 0, 1 and 2 to the first, second and third arguments, all at
        /// the same time with sine easing.
        /// </summary>
        private void runShuffleAccordingToPositions(Vector3 firstPosition, Vector3 secondPosition, Vector3 thirdPosition) {
            GoTween goGobletTweenOne   = gobletsArray [0].transform.parent.transform.positionTo (0.6f, firstPosition);
            GoTween goGobletTweenTwo   = gobletsArray [1].transform.parent.transform.positionTo (0.6f, secondPosition);
            GoTween goGobletTweenThree = gobletsArray [2].transform.parent.transform.positionTo (0.6f, thirdPosition);

            goGobletTweenOne.easeType = GoEaseType.SineInOut;
            goGobletTweenTwo.easeType = GoEaseType.SineInOut;
            goGobletTweenThree.easeType = GoEaseType.SineInOut;

            Go.addTween (goGobletTweenOne);
            Go.addTween (goGobletTweenTwo);
            Go.addTween (goGobletTweenThree);
        }

        /// <summary>
        /// Shows the queen's banner, switches the mirror to the picking image, and has the queen
        /// pick a random goblet.
        /// </summary>
        public IEnumerator showQueenTurn (bool shouldBeWin) {

            bool shouldChooseRandom = false;

            // The outcome depends on shouldBeWin. When it is false, shouldChooseRandom stays
            // false, so the pick uses the gold glow and isWinPick is true. When it is true, a coin
            // flip decides: on 1 the pick uses the blue glow with isWinPick false, and on 0 it is
            // the same as the false case.
            if (shouldBeWin) {
                shouldChooseRandom = Random.Range (0, 2) == 1;
            }

            // With shouldTextRemain true, the banner stays as currentTextHolder until
            // runGobletChosenRoutine removes it.
            yield return StartCoroutine (popTextAnimation (queenTurnSprite, true));
                
            yield return StartCoroutine(switchQueenPicture(mirrorQueenPick, true, frameMirrorBlue));

            // Needs at least three goblets, because the upper bound 3 is excluded.
            int indexOfStartingGoblet = Random.Range (0, 3);

            tk2dSprite goletTK2D = gobletsArray [0].GetComponent<tk2dSprite> ();

            // The offset here is half the half-height. runGobletChosenRoutine halves it again for
            // the lift and doubles it to place the content sprite.
            Vector3 goletRiseOffsetVectorPos = new Vector3 (0.0f, goletTK2D.GetBounds ().extents.y / 2.0f, 0.0f);

            Sprite glowSprite;

            if (shouldChooseRandom) {
                glowSprite = frameGobletBlue;
            } else {
                glowSprite = frameGobletGold;
            }

            yield return StartCoroutine (runGobletChosenRoutine (gobletsArray [indexOfStartingGoblet], goletRiseOffsetVectorPos, glowSprite, !shouldChooseRandom, false));
        }

        /// <summary>
        /// Shared by the queen and the player: it glows and lifts the goblet, spawns a content
        /// sprite above it and raises it, then plays the outcome. In the queen branch the goblet
        /// fades out and the mirror image changes twice. In the player branch the score grows or a
        /// skull life is removed.
        /// </summary>
        private IEnumerator runGobletChosenRoutine (GameObject goblet, Vector3 positionToMoveBy, Sprite glowSpriteToUse, bool isWinPick, bool isPlayerTurn) {
            SpriteRenderer glowSpriteReference = goblet.GetComponentInChildren<GoldenGobletsGobletScript>().glowSprite;
            glowSpriteReference.sprite = glowSpriteToUse;

            // The glow chain fades in, holds 1 s and fades out. It plays only after the 0.15 s
            // wait below, once the lift has started.
            GoTween glowFadeInTween  = glowSpriteReference.Fade (1.0f, 0.75f);
            GoTween glowFadeOutTween = glowSpriteReference.Fade (1.0f, 0.0f);

            GoTweenChain animationChain = new GoTweenChain ();
            animationChain.append (glowFadeInTween);
            animationChain.appendDelay (1.0f);
            animationChain.append (glowFadeOutTween);

            // The goblet rises by half the given offset. With extents.y = 2, the offset is 1 and
            // the lift is 0.5.
            GoTween goGobletTween = goblet.transform.positionTo (0.3f, positionToMoveBy / 2.0f, true);
            Go.addTween (goGobletTween);

            yield return new WaitForSeconds (0.15f);

            animationChain.play ();

            StartCoroutine (goblet.GetComponent<GoldenGobletRotationScript>().startRotationOnThisObject());
            yield return new WaitForSeconds (0.1f);
            StartCoroutine (goblet.GetComponent<GoldenGobletFloatingScript>().startFloatationOnThisObject());

            yield return new WaitForSeconds (0.5f);

            GameObject spriteContentGameObject = Object.Instantiate (gobletContentPrefab);

            // Placed after the 0.75 s of waits, by which time the 0.3 s lift has finished. The y
            // offset is twice the given offset, so 2 units above the goblet in the example, and z
            // is shifted by 0.1.
            spriteContentGameObject.transform.position = new Vector3 (goblet.transform.position.x, 
                goblet.transform.position.y + (positionToMoveBy.y * 2.0f),
                goblet.transform.position.z + 0.1f);

            tk2dSprite spriteContentTK2D = spriteContentGameObject.GetComponent<tk2dSprite> ();

            if (!isPlayerTurn) {
                
                AudioClip clipToUse;

                Sprite frameSpriteToUse, mirrorQueenSpriteToUse, winningSpriteToUse;

                // For the queen, gold or silver is a plain coin flip. A losing pick shows the
                // skull, the green frame and the angry image.
                if (isWinPick) {
                    if (Random.Range (0, 2) == 1) {
                        spriteContentTK2D.SetSprite (goldSpriteName);
                    } else {
                        spriteContentTK2D.SetSprite (silverSpriteName);
                    }

                    // Sound variables.
                    clipToUse = grapeSound;

                    // Queen sprite variables.
                    frameSpriteToUse = frameMirrorBlue;
                    mirrorQueenSpriteToUse = mirrorQueenHappy;
                    winningSpriteToUse = queenWinSprite;
                } else {
                    
                    clipToUse = skullPoisonSound;
                    spriteContentTK2D.SetSprite (skullSpriteName);

                    // Queen sprite variables.
                    frameSpriteToUse = frameMirrorGreen;
                    mirrorQueenSpriteToUse = mirrorQueenAngry;
                    winningSpriteToUse = queenPoisonSprite;


                } 

                // The content sprite rises by the full given offset, 1 unit in the example, as a
                // relative move.
                GoTween spriteMoveTween = spriteContentGameObject.transform.positionTo (0.3f, positionToMoveBy, true);
                Go.addTween (spriteMoveTween);

                SoundManager.sharedManager().playEffect(clipToUse);
                yield return new WaitForSeconds (0.5f);

                // The fade is created now but added only after the 1 s wait. The sprite is
                // destroyed 0.5 s after the fade ends.
                GoTween spriteFadeOutTween = spriteContentTK2D.Fade (2.0f, 0.0f);
                spriteFadeOutTween.setOnCompleteHandler((AbstractGoTween tweenRef) => {
                    Destroy(spriteContentGameObject, 0.5f);
                });

                yield return new WaitForSeconds (1.0f);
                Go.addTween (spriteFadeOutTween);

                // Goblet fade out and destroy
                runGobletsGoDownRoutine(goblet);

                // Removes the queen-turn banner left by showQueenTurn before the outcome banner
                // pops.
                yield return StartCoroutine (destroyCurrentTextHolder (0.15f));

                // Queen Feasting
                yield return StartCoroutine (popTextAnimation(winningSpriteToUse, false));
                // Called after the picking image set in showQueenTurn, so the toggle makes this
                // call replace the main sprite and blend back to 0.
                yield return StartCoroutine(switchQueenPicture(mirrorQueenSpriteToUse, true, frameSpriteToUse));

                // Goblet fade out and destroy
                GoTween gobletFadeOutTween = goblet.GetComponent<tk2dSprite>().Fade(1.0f, 0.0f);
                Go.addTween (gobletFadeOutTween);
                // The collider of the goblet the queen drank from stays disabled until
                // resetAnimations turns it back on.
                goblet.GetComponent<BoxCollider2D> ().enabled = false;

                yield return new WaitForSeconds (1.0f);

                // Queen return to natural
                yield return StartCoroutine (switchQueenPicture(mirrorQueenNatural, false, frameGobletBlue));

            } else {
                
                AudioClip clipToUse;

                Sprite winningSpriteToUse;

                if (isWinPick) {
                    clipToUse = grapeSound;

                    winningSpriteToUse = playerWinSprite;
                    // Gold is shown only when this turn's win is above half of the final win
                    // amount. With finalWinAmount 100 the threshold is 50: a win of 60 shows gold
                    // and a win of 50 shows silver.
                    if (winAmountThisTurn > (gameObject.GetComponent<GoldenGobletBonus> ().finalWinAmount / 2)) {
                        spriteContentTK2D.SetSprite (goldSpriteName);
                    } else {
                        spriteContentTK2D.SetSprite (silverSpriteName);
                    }
                } else {
                    clipToUse = skullPoisonSound;

                    winningSpriteToUse = playerPoisonSprite;
                    spriteContentTK2D.SetSprite (skullSpriteName);
                }

                GoTween spriteMoveTween = spriteContentGameObject.transform.positionTo (0.3f, positionToMoveBy, true);
                Go.addTween (spriteMoveTween);

                SoundManager.sharedManager().playEffect(clipToUse);
                yield return new WaitForSeconds (0.5f);

                GoTween spriteFadeOutTween = spriteContentTK2D.Fade (2.0f, 0.0f);
                spriteFadeOutTween.setOnCompleteHandler((AbstractGoTween tweenRef) => {
                    Destroy(spriteContentGameObject, 0.5f);
                });

                yield return new WaitForSeconds (1.0f);
                Go.addTween (spriteFadeOutTween);

                GameObject currentPointsPackage = null;

                if (isWinPick) {
                    // Moving the points to the score module.
                    currentPointsPackage = (GameObject)Instantiate(pointsPrefab);
                    currentPointsPackage.transform.position = spriteContentTK2D.transform.position;
                    currentPointsPackage.GetComponent<TMPro.TextMeshPro>().text = winAmountThisTurn.ToString();

                    GoTweenConfig scoreIncreaseProperty = new GoTweenConfig();
                    // Relative int tween on the score property. GoKit sets the property each step,
                    // and the setter refreshes the text. For example, a score of 100 with a win of
                    // 40 counts up to 140 over 2 seconds.
                    IntTweenProperty displacementProperty = new IntTweenProperty("score", winAmountThisTurn, true);

                    scoreIncreaseProperty.addTweenProperty(displacementProperty);

                    GoTween scoreIncreaseTween = new GoTween(this, 2.0f, scoreIncreaseProperty, (AbstractGoTween tweenRef) => {
                    });


                    GoTween scaleUpTween     = currentPointsPackage.transform.scaleTo(0.30f, Vector3.one);
                    GoTween displacementTween = currentPointsPackage.transform.positionTo(0.5f, scoreTextObject.transform.position);
                    GoTween scaleDownTween   = currentPointsPackage.transform.scaleTo(0.20f, Vector3.zero);

                    GoTweenFlow scoreIncreaseFlow = new GoTweenFlow();
                    scoreIncreaseFlow.insert(0.0f, scoreIncreaseTween);
                    scoreIncreaseFlow.insert(0.0f, scaleDownTween);

                    displacementTween.easeType = GoEaseType.SineInOut;

                    // The chain scales the number to full size, moves it to the score text, then
                    // counts the score up while the number shrinks. It completes when the 2 s
                    // count ends and destroys the number 0.5 s later.
                    GoTweenChain pointsIncreaseChain = new GoTweenChain();
                    pointsIncreaseChain.append(scaleUpTween);
                    pointsIncreaseChain.append(displacementTween);
                    pointsIncreaseChain.append(scoreIncreaseFlow);

                    pointsIncreaseChain.setOnCompleteHandler ((AbstractGoTween tweenRef) => {
                        Destroy(currentPointsPackage, 0.5f);
                    });

                    pointsIncreaseChain.play();
                } else {
                    // Update lives on skull.
                    numberOfSkullLivesLeft--;

                    // Remove one of the skull lives and play once over.
                    GameObject skullLifeGameObjectToScaleDown = skullLivesArray[numberOfSkullLivesLeft];

                    GoTween shakeSkullTween = skullLifeGameObjectToScaleDown.transform.shake (0.5f, new Vector3 (0.2f, 0.2f, 0.0f), GoShakeType.Position, 1, true);
                    GoTween shakeSkullLifeTween = skullLifeGameObjectToScaleDown.transform.scaleTo (0.5f, Vector3.zero);

                    // The skull shakes first and then shrinks to zero.
                    GoTweenChain skullLifeDisappearChain = new GoTweenChain ();
                    skullLifeDisappearChain.append (shakeSkullTween);
                    skullLifeDisappearChain.append (shakeSkullLifeTween);

                    skullLifeDisappearChain.play ();
                }

                // Goblet fade out and destroy
                runGobletsGoDownRoutine(goblet);

                yield return StartCoroutine(popTextAnimation(winningSpriteToUse, false));

                yield return new WaitForSeconds (1.0f);
            }
        }

        /// <summary>
        /// Setting the score also rewrites the score text. The score tween in
        /// runGobletChosenRoutine goes through this setter.
        /// </summary>
        public int score {
            get {
                return scoreAmount;
            }

            set {
                scoreAmount = value;
                scoreTextHolder.text = scoreAmount.ToString();
            }
        }

        /// <summary>
        /// Restores every goblet's sprite by fading it back in and turns its collider back on, so
        /// goblets the queen emptied can show and be picked again.
        /// </summary>
        public IEnumerator resetAnimations() {
            foreach (GameObject gobletReference in gobletsArray) {
                GoTween fadeInTween = gobletReference.GetComponent<tk2dSprite> ().Fade (0.25f, 1.0f);
                Go.addTween (fadeInTween);
                gobletReference.GetComponent<BoxCollider2D> ().enabled = true;
            }

            yield return new WaitForSeconds (0.25f);
        }

        /// <summary>
        /// Polls once a frame until a lasting banner exists and may be removed, then shrinks it to
        /// zero and destroys it. Unity treats a destroyed object as null, so after one removal this
        /// keeps waiting until popTextAnimation sets a new lasting banner.
        /// </summary>
        IEnumerator destroyCurrentTextHolder(float durationToDestroy) {
            while (true) {
                if (currentTextHolder != null && canDestroyCurrentTextHolder) {
                    GoTween destroyTween = currentTextHolder.transform.scaleTo(durationToDestroy, Vector3.zero);
                    destroyTween.setOnCompleteHandler((AbstractGoTween tweenRef) => {
                        Destroy(currentTextHolder);
                    });

                    Go.addTween(destroyTween);

                    yield return new WaitForSeconds(durationToDestroy);
                    break;
                } else {
                    yield return new WaitForEndOfFrame();
                }
            }
        }

        /// <summary>
        /// Crossfades the mirror queen using two texture layers. When the blend is at 0, the new
        /// image goes into the secondary texture and the blend rises to 1. When it is at 1, the
        /// image replaces the main sprite and the blend falls to 0. Either way the new image
        /// becomes the visible one, and each call flips the toggle.
        /// </summary>
        IEnumerator switchQueenPicture(Sprite spriteToTransferTo, bool shouldActivateFrame, Sprite frameSpriteToUse) {
            float blendingTargetValue;

            // Shift queen picture information
            if (isQueenTransitioningToShowQueenTurn) {
                blendingTargetValue = 1.0f;
                materialHolder.SetTexture(SECONDARY_TEXTURE_PROPERTY_NAME, spriteToTransferTo.texture);
            } else {
                blendingTargetValue = 0.0f;
                mirrorQueen.GetComponent<SpriteRenderer>().sprite = spriteToTransferTo;
            }

            isQueenTransitioningToShowQueenTurn = !isQueenTransitioningToShowQueenTurn;

            GoTweenChain outputChain = new GoTweenChain();
            GoTweenChain displacementChain = new GoTweenChain();

            // The frame fades in, holds 1 s and fades out, but only when asked. The final switch
            // back to natural passes false.
            if (shouldActivateFrame) {
                frameTextureHolder.sprite = frameSpriteToUse;
                GoTween fadeInFrame  = frameTextureHolder.Fade(0.5f, 0.75f);
                GoTween fadeOutFrame = frameTextureHolder.Fade(0.5f, 0.0f);

                outputChain.append(fadeInFrame);
                outputChain.appendDelay(1.0f);
                outputChain.append(fadeOutFrame);
            }

            GoTweenConfig displacementTweenConfig = new GoTweenConfig();
            // The displacement tween is absolute, not relative: it goes 0 to 0.15 over 0.5 s,
            // holds 0.5 s, then returns to 0.
            FloatTweenProperty displacementProperty = new FloatTweenProperty(DISPLACEMENT_PROPERTY, 0.15f, false);
            displacementTweenConfig.addTweenProperty(displacementProperty);

            GoTween displacementInTween = new GoTween(gameObject.GetComponent<GoldenGobletAnimationScript>(), 0.5f, displacementTweenConfig, (AbstractGoTween tweenRef) => {
            });

            GoTweenConfig displacementTweenConfig2 = new GoTweenConfig();
            FloatTweenProperty displacementProperty2 = new FloatTweenProperty(DISPLACEMENT_PROPERTY, 0.0f, false);
            displacementTweenConfig2.addTweenProperty(displacementProperty2);

            GoTween displacementOutTween = new GoTween(gameObject.GetComponent<GoldenGobletAnimationScript>(), 0.5f, displacementTweenConfig2, (AbstractGoTween tweenRef) => {
            });

            GoTweenConfig blenderHolder = new GoTweenConfig();
            FloatTweenProperty blenderProperty = new FloatTweenProperty(BLENDING_PROPERTY, blendingTargetValue, false);
            blenderHolder.addTweenProperty(blenderProperty);

            // The blend runs 1.5 s, while the method returns after 1 s.
            GoTween blenderTween = new GoTween(gameObject.GetComponent<GoldenGobletAnimationScript>(),
                1.5f, blenderHolder, (AbstractGoTween tweenRef) => {
                });

            displacementChain.append(displacementInTween);
            displacementChain.appendDelay(0.5f);
            displacementChain.append(displacementOutTween);

            Go.addTween(blenderTween);

            displacementChain.play();
            if (shouldActivateFrame)
                outputChain.play();
            
            yield return new WaitForSeconds (1.0f);
        }

        /// <summary>
        /// Writes each new value straight to the _DisplacementPower uniform, so tweening this
        /// property drives the shader.
        /// </summary>
        public float displacementProperty {
            get { 
                return displacementPropertyFloat;
            }

            set { 
                displacementPropertyFloat = value;

                materialHolder.SetFloat(DISPLACEMENT_PROPERTY_NAME, displacementPropertyFloat);
            }
        }

        /// <summary>
        /// Writes each new value to the _TexBlend uniform, which mixes the main texture and the
        /// secondary texture.
        /// </summary>
        public float blendingProperty {
            set {
                blendingPropertyFloat = value;

                materialHolder.SetFloat(BLENDING_PROPERTY_NAME, blendingPropertyFloat);
            }
            get {
                return blendingPropertyFloat;
            }
        }

        // Text animations.
        IEnumerator popTextAnimation(Sprite spriteToUse, bool shouldTextRemain) {
            // Set true at the start so a non-lasting banner never blocks removal. A lasting banner
            // clears it below and sets it again when its shrink ends.
            canDestroyCurrentTextHolder = true;
            // The banner pops in at popupPopPosition with the given sprite.
            GameObject textHolder = (GameObject)Instantiate(gameHandlerTextPrefab);
            textHolder.transform.position = popupPopPosition.transform.position;

            SpriteRenderer spriteRendererReference = textHolder.GetComponent<SpriteRenderer>();
            spriteRendererReference.sprite = spriteToUse;

            GoTween scaleInTween  = textHolder.transform.scaleTo(0.25f, new Vector3(1.0f, 1.0f, 1.0f));
            GoTween scaleOutTween = textHolder.transform.scaleTo(0.1f, new Vector3(0.9f, 0.9f, 1f));

            Go.addTween(scaleInTween);
            Go.addTween(scaleOutTween);

            // Shows the banner for a second before deciding whether to keep it.
            yield return new WaitForSeconds(1.0f);

            // A lasting banner shrinks to 0.3 scale and moves to popupStayPosition. It becomes
            // currentTextHolder and can be removed only after the 0.35 s shrink ends.
            if (shouldTextRemain) {
                canDestroyCurrentTextHolder = false;

                GoTween shrinkTextSize   = textHolder.transform.scaleTo(0.35f, new Vector3(0.3f, 0.3f, 1f));
                GoTween translateTextBox = textHolder.transform.positionTo(0.35f, popupStayPosition.transform.position);

                shrinkTextSize.setOnCompleteHandler((AbstractGoTween tweenRef) => {
                    canDestroyCurrentTextHolder = true;
                });

                Go.addTween(translateTextBox);
                Go.addTween(shrinkTextSize);

                currentTextHolder = textHolder;

                yield return new WaitForSeconds(0.35f);
            } else {
                // A non-lasting banner shrinks to zero and is destroyed. The method returns
                // without waiting for that.
                GoTween textBoxMoveTween = textHolder.transform.scaleTo(0.35f, Vector3.zero);
                textBoxMoveTween.setOnCompleteHandler((AbstractGoTween tweenRef) => {
                    Destroy(textHolder);
                });
                Go.addTween(textBoxMoveTween);
            }
        }

        /// <summary>
        /// Starts the player-turn banner without waiting for it. This banner is what
        /// startPlayerTurn removes first.
        /// </summary>
        public void promptPlayerToChoose() {
            Coroutine yieldReference = StartCoroutine (popTextAnimation (playerTurnSprite, true));
        }

        /// <summary>
        /// Removes the lasting banner first, so a lasting banner from promptPlayerToChoose or
        /// showQueenTurn must exist or this waits forever. It then stores the win amount and runs
        /// the shared pick routine with the gold glow for a win and the blue glow for a loss.
        /// </summary>
        public IEnumerator startPlayerTurn(bool shouldThisTurnBeWin, GameObject pickedGoblet, int winAmountThisTurn) {
            yield return StartCoroutine (destroyCurrentTextHolder (0.15f));
            this.winAmountThisTurn = winAmountThisTurn;

            tk2dSprite gobletTK2D = pickedGoblet.GetComponent<tk2dSprite> ();
            // Half the half-height, the same offset showQueenTurn uses.
            Vector3 goblet2MoveBy = new Vector3 (0.0f, gobletTK2D.GetBounds ().extents.y / 2.0f, 0.0f);

            Sprite glowSpriteToUse;

            if (shouldThisTurnBeWin) {
                glowSpriteToUse = frameGobletGold;
            } else {
                glowSpriteToUse = frameGobletBlue;
            }

            yield return StartCoroutine (runGobletChosenRoutine (pickedGoblet, goblet2MoveBy, glowSpriteToUse, shouldThisTurnBeWin, true));

            yield return new WaitForSeconds (1.0f);
        
            // Checked only after the whole pick sequence and an extra second, so the bonus ends
            // once the last skull has gone.
            if (numberOfSkullLivesLeft == 0) {
                gameObject.GetComponent<GoldenGobletBonus> ().shouldEndBonus = true;
            }
        }

        /// <summary>
        /// Scales the end popup to full size over 1.5 s and returns after 2 s.
        /// </summary>
        public IEnumerator runEndGameRoutine() {
            GoTween popUpScaleUpTween = endGamePopup.transform.scaleTo(1.5f, Vector3.one);
            Go.addTween(popUpScaleUpTween);

            yield return new WaitForSeconds(2.0f);
        }
    }

}

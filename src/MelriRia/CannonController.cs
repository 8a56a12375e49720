/*
 * Slides a cannon sprite into firing position, rocks it gently while idle, plays a short muzzle
 * flash and smoke when fired, and slides it back. SlideIn must run before SlideOut, because
 * SlideIn records the start position that SlideOut returns to. Completion is reported through
 * three Action fields; the popup in this document uses finishedFire to stop the symbol wheel and
 * finishedSlideOut to show its close button.
 */
namespace MelriRia
{
    using UnityEngine;
    using System.Collections;

    public class CannonController : MonoBehaviour {
        [SerializeField]
        private ParticleSystem cannonSmoke;

        [SerializeField]
        private GameObject cannonNozzlePosition;

        [SerializeField]
        private GameObject explosionImage;

        [SerializeField]
        private GameObject cannonFirePosition;

        [SerializeField]
        private SpriteRenderer cannonImage;

        [SerializeField]
        private float cannonImageRotation = 2.5f;

        /// <summary>
        /// Set by SlideIn from the position before the slide; until then it holds the default zero
        /// vector.
        /// </summary>
        private Vector3 initPosition;

        public System.Action finishedFire;

        public System.Action finishedSlideIn;

        public System.Action finishedSlideOut;

        /// <summary>
        /// Stop flag for cannonLightSwing: Fire sets it, and the end of a slide-in clears it before
        /// the swing restarts.
        /// </summary>
        private bool interuptedFireAnimation;

        public void SlideIn(float animTime){
            this.initPosition = this.gameObject.transform.localPosition;
            this.gameObject.SetActive(true);
            GoTween goTween = transform.localPositionTo(animTime, cannonFirePosition.transform.localPosition);
            // When this tween ends, slidenInCompleteHandler starts the idle swing and raises
            // finishedSlideIn.
            goTween.setOnCompleteHandler(slidenInCompleteHandler);
        }

        public void SlideOut(float animTime){
            GoTween goTween = transform.localPositionTo(animTime, this.initPosition);
            goTween.setOnCompleteHandler((AbstractGoTween tween)=>{
                this.gameObject.SetActive(false);
                if(this.finishedSlideOut != null){
                    this.finishedSlideOut();
                }
            });
        }

        public void Fire(){
            this.interuptedFireAnimation = true;
            // Coroutines started by a name string are stopped by the same string, so these strings
            // must match the method names.
            StopCoroutine("cannonLightSwing");
            StartCoroutine("fire");
        }

        private void slidenInCompleteHandler(AbstractGoTween tween){
            this.interuptedFireAnimation = false;
            StartCoroutine("cannonLightSwing");

            if(this.finishedSlideIn!=null){
                this.finishedSlideIn();
            }   
        }

        IEnumerator cannonLightSwing(){
            GoTween tween;
            float initX = this.cannonImage.transform.localRotation.z;
            // Each pass tweens the z value to initX plus cannonImageRotation and then to initX
            // minus it, each leg over 2 seconds while the coroutine waits 2 seconds, so with the
            // default 2.5 it rocks between initX + 2.5 and initX - 2.5 every 4 seconds; the flag
            // is checked between steps.
            while(true){
                if (this.interuptedFireAnimation) {
                    break;
                }
                tween = this.cannonImage.transform.localRotationTo(2f, new Vector3(this.cannonImage.transform.localRotation.x, this.cannonImage.transform.localRotation.y, initX + this.cannonImageRotation));
                tween.easeType = GoEaseType.QuadOut;
                if (this.interuptedFireAnimation) {
                    break;
                }
                yield return new WaitForSeconds(2f);
                if (this.interuptedFireAnimation) {
                    break;
                }
                tween = this.cannonImage.transform.localRotationTo(2f, new Vector3(this.cannonImage.transform.localRotation.x, this.cannonImage.transform.localRotation.y, initX - this.cannonImageRotation));
                tween.easeType = GoEaseType.QuadOut;
                if (this.interuptedFireAnimation) {
                    break;
                }
                yield return new WaitForSeconds(2f);
                if (this.interuptedFireAnimation) {
                    break;
                }
            }
            // Once the loop breaks on the flag, the sprite eases back to its starting z in 0.1
            // seconds.
            tween = this.cannonImage.transform.localRotationTo(0.1f, new Vector3(this.cannonImage.transform.localRotation.x, this.cannonImage.transform.localRotation.y, initX));
        }

        /// <summary>
        /// The flash is shown, enlarged to 1.7, shrunk to 0.3 and hidden in 0.05 second steps,
        /// about 0.15 seconds in all, before finishedFire is raised.
        /// </summary>
        IEnumerator fire(){
            this.explosionImage.SetActive(true);
            yield return new WaitForSeconds(0.05f);
            this.explosionImage.transform.localScale = new Vector3(1.7f, 1.7f, 1f);
            yield return new WaitForSeconds(0.05f);
            this.explosionImage.transform.localScale = new Vector3(0.3f, 0.3f, 1f);
            yield return new WaitForSeconds(0.05f);
            this.explosionImage.SetActive(false);
            if(this.finishedFire!=null){
                this.finishedFire();
            }
            // Smoke is spawned after finishedFire, parented beside the nozzle object at the
            // nozzle's local position so it appears at the muzzle.
            ParticleSystem fire = Instantiate(cannonSmoke);
            fire.transform.SetParent(this.cannonNozzlePosition.transform.parent);
            fire.transform.localPosition = this.cannonNozzlePosition.transform.localPosition;
            fire.Play();
        }

    }
}

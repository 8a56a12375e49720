/*
 * A projectile that stays still until Shoot, then moves each frame against its direction vector at
 * the given speed. It reports three events to optional listeners: first reaching the z threshold
 * (once only), entering a Platform-tagged trigger, and being clicked. Both the platform hit and
 * the click destroy the object right after their callback.
 */
using UnityEngine;

namespace MelriRia.Bonuses
{
    public class Discus : MonoBehaviour, IClickableButton, IProjectile
    {
        private System.Action<GameObject> iOnDestroyed;
        private System.Action<GameObject> iOnLeftScreen;
        private System.Action<GameObject> iOnFlyBy;
        /// <summary>
        /// False until Shoot is called, so the object stays put until then.
        /// </summary>
        private bool moving;
        private float velocity;
        private float whenSoundFlyBy;
        private bool shootSoundPlayed;
        private Rigidbody myBody;
        private Vector3 direction;

        private void Awake()
        {
            myBody = gameObject.GetComponent<Rigidbody>();
        }

        private void Update()
        {
            if (moving)
            {
                // The direction is subtracted and scaled by deltaTime, so speed is in units per
                // second and a direction z of 1 moves toward -z.
                transform.position -= velocity * direction * Time.deltaTime;
            }
            // Checked every frame, moving or not; shootSoundPlayed limits onFlyBy to a single
            // call.
            if (!shootSoundPlayed)
            {
                if(transform.position.z <= whenSoundFlyBy)
                {
                    shootSoundPlayed = true;
                    if (iOnFlyBy != null)
                    {
                        iOnFlyBy(gameObject);
                    }
                }
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            // The tag is compared as a string; triggers with other tags are ignored.
            if(other.transform.tag == "Platform")
            {
                if (iOnLeftScreen != null)
                {
                    iOnLeftScreen(gameObject);
                }
                Destroy(gameObject);
            }
        }

        public System.Action<GameObject> onDestroyed
        {
            get
            {
                return iOnDestroyed;
            }
            set
            {
                iOnDestroyed = value;
            }
        }

        public System.Action<GameObject> onLeftScreen
        {
            get
            {
                return iOnLeftScreen;
            }
            set
            {
                iOnLeftScreen = value;
            }
        }

        public System.Action<GameObject> onFlyBy
        {
            get
            {
                return iOnFlyBy;
            }
            set
            {
                iOnFlyBy = value;
            }
        }

        public void Shoot(float speed, Vector3 direction, float whenToFireFlyBySound)
        {
            this.direction = direction;
            velocity = speed;
            whenSoundFlyBy = whenToFireFlyBySound;
            moving = true;
        }

        /// <summary>
        /// Reports the object to onDestroyed, then destroys it.
        /// </summary>
        public void Clicked()
        {
            if (iOnDestroyed != null)
            {
                iOnDestroyed(gameObject);
            }
            Destroy(gameObject);
        }
    }
}

using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// Drag-driven wheel of pivots that scrolls the trail by rotating the pivots around the z axis.
    /// </summary>
    public class BonanzaTrailScrollableContent : MonoBehaviour
    {
        /// <summary>
        /// <see cref="BonanzaTrailScrollableContentPivot"/>
        /// </summary>
        public int contentSize = 4;

        /// <summary>
        /// <see cref="BonanzaTrailScrollableContentPivot"/>
        /// </summary>
        public float pivotSpaceAngles = 40;
      

        /// <summary>
        /// The current values of touches to compare them to the latest
        /// values of the touches - The difference between them is the delta.
        /// </summary>
        private Vector2 touch = Vector2.zero;
        private Vector2 touch_previous = Vector2.zero;

        /// <summary>
        /// Keeps track of the current rotation values applied to this object
        /// used to clamp the rotation.
        /// </summary>
        private float currentRotationAmount = 0;


        /// <summary>
        /// Contains references to the separate pivot objects that control how the spawned content behaves.
        /// </summary>
        private BonanzaTrailScrollableContentPivot[] pivots;

        /// <summary>
        /// Keeps track of the touch input presence.
        /// </summary>
        private bool isHoldingInput = false;


        public System.Action<BonanzaTrailScrollableContentPivot> OnPivotReset;

        void Awake()
        {
            pivots = GetComponentsInChildren<BonanzaTrailScrollableContentPivot>();
            Debug.Log(pivots.Length);
        }

        void Start()
        {

        }

        void Update()
        {

            if (Input.touches.Length > 0)
            {
                touch = Input.GetTouch(0).position;
                // A stationary touch does not count as holding, so resting a finger on the screen
                // does not scroll.
                isHoldingInput = Input.GetTouch(0).phase == TouchPhase.Moved;
            }
            else
            {
                touch = Input.mousePosition;
                isHoldingInput = Input.GetMouseButton(0);
            }



            if (isHoldingInput)
            {
                OnScrollDelta(touch - touch_previous);
            }

            // Stored every frame, held or not, so the first frame of a new drag measures from the
            // last known position instead of an old one.
            touch_previous = touch;
        }


        public BonanzaTrailScrollableContentPivot[] getContentPivots()
        {
            return pivots;
        }


        void OnDisable()
        {

        }

        /// <summary>
        /// Rotates the pivots by a certain amount that is clamped within scene constraints - prevent scrolling too far out of bounds.
        /// this is how the trail is rotated up or down to show the next section. pivots that rotate out of view are moved back
        /// to the other end of the loop - see <see cref="BonanzaTrailScrollableContentPivot"/>
        /// </summary>
        /// <param name="delta"></param>
        private void OnScrollDelta(Vector2 delta)
        {
            // Horizontal drag becomes rotation: 1137 pixels equals 40 degrees, and dragging left
            // scrolls forward. A delta.x of -1137 gives +40.
            float yDelta = 40f * (-delta.x / 1137f);
            // The total rotation stays within 0 to contentSize * pivotSpaceAngles; the defaults
            // give 4 * 40 = 160 degrees.
            float clampedYNormal = Mathf.Clamp(yDelta + currentRotationAmount, 0, contentSize * pivotSpaceAngles);
            // The delta that is applied is recomputed from the clamped total, so it becomes 0 once
            // a limit is reached.
            yDelta = clampedYNormal - currentRotationAmount;
            currentRotationAmount = clampedYNormal;

            foreach (var pivot in pivots)
            {
                pivot.transform.Rotate(0, 0, yDelta);
                // A pivot whose angle lies between 80 and 260 degrees is out of view. It jumps 160
                // degrees (4 pivots at 40 degrees) back to the other end, and its index moves by
                // the same 4 steps.
                if (pivot.transform.localRotation.eulerAngles.z > 80 && pivot.transform.localRotation.eulerAngles.z < 260)
                {
                    if (yDelta > 0)
                    {
                        pivot.pivotIndex += 4;
                        pivot.transform.Rotate(new Vector3(0, 0, -160f));
                    }
                    else
                    {
                        pivot.pivotIndex -= 4;
                        pivot.transform.Rotate(new Vector3(0, 0, 160f));
                    }

                    if (OnPivotReset != null)
                    {
                        OnPivotReset(pivot);
                    }
                }
            }
        }
    }
}

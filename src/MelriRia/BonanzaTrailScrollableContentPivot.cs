using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// One spoke of the scrolling wheel; its content sits under pivotContentObject.
    /// </summary>
    public class BonanzaTrailScrollableContentPivot : MonoBehaviour
    {
        /// <summary>
        /// The gameobject container where content will be spawned, this is the item that should always stay vertical
        /// when the pivot is rotated, use it as parent for actual content. 
        /// </summary>
        public GameObject pivotContentObject;


        /// <summary>
        /// indexes the pivots on creation x the spacing between them to know when to reset the rotation back in a loop.
        /// </summary>
        public int pivotIndex;

        /// <summary>
        /// The current content that this pivot has. uses to destroy the object later.
        /// </summary>
        private Transform currentContent;

        void Awake()
        {
            // Index 1 is the first child, because index 0 is this object's own transform, so the
            // pivot needs at least one child.
            pivotContentObject = pivotContentObject ?? GetComponentsInChildren<Transform>()[1].gameObject;
        }

        void Start()
        {

        }

        void Update()
        {

        }


        /// <summary>
        /// Sets the new content.
        /// </summary>
        /// <param name="content">Content.</param>
        public void setContent(Transform content)
        {
            this.currentContent = content;
            // worldPositionStays is false, so the content keeps its local layout under the new
            // parent.
            content.SetParent(pivotContentObject.transform, false); 
        }

        public void resetContent(Transform content)
        {
            // Destroys the content that is currently attached.
            if (currentContent)
            {
                Destroy(currentContent.gameObject);
            }
        }
    }
}

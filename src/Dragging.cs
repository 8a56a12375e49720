using UnityEngine;

/// <summary>
/// Drags this object along X only, clamped between leftBound and rightBound; Y stays where it was.
/// </summary>
public class Dragging : MonoBehaviour
{

    float mZCoord;
    bool drag;
    bool touchBegan;
    Vector3 touchBeganPosition;
    Vector3 difference;
    Transform gobject;

    public GameObject rightBound;
    public GameObject leftBound;

    void Update()
    {
        if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Began)
        {
            touchBegan = true;
            touchBeganPosition = Input.touches[0].position;
        }
    }

    void FixedUpdate()
    {
        // Any touch count other than one ends the drag, so a second finger drops the object.
        if (Input.touchCount != 1)
        {
            drag = false;
            touchBegan = false;
            return;
        }

        Vector3 vector;
        Touch touch = Input.touches[0];
        Vector3 pos = touch.position;

        if (touchBegan)
        {
            touchBegan = false;
            pos = touchBeganPosition;



            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(pos);

            if (Physics.Raycast(ray, out hit))
            {

                if (hit.collider.gameObject == gameObject)
                {
                    gobject = hit.transform;

                    // Depth from the camera to the object, so ScreenToWorldPoint lands on the
                    // object's own plane.
                    mZCoord = hit.transform.position.z - Camera.main.transform.position.z;

                    vector = new Vector3(pos.x, pos.y, mZCoord);

                    vector = Camera.main.ScreenToWorldPoint(vector);

                    // store the diference between position where you clicked and position of object to avoid snapping object in center of touch
                    difference = gobject.position - vector;

                    drag = true;

                }
            }

        }

        // Moved is checked in the same frame as Began, so a drag can start and move at once only
        // if the phases allow it; Began alone just records the offset.
        if (drag && touch.phase == TouchPhase.Moved)
        {
            vector = new Vector3(Input.mousePosition.x, Input.mousePosition.y, mZCoord);
            vector = Camera.main.ScreenToWorldPoint(vector);

            vector.y = gobject.position.y; //it is vital to leave the y unchanged

            difference.y = 0; //it is vital to nullify difference.y, otherwise, the item will climb.

            // store the diference between position where you clicked and position of object to avoid snapping object in center of touch
            // here you detect the others 2 coordinates of center

            vector = vector + difference;


            // Clamp to the bounds after the grab offset is added, so the object's centre, not the
            // finger, stays inside.
            if (vector.x > rightBound.transform.position.x)
            {
                vector.x = rightBound.transform.position.x;
            }

            if (vector.x < leftBound.transform.position.x)
            {
                vector.x = leftBound.transform.position.x;
            }


            // MovePosition goes through the Rigidbody so physics sees the move instead of a
            // teleport.
            gobject.GetComponent<Rigidbody>().MovePosition(vector);
        }

        if (drag)
        {
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                drag = false;
            }
        }
    }
}

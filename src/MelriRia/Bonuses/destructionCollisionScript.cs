/*
 * Fades out and destroys any 2D object entering this trigger. The object's circle collider is
 * disabled first, so it cannot trigger again during the 0.2 s fade; the object needs a
 * CircleCollider2D and a tk2dSprite.
 */
using UnityEngine;

namespace MelriRia.Bonuses
{
    public class destructionCollisionScript : MonoBehaviour
    {
        void OnTriggerEnter2D(Collider2D other)
        {
            destroyItem(other.gameObject);
        }

        void destroyItem(GameObject other)
        {
            other.GetComponent<CircleCollider2D>().enabled = false;
            GoTween tween = other.GetComponent<tk2dSprite>().Fade(0.2f, 0);
            tween.setOnCompleteHandler((t) =>
             {
                 Destroy(other);
             });

            Go.addTween(tween);
        }
    }
}

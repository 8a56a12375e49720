/*
 * Plays the "startIdle" state on the attached Animator and calls whatever callback is stored in
 * onComplete when an animation event invokes onFinishAnimation.
 */
using System;
using System.Linq;
using UnityEngine;

namespace MelriRia
{
    public class StampController : MonoBehaviour, ISymbolAnimantionController
    {
        Action innerCompletion;

        public void PlayAnimation()
        {
            this.GetComponent<Animator>().Play("startIdle");
        }

        //calling from animation
        public void onFinishAnimation()
        {
            // The event does nothing when no callback was assigned, so PlayAnimation can be used
            // without setting onComplete.
            if (onComplete != null)
            {
                onComplete();
            }
        }

        public Action onComplete
        {
            get
            {
                return innerCompletion;
            }

            set
            {
                innerCompletion = value;
            }
        }
    }
}

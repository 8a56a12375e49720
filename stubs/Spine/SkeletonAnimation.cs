// Stand-in for Spine (spine-unity): SkeletonAnimation, a skeleton whose AnimationState runs on engine time.
using UnityEngine;

/// <summary>Advances its state and skeleton by Time.deltaTime each frame.</summary>
public class SkeletonAnimation : SkeletonRenderer
{
    Spine.AnimationState animationState;

    public Spine.AnimationState state
    {
        get
        {
            if (animationState == null) animationState = new Spine.AnimationState();
            return animationState;
        }
    }

    void Update()
    {
        state.Update(Time.deltaTime);
        Skeleton.Update(Time.deltaTime);
    }
}

// Stand-in for Spine (spine-unity): SkeletonRenderer, the component that shows a skeleton.
using UnityEngine;

/// <summary>Holds the skeleton; nothing is drawn.</summary>
public class SkeletonRenderer : MonoBehaviour
{
    Spine.Skeleton skeleton;

    public Spine.Skeleton Skeleton
    {
        get
        {
            if (skeleton == null) skeleton = new Spine.Skeleton();
            return skeleton;
        }
    }
}

// Stand-in for Spine (spine-csharp): Skeleton, the posed skeleton that timelines apply to.
namespace Spine
{
    /// <summary>No skeleton data ships and nothing is drawn, so a skeleton only keeps its running time.</summary>
    public class Skeleton
    {
        public float Time { get; set; }

        public void Update(float delta) { Time += delta; }
    }
}

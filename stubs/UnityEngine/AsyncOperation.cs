// Stand-in for the Unity engine (UnityEngine): AsyncOperation, ResourceRequest and AssetBundleRequest (done from a given frame on).
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        readonly int doneFrame;

        internal AsyncOperation(int doneFrame) => this.doneFrame = doneFrame;

        public bool isDone => Time.frameCount >= doneFrame;
        public float progress => isDone ? 1f : 0f;
    }

    // The asset is loaded when the request is made; the request is done on the next frame.
    public sealed class ResourceRequest : AsyncOperation
    {
        internal ResourceRequest(Object asset) : base(Time.frameCount + 1) => this.asset = asset;
        public Object asset { get; }
    }

    public sealed class AssetBundleRequest : AsyncOperation
    {
        internal AssetBundleRequest(Object asset) : base(Time.frameCount + 1) => this.asset = asset;
        public Object asset { get; }
    }
}

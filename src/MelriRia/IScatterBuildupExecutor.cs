/*
 * Scatter build-up contract: stop earlier build-ups, start one on a reel at a stage for a
 * duration, and set the LineDrawer.
 */
namespace MelriRia
{
    public interface IScatterBuildupExecutor
    {
        void StopPreviousBuildups();

        void StartScatterBuildup(Reel reel, int scatterStage, float duration);

        void setLineDrawer(LineDrawer m_LineDrawer);
    }
}

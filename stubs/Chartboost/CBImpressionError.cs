// Stand-in for Chartboost (ads): why an ad could not be shown.
namespace ChartboostSDK
{
    public enum CBImpressionError
    {
        NoAdFound,
        ImpressionAlreadyVisible
    }
}

/*
 * Collect kinds: REGULAR_COLLECT 0 and COIN_STORE_COLLECT 1.
 */
namespace MelriRia
{
    public enum eCollectComponentType
    {
        REGULAR_COLLECT,
        COIN_STORE_COLLECT
    }
}

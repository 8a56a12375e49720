/*
 * Lobby button kinds: Machine, MoreGames and ComingSoon, numbered 0 to 2.
 */
namespace MelriRia
{
    public enum SlotMachineCasinoLobbyMachineButtonTypes
    {
        Machine,
        MoreGames,
        ComingSoon
    }
}

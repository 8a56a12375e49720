/*
 * Settings screen built from a request tag, a device id and a player; OnCloseAction can be set but
 * not read.
 */
using System;

namespace MelriRia
{
    public interface ISettingsScreen
    {
        Action OnCloseAction { set; }

        /// <summary>
        /// hasWhatsNewButton defaults to true, so callers that omit it get the button.
        /// </summary>
        void Construct(string resourceRequestTag, string device_id, IPlayer player, bool hasWhatsNewButton = true);

        void onClose();

        Action onMoreCoins { get; set; }
    }
}

/*
 * Promotion screen that receives a background texture, its data and the Player, and then closes.
 */
using UnityEngine;

namespace MelriRia
{
    public interface IPromotionScreen
    {
        void Construct(Texture2D backgroundImage, IPromotionData promotionData, Player player);

        void Close();
    }
}

/*
 * Promotion description: type, prefab, name and tags, a ready flag, and callback-based loading of
 * its texture and its JSON data.
 */
using System;
using UnityEngine;

namespace MelriRia
{
    public interface IPromotionData
    {
        bool isReadyToDisplay { get; }

        string promotionType { get; }

        string prefabName { get; }

        string promotionName { get; }

        string[] visualIndicationTags { get; }

        void loadPromotionTexture(Action<Texture2D> onLoad, Action onLoadFailed);

        /// <summary>
        /// Reads a JSONObject for a placement string and reports through callbacks; onSuccess
        /// receives an IPromotionData and a string, while onFailure takes no arguments.
        /// </summary>
        void loadData(JSONObject data, string placement, Action<IPromotionData, string> onSuccess, Action onFailure);
    }
}

/*
 * Serializable pair of prefab names, one main and one for sound.
 */
using System;

namespace MelriRia
{
    [Serializable]
    public struct WinScreenPrefabNames
    {
        public string mainPrefab;
        public string soundPrefab;
    }
}

/*
 * Lists the prefab, sound, text asset, extra prefab and scene names a stage needs, each as a
 * List<string>.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public interface IStageSettings
    {
        List<string> requiredPrefabs { get; }

        List<string> requiredSounds { get; }

        List<string> requiredTextAssets { get; }

        List<string> extraPrefabs { get; }

        List<string> requiredScenes { get; }
    }
}

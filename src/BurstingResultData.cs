/*
 * Carries the outcome of a bursting round as two lists of 2D coordinates, one of symbols to
 * cascade and one of main explosions, tagged as the bursting-machine result type.
 */
using System.Collections.Generic;
using UnityEngine;
using MelriRia;

public class BurstingResultData : ISideExperienceResultData
{
    public List<Vector2> symbolsToCascade;
    public List<Vector2> mainExplosions;

    public BurstingResultData(List<Vector2> symbolsToCascade, List<Vector2> mainExplosions)
    {
        this.symbolsToCascade = symbolsToCascade;
        this.mainExplosions = mainExplosions;
    }

    public SideExperienceDataType type
    {
        get { return SideExperienceDataType.BURSTING_MACHINE; }
    }
}

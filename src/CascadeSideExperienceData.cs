/*
 * Carries the outcome of a cascade round as a list of 2D coordinates of symbols to cascade, kept
 * as the same list passed in and tagged as the cascade-machine result type.
 */
using System.Collections.Generic;
using UnityEngine;
using MelriRia;

public class CascadeSideExperienceData : ISideExperienceResultData
{
    public List<Vector2> symbolsToCascade;
    
    public CascadeSideExperienceData(List<Vector2> symbolsToCascade)
    {
	    this.symbolsToCascade = symbolsToCascade;
    }
    
    public SideExperienceDataType type
    {
	    get { return SideExperienceDataType.CASCADE_MACHINE; }
    }
}

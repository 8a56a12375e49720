/*
 * Provides fixed slot reel data keyed by a machine tag string. getConstantReelsDefinitions returns
 * one symbol strip per reel. getReelItems and getReelWeights return a symbol list and a weight
 * list that pair up by index for a few machines. getReelWeightsForVariable returns per-reel,
 * per-symbol weight rows for one group of tags, and getVariableWeightStrings lists the symbols it
 * answers for; the other methods are yes/no lookups by tag. Every member is static, compares tags
 * with string ==, and builds new arrays or lists on each call, so a caller can change its copy
 * without affecting later calls.
 */
using System.Collections.Generic;

/// <summary>
/// Has no instance state and no instance members, so nothing is shared between calls. Adding a tag
/// means adding matching branches to each lookup that should know it, because every method keeps
/// its own separate list of tag comparisons.
/// </summary>
public class ConstantReelsDefinitions
{
	/// <summary>
	/// Because this is a const, its value is compiled into any code that reads it. Changing the
	/// text here only reaches callers in other assemblies once those are rebuilt.
	/// </summary>
	public const string VARIABLE = "VARIABLE";

	/// <summary>
	/// Returns an array with one inner array per reel, each holding that reel's symbols in strip
	/// order. Tables have five or six reels, and strips within one table differ in length, so
	/// callers must read each strip's own Length and not assume a square grid. A null or unmatched
	/// tag logs an error and returns null. Every call allocates fresh arrays and repeats the
	/// StringTable lookups, so callers that ask often pay for both each time.
	/// </summary>
	public static string[][] getConstantReelsDefinitions(string machineTag)
	{
        // Every comparison below reads this local. String == compares contents ordinally and
        // case-sensitively, so a tag that differs only in letter case matches no branch and falls
        // through to the error log.
        string _ = machineTag;

        // A null tag skips every StringTable lookup and goes straight to the logged error and null
        // return. Without this guard, a null tag would be compared against each looked-up value in
        // turn.
        if (_ != null)
        {
            // Branches are tested top to bottom and the first match returns. A tag equal to values
            // in two branches gets the earlier table, and a tag near the end pays for every
            // StringTable.Get call above it. Here three different tags share one five-reel table.
            if (_ == StringTable.Get(48561) || _ == StringTable.Get(62649) || _ == StringTable.Get(62684))
            {
                // Five strips of mixed lengths built from plain literals and two StringTable
                // lookups. Symbols repeat many times on a strip, so a symbol's share of a strip is
                // its count divided by that strip's length, not one over the number of symbol
                // kinds.
                return new string[][]
                {
                    new string[] { "wild", "O5", "wild", "P5", "S11", "wild", StringTable.Get(63739), "HighLimitRed", "wild", "P4", "P4", "O5", "S11", "P4", "O5", StringTable.Get(63758), "wild", "S10", "S11", "O5", "P5", "O5", "S11", "P4", "O5", "wild", "O5", "wild", "S11", "O5", "UnityEngine.Texture2D", "wild", "S11", "P4", "O5", "wild", "wild", "P5", "S11", "O5", "wild", "wild", "S11", "P4", "O5", "wild", "S11", "O5", "wild", "wild", "P4", "S11", "O5", "wild", "S11", "wild", "P4", "P5", "P5", "S11", "wild", "O5", "S09", "wild", "P4", "S11", "S11", "O5", "S11", "wild", "S11", "P4", "O5", "S11", "wild", "S11", "F1", "O5", "P4", "wild", "UnityEngine.Texture2D", "S11", "O5", "S11" },
                    new string[] { "S09", "S10", "S10", StringTable.Get(63758), "S09", "P4", StringTable.Get(63758), "S09", "S10", "S10", StringTable.Get(63758), "S09", "S10", "UnityEngine.Texture2D", StringTable.Get(63758), "S10", StringTable.Get(63758), "S09", "S10", StringTable.Get(63758), "S09", StringTable.Get(63758), "S10", "S10", StringTable.Get(63758), "S09", "P3", "S10", StringTable.Get(63758), "S09", "S09", StringTable.Get(63758), StringTable.Get(63739), "UnityEngine.Texture2D", "S10", StringTable.Get(63758), StringTable.Get(63758), StringTable.Get(63739), "P5", StringTable.Get(63739), StringTable.Get(63758), "O5", "HighLimitRed", "S11", "HighLimitRed", "S10", "HighLimitRed", StringTable.Get(63758), StringTable.Get(63758), "F1", "S10", StringTable.Get(63758), "S10", "S09", StringTable.Get(63758), "S10", "S09", "P4", "HighLimitRed", "wild", "P4", "P4", "O5", "S09", "S09", "S10", "S09", "HighLimitRed", "P5", "S09", StringTable.Get(63758), "S09", "S10", StringTable.Get(63758), StringTable.Get(63758), "S09", "P3", "S10", StringTable.Get(63758), "S10" },
                    new string[] { "F1", StringTable.Get(63758), "F1", StringTable.Get(63758), StringTable.Get(63739), StringTable.Get(63739), "F1", StringTable.Get(63739), StringTable.Get(63758), "wild", "P3", "F1", StringTable.Get(63739), "F1", "F1", "O5", StringTable.Get(63739), StringTable.Get(63739), "F1", StringTable.Get(63739), "F1", StringTable.Get(63739), "O5", "wild", "UnityEngine.Texture2D", StringTable.Get(63739), "F1", "wild", "F1", StringTable.Get(63739), StringTable.Get(63758), "F1", StringTable.Get(63758), StringTable.Get(63739), "F1", "F1", "P3", StringTable.Get(63758), "F1", StringTable.Get(63739), StringTable.Get(63758), StringTable.Get(63758), StringTable.Get(63739), "F1", "wild", StringTable.Get(63758), StringTable.Get(63739), "HighLimitRed", StringTable.Get(63758), "UnityEngine.Texture2D", StringTable.Get(63739), StringTable.Get(63758), "F1", StringTable.Get(63739), StringTable.Get(63758), "F1", StringTable.Get(63758), "wild", "F1", StringTable.Get(63739), StringTable.Get(63758), "S09", "wild", StringTable.Get(63758), StringTable.Get(63739), "F1", "wild", "wild", StringTable.Get(63758), "S11", "P4", "HighLimitRed", StringTable.Get(63758), "P4", "P4", StringTable.Get(63758), "P5", "P3", StringTable.Get(63758), StringTable.Get(63739), "S10", StringTable.Get(63758), "wild", "F1", "O5", "S10", "UnityEngine.Texture2D", "O5", StringTable.Get(63758), StringTable.Get(63739) },
                    new string[] { StringTable.Get(63758), "S10", StringTable.Get(63739), "S10", "S10", StringTable.Get(63739), "P3", "S10", StringTable.Get(63758), StringTable.Get(63739), "S10", "S10", StringTable.Get(63758), "P3", "wild", "S10", StringTable.Get(63758), StringTable.Get(63758), StringTable.Get(63739), "S10", "HighLimitRed", StringTable.Get(63758), StringTable.Get(63739), StringTable.Get(63739), "P3", StringTable.Get(63758), StringTable.Get(63739), StringTable.Get(63739), StringTable.Get(63758), StringTable.Get(63758), "HighLimitRed", "HighLimitRed", StringTable.Get(63758), "UnityEngine.Texture2D", StringTable.Get(63739), "HighLimitRed", StringTable.Get(63758), StringTable.Get(63758), "HighLimitRed", "F1", StringTable.Get(63758), StringTable.Get(63758), "P3", StringTable.Get(63758), "O5", StringTable.Get(63758), "S09", StringTable.Get(63739), StringTable.Get(63758), "UnityEngine.Texture2D", StringTable.Get(63758), "S11", StringTable.Get(63758), StringTable.Get(63739), "O5", StringTable.Get(63739), "P4", "P4", "O5", StringTable.Get(63739), "S11", StringTable.Get(63739), "P4", "P4", StringTable.Get(63739), "O5", "S11", StringTable.Get(63739), "S11", StringTable.Get(63739), "P4", "P4", "O5", "HighLimitRed", "S11", "P5", StringTable.Get(63739), "HighLimitRed", "S10", "S10" },
                    new string[] { "S09", "HighLimitRed", "S10", "F1", "S09", "wild", "UnityEngine.Texture2D", StringTable.Get(63739), "S09", "HighLimitRed", "S10", "F1", "HighLimitRed", "HighLimitRed", "F1", "F1", "S09", "HighLimitRed", "F1", "S09", "HighLimitRed", "F1", "F1", "S09", "HighLimitRed", StringTable.Get(63758), "F1", "P4", "P4", "S09", "HighLimitRed", "F1", "F1", "S09", "S09", "HighLimitRed", "F1", "S09", "S09", "F1", "HighLimitRed", "HighLimitRed", "S09", "HighLimitRed", "S09", "HighLimitRed", "S09", "HighLimitRed", "F1", "HighLimitRed", "S10", "S10", "HighLimitRed", "F1", "F1", "S10", "UnityEngine.Texture2D", "S10", "F1", "HighLimitRed", "S09", "S10", "F1", "S09", "P4", "P4", "S09", "P4", "P4", "S11", "S09", "P4", "P4", "S09", "P4", "P4", "P4", "O5", "HighLimitRed", "P4", "P4", "P4", "S09", "F1", "P4", "P4", "S11", "F1", "S09", "HighLimitRed", "P5", "S09" }
                };
            }
            // These two tags are the only ones for which getReelItems and getReelWeights return
            // the ten-item lists. Those two lists are separate from the strips returned here.
            if (_ == StringTable.Get(62707) || _ == StringTable.Get(62762))
            {
                // In each of the five strips the middle holds an unbroken run of
                // StringTable.Get(63777): seven entries on reel one, eight on reels two and three,
                // nine on reels four and five, with ordinary symbols on both sides.
                return new string[][]
                {
                    new string[] { "S09", "UnityEngine.Texture2D", "S10", "S11", "O5", "P4", "S11", "S09", "F1", "O5", "S11", StringTable.Get(63758), "P5", "S10", "F1", "wild", "O5", "P4", "S11", "S10", StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), "wild", "UnityEngine.Texture2D", "O5", "S11", "S10", StringTable.Get(63758), "P4", "S09", "HighLimitRed", "O5", "S11", "HighLimitRed", "wild", "S10", "O5", "P5", "S11", "S10", "P5", "S11" },
                    new string[] { "S11", "O5", "P3", "S11", "S09", "P5", "S11", "wild", "P4", "S10", "HighLimitRed", "S09", "wild", "S09", "F1", "S11", "wild", "P4", "S11", "S09", "P5", StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63758), "UnityEngine.Texture2D", "HighLimitRed", "S10", "P4", "S10", "O5", "P4", "S09", "F1", StringTable.Get(63758), "S09", "UnityEngine.Texture2D", "S11", "O5", "F1", "S09" },
                    new string[] { "P5", StringTable.Get(63758), "HighLimitRed", "P5", "O5", "P4", "S11", "HighLimitRed", "wild", "P5", "S09", "F1", "S11", "P5", "S09", "F1", "S11", "HighLimitRed", "wild", StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), "P5", "S09", "HighLimitRed", "S11", "P5", "S09", "P4", "S09", "F1", "S10", "P3", "S11", "HighLimitRed", "S10", "UnityEngine.Texture2D", "wild", "HighLimitRed", "S11", "S10", "F1", "S09", "wild" },
                    new string[] { "S10", "P5", "S11", "F1", "wild", StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), "P5", "S10", "HighLimitRed", "wild", "F1", "O5", "P3", StringTable.Get(63758), "HighLimitRed", "S09", "P4", "HighLimitRed", StringTable.Get(63758), "F1", "O5", "HighLimitRed", "S09", "wild", "UnityEngine.Texture2D", "O5", "P4", "S10", StringTable.Get(63758), "F1", "HighLimitRed", "wild", "P4", "O5", "P5" },
                    new string[] { "O5", "S09", "HighLimitRed", StringTable.Get(63758), "S09", StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), "P5", "S10", "P4", "wild", StringTable.Get(63758), "UnityEngine.Texture2D", "F1", "wild", StringTable.Get(63758), "S09", "P5", "HighLimitRed", "O5", "P4", "S11", "S09", "P5", "O5", "S10", "HighLimitRed", "O5", "P3", "S10", "F1", "wild", "P5", "O5", "HighLimitRed", "P5" }
                };
            }
            // These three tags are the group that getReelItems, getReelWeights,
            // getReelWeightsForVariable, machineHasConstantVariableInFreeSpins and
            // getVariableWeightStrings all recognise, so a change to this tag list should be
            // mirrored in those methods.
            if (_ == StringTable.Get(48147) || _ == StringTable.Get(62803) || _ == StringTable.Get(62846))
            {
                // These strips are far longer than the others and mostly consist of long runs of
                // StringTable.Get(63777), split by shorter stretches of ordinary symbols. The
                // third strip also has a short run of five such entries between two ordinary
                // stretches near its end.
                return new string[][]
                {
                    new string[] { StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), "wild", "S11", "HighLimitRed", "S09", "S10", "wild", "wild", "HighLimitRed", "S09", "F1", "O5", "S11", "P5", "wild", "S11", "O5", "S11", "wild", "S09", "S11", "F1", "S09", "HighLimitRed", "S11", "S11", "F1", "O5", "S09", "F1", "S09", StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), "wild", "S11", "P5", "O5", "S09", "wild", "wild", "HighLimitRed", "S09", "F1", "O5", "S11", "HighLimitRed", "wild", "P3", "wild", "O5", "S11", "P4", "O5", "S09", "F1", "S11", "S09", "F1", "S11", "S11", "HighLimitRed", "O5", "S09", "wild", "O5", "P4", "O5", "S10", "wild" },
                    new string[] { StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), "P3", "P5", "S09", "P4", "HighLimitRed", "wild", "P5", "O5", "S09", "wild", "S10", "F1", "wild", "P4", "S10", "S09", "O5", "P5", "S10", "F1", "S09", "wild", "S11", "S10", "S09", "O5", "wild", "S10", "O5", StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), "P3", "P5", "O5", "P4", "wild", "P5", "S10", "S09", "S11", "S10", "F1", "wild", "P4", "S10", "S09", "O5", "P5", "S10", "F1", "wild", "S09", "F1", "O5", "S10", "S09", "O5", "F1", "S10", "O5", "wild", "O5", "P4", "S09", "wild", "F1", "wild", "S10", "S09", "P4", "S10", "F1" },
                    new string[] { StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), "S10", "O5", "S11", "P5", "HighLimitRed", "S11", "wild", "wild", "S09", "P4", "O5", "F1", "S10", "P4", "S11", "P5", "S11", "HighLimitRed", "wild", "O5", "wild", "S10", "HighLimitRed", "wild", "S11", "S09", "O5", "HighLimitRed", "wild", "P5", "O5", "S10", "S11", StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), "O5", "P5", "S10", StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), "wild", "S11", "O5", "O5", "S10", "S11", "HighLimitRed", "P5", "P3", "wild", "HighLimitRed", "wild", "O5", "S10", "S11", "S10", "P5", "S11", "HighLimitRed", "wild", "wild", "P5", "O5", "wild", "S10", "S11", "S10", "O5", "HighLimitRed", "wild", "S10", "O5", "S10", "S11", "P5", "O5", "S10", "S11" },
                    new string[] { StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), "S11", "O5", "F1", "HighLimitRed", "HighLimitRed", "wild", "F1", "HighLimitRed", "S11", "S11", "HighLimitRed", "P4", "S11", "wild", "F1", "S11", "S11", "P5", "S10", StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), "wild", "O5", "HighLimitRed", "P3", "F1", "P4", "wild", "F1", "S11", "HighLimitRed", "O5", "HighLimitRed", "P4", "S11", "wild", "F1", "O5", "S11", "HighLimitRed", "F1", "S09", "HighLimitRed", "O5", "wild", "P5", "HighLimitRed", "F1", "S11", "HighLimitRed", "S10", "F1", "HighLimitRed", "O5", "wild", "HighLimitRed", "F1" },
                    new string[] { StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), "F1", "S09", "P3", "wild", "P5", "wild", "wild", "P4", "S11", "F1", "P5", "O5", "wild", "HighLimitRed", "F1", "S11", "P4", "S09", "HighLimitRed", "P5", "S10", "F1", "O5", "F1", "S10", "P5", "wild", "wild", StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), StringTable.Get(63777), "F1", "S09", "wild", "P5", "S10", "O5", "P5", "S11", "P4", "F1", "O5", "S10", "P5", "F1", "S11", "P4", "S09", "P5", "S10", "F1", "O5", "F1", "S10", "P5", "wild", "S09" }
                };
            }
            // These three tags are the only ones for which ShouldResetReelAfterSpin returns false,
            // so both methods must be kept in step if the group changes.
            if (_ == StringTable.Get(49377) || _ == StringTable.Get(62877) || _ == StringTable.Get(62922))
            {
                // Unlike the earlier tables, these strips hold runs of one symbol. Reel one starts
                // with "wild" followed by five "HighLimitRed" and later has two runs of six "P5".
                // Reel four has seven "HighLimitRed" in a row and seven "P4" in a row.
                return new string[][]
                {
                    new string[] { "wild", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", StringTable.Get(63758), "S09", "S11", "UnityEngine.Texture2D", "S09", "P4", "P4", "P4", "P4", "S11", "S09", StringTable.Get(63758), "O5", "F1", StringTable.Get(63739), StringTable.Get(63758), "S09", "F1", "S10", "P5", "P5", "P5", "P5", "P5", "P5", "S09", StringTable.Get(63739), "UnityEngine.Texture2D", "S10", "S11", "wild", "S10", "S09", "S11", "UnityEngine.Texture2D", StringTable.Get(63739), "F1", "S09", "F1", StringTable.Get(63758), StringTable.Get(63758), "P5", "P5", "P5", "P5", "P5", "P5", "S10", StringTable.Get(63758), "UnityEngine.Texture2D", StringTable.Get(63739), "F1" },
                    new string[] { "UnityEngine.Texture2D", "wild", StringTable.Get(63739), "HighLimitRed", "S09", "wild", "O5", "S10", "F1", StringTable.Get(63758), "P5", "P5", "P5", "P5", "wild", "S09", "O5", "wild", "F1", "S11", "P4", "P4", "P4", "P4", "P4", "P3", "P3", "P3", "P3", "P3", StringTable.Get(63758), "O5", "UnityEngine.Texture2D", "wild", "S09", StringTable.Get(63739), "S10", "O5", "S09", "wild", "UnityEngine.Texture2D", "O5", "S09", StringTable.Get(63758), "O5", "F1", "O5", "UnityEngine.Texture2D", "wild", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "O5", "S09", "wild", "F1" },
                    new string[] { "S10", "P4", "O5", StringTable.Get(63758), "UnityEngine.Texture2D", "S10", StringTable.Get(63739), "F1", "S11", "O5", "HighLimitRed", "S11", "F1", "O5", "UnityEngine.Texture2D", "wild", "F1", StringTable.Get(63739), "P3", "P3", "P3", "P3", "P3", "S11", "O5", "F1", "P5", "P5", "P5", "P5", "O5", "F1", StringTable.Get(63739), "S11", "UnityEngine.Texture2D", "O5", "O5", "S09", "S10", "wild", "HighLimitRed", "O5", "S11", "F1", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "P4", "P4", "P4", "P4", "P4", "P4", StringTable.Get(63739), "O5", "S09", "S10", "UnityEngine.Texture2D", "wild" },
                    new string[] { "wild", "S09", "S10", "O5", "P3", "P3", "P3", "P3", "P3", "S11", "wild", "HighLimitRed", "S09", "S11", "wild", "F1", StringTable.Get(63739), "S09", "O5", "P4", "S10", "F1", "S11", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", StringTable.Get(63739), "F1", "P4", StringTable.Get(63758), "S10", "S09", "P4", "P4", "P4", "P4", "P4", "P4", "P4", "wild", "S11", "P5", "S10", "S11", "S09", "wild", "O5", "F1", "S10", "P5", "P5", "P5", "P5", "wild", "F1", "S10" },
                    new string[] { "F1", "wild", "S09", "S10", "F1", "wild", StringTable.Get(63758), "S09", "P4", "O5", StringTable.Get(63739), "P3", "P3", "P3", "P3", "P3", "O5", "P4", "P4", "P4", "P4", "P4", "P4", "P4", "S11", "S09", StringTable.Get(63758), "wild", "F1", "S10", "O5", "P5", "P5", "P5", "P5", "wild", "S10", "S11", "F1", "O5", "S09", StringTable.Get(63739), "wild", "F1", "F1", "O5", "S11", "F1", "wild", StringTable.Get(63739), "S09", "F1", StringTable.Get(63758), "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed" }
                };
            }
            // Starts a family of three five-reel tables. Their reel one strips match entry for
            // entry; the next two branches differ from this one only on reels two to five.
            if (_ == StringTable.Get(62955) || _ == StringTable.Get(63026) || _ == StringTable.Get(63095))
            {
                // The base layout of the family. Reels two to five mix runs of "P3", "P4" and
                // "P5", for example reel two opens with four "P5" and later has five "P4" followed
                // by five "P3".
                return new string[][]
                {
                    new string[] { "S09", "P4", "P4", "P4", "P4", "S11", "S09", "wild", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", StringTable.Get(63758), "S09", "S11", "UnityEngine.Texture2D", StringTable.Get(63758), "P5", "P5", "P5", "P5", "P5", "P5", "S10", StringTable.Get(63758), "UnityEngine.Texture2D", StringTable.Get(63739), "F1", "wild", "S10", "S09", "S11", "UnityEngine.Texture2D", StringTable.Get(63739), "F1", "S09", StringTable.Get(63758), "O5", "F1", StringTable.Get(63739), StringTable.Get(63758), "S09", "F1", "S10", "P5", "P5", "P5", "P5", "P5", "P5", "S09", StringTable.Get(63739), "UnityEngine.Texture2D", "S10", "S11", "F1", StringTable.Get(63758) },
                    new string[] { "P5", "P5", "P5", "P5", "wild", "S09", "O5", "UnityEngine.Texture2D", "wild", StringTable.Get(63739), "P3", "S09", "wild", "O5", "S10", "F1", StringTable.Get(63758), "O5", "UnityEngine.Texture2D", "wild", "P3", "P3", "P3", "P3", "P3", "O5", "S09", "wild", "F1", "S10", "O5", "S09", "wild", "UnityEngine.Texture2D", "O5", "S09", StringTable.Get(63758), "wild", "F1", "S11", "P4", "P4", "P4", "P4", "P4", "P3", "P3", "P3", "P3", "P3", StringTable.Get(63758), "O5", "UnityEngine.Texture2D", "wild", "S09", StringTable.Get(63739), "O5", "F1" },
                    new string[] { "P3", "S11", "F1", "O5", "UnityEngine.Texture2D", "wild", "F1", "S10", "P4", "O5", StringTable.Get(63758), "UnityEngine.Texture2D", "S10", StringTable.Get(63739), "F1", "S11", "O5", "P4", "P4", "P4", "P4", "P4", "P4", StringTable.Get(63739), "O5", "S09", "S10", "UnityEngine.Texture2D", "wild", "O5", "S09", "S10", "wild", "P3", "O5", "S11", "F1", StringTable.Get(63739), "P3", "P3", "P3", "P3", "P3", "S11", "O5", "F1", "P5", "P5", "P5", "P5", "O5", "F1", StringTable.Get(63739), "S11", "UnityEngine.Texture2D", "O5", "P3", "P3", "P3", "P3" },
                    new string[] { "wild", "P3", "S09", "S11", "wild", "F1", StringTable.Get(63739), "wild", "S09", "S10", "O5", "P3", "P3", "P3", "P3", "P3", "S11", "S09", "wild", "O5", "F1", "S10", "P5", "P5", "P5", "P5", "wild", "F1", "S10", "P4", "P4", "P4", "P4", "P4", "P4", "P4", "wild", "S09", "O5", "P4", "S10", "F1", "S11", "P3", "P3", "P3", "P3", "P3", "P3", "P3", StringTable.Get(63739), "F1", "P4", StringTable.Get(63758), "S10", "S09", "S11", "P5", "S10", "S11" },
                    new string[] { StringTable.Get(63739), "P3", "P3", "P3", "P3", "P3", "O5", "F1", "wild", "S09", "S10", "F1", "wild", StringTable.Get(63758), "S09", "P4", "O5", "S11", "F1", "wild", StringTable.Get(63739), "S09", "F1", StringTable.Get(63758), "P3", "P3", "P3", "P3", "P3", "S10", "S11", "F1", "O5", "S09", StringTable.Get(63739), "wild", "F1", "P4", "P4", "P4", "P4", "P4", "P4", "P4", "S11", "S09", StringTable.Get(63758), "wild", "F1", "S10", "O5", "P5", "P5", "P5", "P5", "wild", "F1", "O5" }
                };
            }
            // Three more tags mapped to a variant of the previous table.
            if (_ == StringTable.Get(63152) || _ == StringTable.Get(63223) || _ == StringTable.Get(63292))
            {
                // Same positions as the table above, except each "P5" on reels two to five is "P3"
                // here. For example, reel two opens with four "P3" where the table above has four
                // "P5", and reel five's run of four "P5" becomes four "P3". Reel one is unchanged
                // and still holds its "P5" runs.
                return new string[][]
                {
                    new string[] { "S09", "P4", "P4", "P4", "P4", "S11", "S09", "wild", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", StringTable.Get(63758), "S09", "S11", "UnityEngine.Texture2D", StringTable.Get(63758), "P5", "P5", "P5", "P5", "P5", "P5", "S10", StringTable.Get(63758), "UnityEngine.Texture2D", StringTable.Get(63739), "F1", "wild", "S10", "S09", "S11", "UnityEngine.Texture2D", StringTable.Get(63739), "F1", "S09", StringTable.Get(63758), "O5", "F1", StringTable.Get(63739), StringTable.Get(63758), "S09", "F1", "S10", "P5", "P5", "P5", "P5", "P5", "P5", "S09", StringTable.Get(63739), "UnityEngine.Texture2D", "S10", "S11", "F1", StringTable.Get(63758) },
                    new string[] { "P3", "P3", "P3", "P3", "wild", "S09", "O5", "UnityEngine.Texture2D", "wild", StringTable.Get(63739), "P3", "S09", "wild", "O5", "S10", "F1", StringTable.Get(63758), "O5", "UnityEngine.Texture2D", "wild", "P3", "P3", "P3", "P3", "P3", "O5", "S09", "wild", "F1", "S10", "O5", "S09", "wild", "UnityEngine.Texture2D", "O5", "S09", StringTable.Get(63758), "wild", "F1", "S11", "P4", "P4", "P4", "P4", "P4", "P3", "P3", "P3", "P3", "P3", StringTable.Get(63758), "O5", "UnityEngine.Texture2D", "wild", "S09", StringTable.Get(63739), "O5", "F1" },
                    new string[] { "P3", "S11", "F1", "O5", "UnityEngine.Texture2D", "wild", "F1", "S10", "P4", "O5", StringTable.Get(63758), "UnityEngine.Texture2D", "S10", StringTable.Get(63739), "F1", "S11", "O5", "P4", "P4", "P4", "P4", "P4", "P4", StringTable.Get(63739), "O5", "S09", "S10", "UnityEngine.Texture2D", "wild", "O5", "S09", "S10", "wild", "P3", "O5", "S11", "F1", StringTable.Get(63739), "P3", "P3", "P3", "P3", "P3", "S11", "O5", "F1", "P3", "P3", "P3", "P3", "O5", "F1", StringTable.Get(63739), "S11", "UnityEngine.Texture2D", "O5", "P3", "P3", "P3", "P3" },
                    new string[] { "wild", "P3", "S09", "S11", "wild", "F1", StringTable.Get(63739), "wild", "S09", "S10", "O5", "P3", "P3", "P3", "P3", "P3", "S11", "S09", "wild", "O5", "F1", "S10", "P3", "P3", "P3", "P3", "wild", "F1", "S10", "P4", "P4", "P4", "P4", "P4", "P4", "P4", "wild", "S09", "O5", "P4", "S10", "F1", "S11", "P3", "P3", "P3", "P3", "P3", "P3", "P3", StringTable.Get(63739), "F1", "P4", StringTable.Get(63758), "S10", "S09", "S11", "P3", "S10", "S11" },
                    new string[] { StringTable.Get(63739), "P3", "P3", "P3", "P3", "P3", "O5", "F1", "wild", "S09", "S10", "F1", "wild", StringTable.Get(63758), "S09", "P4", "O5", "S11", "F1", "wild", StringTable.Get(63739), "S09", "F1", StringTable.Get(63758), "P3", "P3", "P3", "P3", "P3", "S10", "S11", "F1", "O5", "S09", StringTable.Get(63739), "wild", "F1", "P4", "P4", "P4", "P4", "P4", "P4", "P4", "S11", "S09", StringTable.Get(63758), "wild", "F1", "S10", "O5", "P3", "P3", "P3", "P3", "wild", "F1", "O5" }
                };
            }
            // Three more tags for the last table of this family.
            if (_ == StringTable.Get(63349) || _ == StringTable.Get(63420) || _ == StringTable.Get(63489))
            {
                // Builds on the table above by also turning each "P4" on reels two to five into
                // "P3". Reel two's five "P4" plus five "P3" become ten "P3" in a row, and reel
                // four's seven "P4" become seven "P3". Reel one keeps its "P4" and "P5" entries
                // unchanged.
                return new string[][]
                {
                    new string[] { "S09", "P4", "P4", "P4", "P4", "S11", "S09", "wild", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", StringTable.Get(63758), "S09", "S11", "UnityEngine.Texture2D", StringTable.Get(63758), "P5", "P5", "P5", "P5", "P5", "P5", "S10", StringTable.Get(63758), "UnityEngine.Texture2D", StringTable.Get(63739), "F1", "wild", "S10", "S09", "S11", "UnityEngine.Texture2D", StringTable.Get(63739), "F1", "S09", StringTable.Get(63758), "O5", "F1", StringTable.Get(63739), StringTable.Get(63758), "S09", "F1", "S10", "P5", "P5", "P5", "P5", "P5", "P5", "S09", StringTable.Get(63739), "UnityEngine.Texture2D", "S10", "S11", "F1", StringTable.Get(63758) },
                    new string[] { "P3", "P3", "P3", "P3", "wild", "S09", "O5", "UnityEngine.Texture2D", "wild", StringTable.Get(63739), "P3", "S09", "wild", "O5", "S10", "F1", StringTable.Get(63758), "O5", "UnityEngine.Texture2D", "wild", "P3", "P3", "P3", "P3", "P3", "O5", "S09", "wild", "F1", "S10", "O5", "S09", "wild", "UnityEngine.Texture2D", "O5", "S09", StringTable.Get(63758), "wild", "F1", "S11", "P3", "P3", "P3", "P3", "P3", "P3", "P3", "P3", "P3", "P3", StringTable.Get(63758), "O5", "UnityEngine.Texture2D", "wild", "S09", StringTable.Get(63739), "O5", "F1" },
                    new string[] { "P3", "S11", "F1", "O5", "UnityEngine.Texture2D", "wild", "F1", "S10", "P3", "O5", StringTable.Get(63758), "UnityEngine.Texture2D", "S10", StringTable.Get(63739), "F1", "S11", "O5", "P3", "P3", "P3", "P3", "P3", "P3", StringTable.Get(63739), "O5", "S09", "S10", "UnityEngine.Texture2D", "wild", "O5", "S09", "S10", "wild", "P3", "O5", "S11", "F1", StringTable.Get(63739), "P3", "P3", "P3", "P3", "P3", "S11", "O5", "F1", "P3", "P3", "P3", "P3", "O5", "F1", StringTable.Get(63739), "S11", "UnityEngine.Texture2D", "O5", "P3", "P3", "P3", "P3" },
                    new string[] { "wild", "P3", "S09", "S11", "wild", "F1", StringTable.Get(63739), "wild", "S09", "S10", "O5", "P3", "P3", "P3", "P3", "P3", "S11", "S09", "wild", "O5", "F1", "S10", "P3", "P3", "P3", "P3", "wild", "F1", "S10", "P3", "P3", "P3", "P3", "P3", "P3", "P3", "wild", "S09", "O5", "P3", "S10", "F1", "S11", "P3", "P3", "P3", "P3", "P3", "P3", "P3", StringTable.Get(63739), "F1", "P3", StringTable.Get(63758), "S10", "S09", "S11", "P3", "S10", "S11" },
                    new string[] { StringTable.Get(63739), "P3", "P3", "P3", "P3", "P3", "O5", "F1", "wild", "S09", "S10", "F1", "wild", StringTable.Get(63758), "S09", "P3", "O5", "S11", "F1", "wild", StringTable.Get(63739), "S09", "F1", StringTable.Get(63758), "P3", "P3", "P3", "P3", "P3", "S10", "S11", "F1", "O5", "S09", StringTable.Get(63739), "wild", "F1", "P3", "P3", "P3", "P3", "P3", "P3", "P3", "S11", "S09", StringTable.Get(63758), "wild", "F1", "S10", "O5", "P3", "P3", "P3", "P3", "wild", "F1", "O5" }
                };
            }
            // The tag here is read from Glb when the method runs, not from StringTable. If that
            // value ever equals a tag matched in an earlier branch, the earlier table is returned
            // instead. This value is also one of the three tags for which hasFreeSpinsReel returns
            // true.
            if (_ == Glb.CPLSS_LINKITUP_SPIN_GLOBAL)
            {
                // Five shorter strips. Reel one has fewer entries than reels two to five, which
                // differ from each other by one or two entries.
                return new string[][]
                {
                    new string[] { "O5", "S09", "P3", "HighLimitRed", "P4", "O5", "S09", "F1", StringTable.Get(63758), "S09", "O5", "S10", "HighLimitRed", "wild", "F1", "HighLimitRed", "UnityEngine.Texture2D", "P5", "HighLimitRed", StringTable.Get(63739), "P5", "S11", "S09", "F1", "P5", "S09", "S11", "P5", "wild", "F1", StringTable.Get(63758), "S10", "HighLimitRed", "O5", "F1", StringTable.Get(63739), "P5", "S11", "S10", "F1" },
                    new string[] { "S11", "S10", "P3", "P5", "S10", "S09", StringTable.Get(63739), "HighLimitRed", "P5", "P4", "O5", "S09", "F1", StringTable.Get(63758), "P5", "HighLimitRed", StringTable.Get(63739), "F1", "HighLimitRed", "S11", "S10", "S09", "UnityEngine.Texture2D", "P4", "wild", "P5", "S11", "S10", "O5", StringTable.Get(63758), "P5", "P4", "S11", "S10", "P5", "O5", "S10", "P5", "S11", "P4", "wild", "HighLimitRed" },
                    new string[] { "S09", "F1", "P3", "S09", "wild", "HighLimitRed", StringTable.Get(63758), "P4", "F1", "wild", "P5", "P4", "S11", "S09", "S10", StringTable.Get(63758), "F1", "P4", "UnityEngine.Texture2D", "F1", "S09", "wild", "HighLimitRed", "S11", "F1", "O5", "wild", "S10", StringTable.Get(63758), "P5", "S11", "HighLimitRed", StringTable.Get(63739), "P4", "wild", "F1", "O5", "HighLimitRed", "S10", "S11", "HighLimitRed", "O5" },
                    new string[] { StringTable.Get(63739), "O5", "P4", StringTable.Get(63758), "P5", "S11", "P4", "P5", StringTable.Get(63758), "S10", "S09", "UnityEngine.Texture2D", "F1", StringTable.Get(63758), "HighLimitRed", "P5", "P3", "F1", "wild", "HighLimitRed", "O5", "P5", "S11", "P4", "P5", "O5", "P4", "S10", "S11", "S09", "UnityEngine.Texture2D", "S10", "O5", "P5", StringTable.Get(63739), "HighLimitRed", "wild", "P4", "S11", "S10", "S09", "P3", "F1" },
                    new string[] { "S10", "HighLimitRed", "P3", "S10", "wild", "F1", "S11", "HighLimitRed", "F1", "O5", "S09", StringTable.Get(63758), "HighLimitRed", "S10", "wild", "F1", "S11", "P5", "S09", "wild", "P4", "UnityEngine.Texture2D", "S11", "P5", "wild", "F1", "O5", "HighLimitRed", StringTable.Get(63739), "S10", "HighLimitRed", "S11", "P4", "F1", StringTable.Get(63758), "S10", "P5", "wild", "P4", "S11", "S10", "P4", StringTable.Get(63739) }
                };
            }
            // Matched on a single tag rather than a group of two or three.
            if (_ == StringTable.Get(63591))
            {
                // Five strips close in length to one another, each with "UnityEngine.Texture2D"
                // twice except reel one, which has it once.
                return new string[][]
                {
                    new string[] { "O5", "S09", "P3", "HighLimitRed", "P4", "S11", "S09", "S10", StringTable.Get(63758), "F1", "O5", "P5", "P4", "wild", "F1", "HighLimitRed", "UnityEngine.Texture2D", "P5", "HighLimitRed", StringTable.Get(63739), "F1", "S11", "P5", "HighLimitRed", StringTable.Get(63758), "F1", "S09", "P5", StringTable.Get(63739), "S10", "S09", "wild", "F1", "S10" },
                    new string[] { "S11", "S10", "P3", "F1", "HighLimitRed", "P5", StringTable.Get(63739), "HighLimitRed", "wild", "P5", "S11", "S10", "wild", "HighLimitRed", "S10", "P5", "UnityEngine.Texture2D", "P4", "S11", "P5", "S10", StringTable.Get(63758), "S09", StringTable.Get(63739), "P5", "wild", "O5", "S10", "UnityEngine.Texture2D", "P4", "S11", "S10", "O5", "S09", "HighLimitRed", "P5" },
                    new string[] { "S09", "F1", "P3", "P4", "wild", "HighLimitRed", "S10", StringTable.Get(63739), "O5", "P4", "F1", "O5", "S09", "wild", "S10", "P4", "UnityEngine.Texture2D", "F1", "S10", StringTable.Get(63758), "P4", "S09", "P3", "P4", "S09", "O5", "F1", "P4", "UnityEngine.Texture2D", "HighLimitRed", "S09", "S11", StringTable.Get(63758), "F1", "S11", "P5" },
                    new string[] { "S10", "S09", "UnityEngine.Texture2D", "F1", StringTable.Get(63739), "HighLimitRed", "P5", "wild", "HighLimitRed", StringTable.Get(63758), "S10", "O5", "P5", "wild", "S11", "S09", "UnityEngine.Texture2D", "S10", "O5", "P4", "S09", "S11", "HighLimitRed", "F1", "P5", StringTable.Get(63758), "S11", "S09", "P3", "S10", "O5", "F1", StringTable.Get(63739), "P4", "HighLimitRed", "wild" },
                    new string[] { "S10", "HighLimitRed", "P3", "S10", "wild", "F1", "S11", "P4", "HighLimitRed", "O5", "S09", StringTable.Get(63739), "HighLimitRed", "S10", StringTable.Get(63758), "P4", "UnityEngine.Texture2D", "S11", "P5", "HighLimitRed", "S10", "F1", "O5", "P5", "wild", "F1", StringTable.Get(63758), "P4", "UnityEngine.Texture2D", "S11", "P5", "wild", "S09", "O5", StringTable.Get(63739), "S09" }
                };
            }
            // Matched through Glb, like the branch above. This value is also one of
            // hasFreeSpinsReel's three true cases. It is the first of six related six-reel tables.
            if (_ == Glb.SGMAZTECA_SPIN_GLOBAL)
            {
                // The base six-reel layout. Reels one to five are long strips with runs such as
                // five "HighLimitRed" or six "P5". Reel six is much shorter, so callers must not
                // reuse one reel's length for another.
                return new string[][]
                {
                    new string[] { "O5", "P4", "P4", "P4", "P4", "P4", "P4", "S11", "wild", "UnityEngine.Texture2D", "UnityEngine.Texture2D", "O5", "S11", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", StringTable.Get(63739), "S11", "S09", "O5", "S09", "wild", StringTable.Get(63739), "UnityEngine.Texture2D", "UnityEngine.Texture2D", "S10", "wild", "P5", "P5", "P5", "P5", "P5", "P5", "S11", "S10", "UnityEngine.Texture2D", "UnityEngine.Texture2D", "S11", StringTable.Get(63758), "S09", "S10", "S09", StringTable.Get(63739), "S11", "F1", "F1", "F1", "F1", "F1", "F1", StringTable.Get(63739), "S11", "UnityEngine.Texture2D", "UnityEngine.Texture2D", StringTable.Get(63758) },
                    new string[] { "P5", "P5", "P5", "P5", "P5", "O5", "S10", "UnityEngine.Texture2D", "UnityEngine.Texture2D", StringTable.Get(63739), "F1", "F1", "F1", "F1", "S10", "S11", "UnityEngine.Texture2D", "UnityEngine.Texture2D", StringTable.Get(63739), "O5", "S09", "S10", "S09", StringTable.Get(63758), "O5", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "O5", "wild", "S09", "S11", "S09", "O5", "wild", "UnityEngine.Texture2D", "UnityEngine.Texture2D", "S10", StringTable.Get(63758), "P4", "P4", "P4", "P4", "P4", StringTable.Get(63758), StringTable.Get(63739), "P3", "P3", "P3", "P3", "P3", "wild", StringTable.Get(63739), "UnityEngine.Texture2D", "UnityEngine.Texture2D", StringTable.Get(63758) },
                    new string[] { "O5", "UnityEngine.Texture2D", "UnityEngine.Texture2D", "wild", StringTable.Get(63739), "F1", "F1", "F1", "F1", "S10", "S09", "O5", "S09", StringTable.Get(63758), "UnityEngine.Texture2D", "UnityEngine.Texture2D", "O5", "S10", "P4", "P4", "P4", "P4", "P4", StringTable.Get(63758), "S11", "S09", "S10", "S09", "wild", StringTable.Get(63758), "UnityEngine.Texture2D", "UnityEngine.Texture2D", "S10", "wild", "P3", "P3", "P3", "P3", "P3", "S10", "O5", "P5", "P5", "P5", "P5", "P5", "O5", "S11", "UnityEngine.Texture2D", "UnityEngine.Texture2D", StringTable.Get(63758), "O5", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", StringTable.Get(63739) },
                    new string[] { "wild", "S09", "S11", "S09", "O5", "wild", "F1", "F1", "F1", "F1", "F1", StringTable.Get(63739), "S09", "S10", "S09", "wild", StringTable.Get(63758), "P3", "P3", "P3", "P3", "P3", "S10", StringTable.Get(63739), "S09", StringTable.Get(63758), "S09", "S11", "S10", "P5", "P5", "P5", "P5", "P5", "S10", "wild", "S09", "S11", "S09", "S10", "wild", "P4", "P4", "P4", "P4", "P4", "P4", "S10", "wild", "S09", "O5", "S09", StringTable.Get(63758), "S10", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed" },
                    new string[] { StringTable.Get(63739), "P3", "P3", "P3", "P3", "P3", "P3", "O5", "S09", "wild", "S09", "S10", StringTable.Get(63758), "F1", "F1", "F1", "F1", "F1", "wild", StringTable.Get(63758), "S09", "O5", "S09", "wild", "S10", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "S10", "S11", "S09", "O5", "S09", StringTable.Get(63739), "wild", "P4", "P4", "P4", "P4", "P4", "P4", "S11", "O5", "S09", "wild", "S09", "S11", StringTable.Get(63758), "P5", "P5", "P5", "P5", "P5", "wild", "S10", "S09", "O5" },
                    new string[] { "S10", "P3", "P3", "P3", "P3", "P3", StringTable.Get(63739), StringTable.Get(63758), "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", StringTable.Get(63758), "S11", "P5", "P5", "P5", "P5", StringTable.Get(63739), "P3", "wild", "P4", "P4", "P4", "P4", "S11", "P3", "O5", "S09", StringTable.Get(63739), "S09", "S11", "P3", "S10", "F1", "F1", "F1", "F1", StringTable.Get(63739), "S09" }
                };
            }
            // First variant of the six-reel layout, matched on one tag.
            if (_ == StringTable.Get(63679))
            {
                // Same positions as the table above, except certain "P3" entries on reels two to
                // six are StringTable.Get(60916). Reel two's run of five "P3" becomes four "P3"
                // then that lookup, and reel six's "S11", "P3" pair becomes "S11" followed by the
                // lookup. Reel one is identical to the table above.
                return new string[][]
                {
                    new string[] { "O5", "P4", "P4", "P4", "P4", "P4", "P4", "S11", "wild", "UnityEngine.Texture2D", "UnityEngine.Texture2D", "O5", "S11", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", StringTable.Get(63739), "S11", "S09", "O5", "S09", "wild", StringTable.Get(63739), "UnityEngine.Texture2D", "UnityEngine.Texture2D", "S10", "wild", "P5", "P5", "P5", "P5", "P5", "P5", "S11", "S10", "UnityEngine.Texture2D", "UnityEngine.Texture2D", "S11", StringTable.Get(63758), "S09", "S10", "S09", StringTable.Get(63739), "S11", "F1", "F1", "F1", "F1", "F1", "F1", StringTable.Get(63739), "S11", "UnityEngine.Texture2D", "UnityEngine.Texture2D", StringTable.Get(63758) },
                    new string[] { "P5", "P5", "P5", "P5", "P5", "O5", "S10", "UnityEngine.Texture2D", "UnityEngine.Texture2D", StringTable.Get(63739), "F1", "F1", "F1", "F1", "S10", "S11", "UnityEngine.Texture2D", "UnityEngine.Texture2D", StringTable.Get(63739), "O5", "S09", "S10", "S09", StringTable.Get(63758), "O5", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "O5", "wild", "S09", "S11", "S09", "O5", "wild", "UnityEngine.Texture2D", "UnityEngine.Texture2D", "S10", StringTable.Get(63758), "P4", "P4", "P4", "P4", "P4", StringTable.Get(63758), StringTable.Get(63739), "P3", "P3", "P3", "P3", StringTable.Get(60916), "wild", StringTable.Get(63739), "UnityEngine.Texture2D", "UnityEngine.Texture2D", StringTable.Get(63758) },
                    new string[] { "O5", "UnityEngine.Texture2D", "UnityEngine.Texture2D", "wild", StringTable.Get(63739), "F1", "F1", "F1", "F1", "S10", "S09", "O5", "S09", StringTable.Get(63758), "UnityEngine.Texture2D", "UnityEngine.Texture2D", "O5", "S10", "P4", "P4", "P4", "P4", "P4", StringTable.Get(63758), "S11", "S09", "S10", "S09", "wild", StringTable.Get(63758), "UnityEngine.Texture2D", "UnityEngine.Texture2D", "S10", "wild", StringTable.Get(60916), "P3", "P3", "P3", "P3", "S10", "O5", "P5", "P5", "P5", "P5", "P5", "O5", "S11", "UnityEngine.Texture2D", "UnityEngine.Texture2D", StringTable.Get(63758), "O5", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", StringTable.Get(63739) },
                    new string[] { "wild", "S09", "S11", "S09", "O5", "wild", "F1", "F1", "F1", "F1", "F1", StringTable.Get(63739), "S09", "S10", "S09", "wild", StringTable.Get(63758), StringTable.Get(60916), "P3", "P3", "P3", "P3", "S10", StringTable.Get(63739), "S09", StringTable.Get(63758), "S09", "S11", "S10", "P5", "P5", "P5", "P5", "P5", "S10", "wild", "S09", "S11", "S09", "S10", "wild", "P4", "P4", "P4", "P4", "P4", "P4", "S10", "wild", "S09", "O5", "S09", StringTable.Get(63758), "S10", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed" },
                    new string[] { StringTable.Get(63739), StringTable.Get(60916), "P3", "P3", "P3", "P3", "P3", "O5", "S09", "wild", "S09", "S10", StringTable.Get(63758), "F1", "F1", "F1", "F1", "F1", "wild", StringTable.Get(63758), "S09", "O5", "S09", "wild", "S10", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "S10", "S11", "S09", "O5", "S09", StringTable.Get(63739), "wild", "P4", "P4", "P4", "P4", "P4", "P4", "S11", "O5", "S09", "wild", "S09", "S11", StringTable.Get(63758), "P5", "P5", "P5", "P5", "P5", "wild", "S10", "S09", "O5" },
                    new string[] { "S10", StringTable.Get(60916), "P3", "P3", "P3", "P3", StringTable.Get(63739), StringTable.Get(63758), "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", StringTable.Get(63758), "S11", "P5", "P5", "P5", "P5", StringTable.Get(63739), "P3", "wild", "P4", "P4", "P4", "P4", "S11", StringTable.Get(60916), "O5", "S09", StringTable.Get(63739), "S09", "S11", "P3", "S10", "F1", "F1", "F1", "F1", StringTable.Get(63739), "S09" }
                };
            }
            // Second variant, again matched on one tag.
            if (_ == StringTable.Get(60736))
            {
                // Keeps the StringTable.Get(60916) entries of the table above and turns its runs
                // of "F1" into StringTable.Get(60941). For example, reel two's four "F1" and reel
                // six's four "F1" become four lookups each. On reel one only the first "F1" of its
                // run of six changes, leaving five "F1".
                return new string[][]
                {
                    new string[] { "O5", "P4", "P4", "P4", "P4", "P4", "P4", "S11", "wild", "UnityEngine.Texture2D", "UnityEngine.Texture2D", "O5", "S11", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", StringTable.Get(63739), "S11", "S09", "O5", "S09", "wild", StringTable.Get(63739), "UnityEngine.Texture2D", "UnityEngine.Texture2D", "S10", "wild", "P5", "P5", "P5", "P5", "P5", "P5", "S11", "S10", "UnityEngine.Texture2D", "UnityEngine.Texture2D", "S11", StringTable.Get(63758), "S09", "S10", "S09", StringTable.Get(63739), "S11", StringTable.Get(60941), "F1", "F1", "F1", "F1", "F1", StringTable.Get(63739), "S11", "UnityEngine.Texture2D", "UnityEngine.Texture2D", StringTable.Get(63758) },
                    new string[] { "P5", "P5", "P5", "P5", "P5", "O5", "S10", "UnityEngine.Texture2D", "UnityEngine.Texture2D", StringTable.Get(63739), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), "S10", "S11", "UnityEngine.Texture2D", "UnityEngine.Texture2D", StringTable.Get(63739), "O5", "S09", "S10", "S09", StringTable.Get(63758), "O5", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "O5", "wild", "S09", "S11", "S09", "O5", "wild", "UnityEngine.Texture2D", "UnityEngine.Texture2D", "S10", StringTable.Get(63758), "P4", "P4", "P4", "P4", "P4", StringTable.Get(63758), StringTable.Get(63739), "P3", "P3", "P3", "P3", StringTable.Get(60916), "wild", StringTable.Get(63739), "UnityEngine.Texture2D", "UnityEngine.Texture2D", StringTable.Get(63758) },
                    new string[] { "O5", "UnityEngine.Texture2D", "UnityEngine.Texture2D", "wild", StringTable.Get(63739), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), "S10", "S09", "O5", "S09", StringTable.Get(63758), "UnityEngine.Texture2D", "UnityEngine.Texture2D", "O5", "S10", "P4", "P4", "P4", "P4", "P4", StringTable.Get(63758), "S11", "S09", "S10", "S09", "wild", StringTable.Get(63758), "UnityEngine.Texture2D", "UnityEngine.Texture2D", "S10", "wild", StringTable.Get(60916), "P3", "P3", "P3", "P3", "S10", "O5", "P5", "P5", "P5", "P5", "P5", "O5", "S11", "UnityEngine.Texture2D", "UnityEngine.Texture2D", StringTable.Get(63758), "O5", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", StringTable.Get(63739) },
                    new string[] { "wild", "S09", "S11", "S09", "O5", "wild", StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(63739), "S09", "S10", "S09", "wild", StringTable.Get(63758), StringTable.Get(60916), "P3", "P3", "P3", "P3", "S10", StringTable.Get(63739), "S09", StringTable.Get(63758), "S09", "S11", "S10", "P5", "P5", "P5", "P5", "P5", "S10", "wild", "S09", "S11", "S09", "S10", "wild", "P4", "P4", "P4", "P4", "P4", "P4", "S10", "wild", "S09", "O5", "S09", StringTable.Get(63758), "S10", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed" },
                    new string[] { StringTable.Get(63739), StringTable.Get(60916), "P3", "P3", "P3", "P3", "P3", "O5", "S09", "wild", "S09", "S10", StringTable.Get(63758), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), "wild", StringTable.Get(63758), "S09", "O5", "S09", "wild", "S10", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "S10", "S11", "S09", "O5", "S09", StringTable.Get(63739), "wild", "P4", "P4", "P4", "P4", "P4", "P4", "S11", "O5", "S09", "wild", "S09", "S11", StringTable.Get(63758), "P5", "P5", "P5", "P5", "P5", "wild", "S10", "S09", "O5" },
                    new string[] { "S10", StringTable.Get(60916), "P3", "P3", "P3", "P3", StringTable.Get(63739), StringTable.Get(63758), "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", StringTable.Get(63758), "S11", "P5", "P5", "P5", "P5", StringTable.Get(63739), "P3", "wild", "P4", "P4", "P4", "P4", "S11", StringTable.Get(60916), "O5", "S09", StringTable.Get(63739), "S09", "S11", "P3", "S10", StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(63739), "S09" }
                };
            }
            // Third variant, matched on one tag.
            if (_ == StringTable.Get(60781))
            {
                // Reel one is back to the base table's plain run of six "F1". Reels two to six
                // keep the previous variant's substitutions and also turn each "HighLimitRed" run
                // into StringTable.Get(60968). For example, reel two's five "HighLimitRed" become
                // five lookups, and reel six's four become four.
                return new string[][]
                {
                    new string[] { "O5", "P4", "P4", "P4", "P4", "P4", "P4", "S11", "wild", "UnityEngine.Texture2D", "UnityEngine.Texture2D", "O5", "S11", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", StringTable.Get(63739), "S11", "S09", "O5", "S09", "wild", StringTable.Get(63739), "UnityEngine.Texture2D", "UnityEngine.Texture2D", "S10", "wild", "P5", "P5", "P5", "P5", "P5", "P5", "S11", "S10", "UnityEngine.Texture2D", "UnityEngine.Texture2D", "S11", StringTable.Get(63758), "S09", "S10", "S09", StringTable.Get(63739), "S11", "F1", "F1", "F1", "F1", "F1", "F1", StringTable.Get(63739), "S11", "UnityEngine.Texture2D", "UnityEngine.Texture2D", StringTable.Get(63758) },
                    new string[] { "P5", "P5", "P5", "P5", "P5", "O5", "S10", "UnityEngine.Texture2D", "UnityEngine.Texture2D", StringTable.Get(63739), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), "S10", "S11", "UnityEngine.Texture2D", "UnityEngine.Texture2D", StringTable.Get(63739), "O5", "S09", "S10", "S09", StringTable.Get(63758), "O5", StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), "O5", "wild", "S09", "S11", "S09", "O5", "wild", "UnityEngine.Texture2D", "UnityEngine.Texture2D", "S10", StringTable.Get(63758), "P4", "P4", "P4", "P4", "P4", StringTable.Get(63758), StringTable.Get(63739), "P3", "P3", "P3", "P3", StringTable.Get(60916), "wild", StringTable.Get(63739), "UnityEngine.Texture2D", "UnityEngine.Texture2D", StringTable.Get(63758) },
                    new string[] { "O5", "UnityEngine.Texture2D", "UnityEngine.Texture2D", "wild", StringTable.Get(63739), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), "S10", "S09", "O5", "S09", StringTable.Get(63758), "UnityEngine.Texture2D", "UnityEngine.Texture2D", "O5", "S10", "P4", "P4", "P4", "P4", "P4", StringTable.Get(63758), "S11", "S09", "S10", "S09", "wild", StringTable.Get(63758), "UnityEngine.Texture2D", "UnityEngine.Texture2D", "S10", "wild", StringTable.Get(60916), "P3", "P3", "P3", "P3", "S10", "O5", "P5", "P5", "P5", "P5", "P5", "O5", "S11", "UnityEngine.Texture2D", "UnityEngine.Texture2D", StringTable.Get(63758), "O5", StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(63739) },
                    new string[] { "wild", "S09", "S11", "S09", "O5", "wild", StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(63739), "S09", "S10", "S09", "wild", StringTable.Get(63758), StringTable.Get(60916), "P3", "P3", "P3", "P3", "S10", StringTable.Get(63739), "S09", StringTable.Get(63758), "S09", "S11", "S10", "P5", "P5", "P5", "P5", "P5", "S10", "wild", "S09", "S11", "S09", "S10", "wild", "P4", "P4", "P4", "P4", "P4", "P4", "S10", "wild", "S09", "O5", "S09", StringTable.Get(63758), "S10", StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968) },
                    new string[] { StringTable.Get(63739), StringTable.Get(60916), "P3", "P3", "P3", "P3", "P3", "O5", "S09", "wild", "S09", "S10", StringTable.Get(63758), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), "wild", StringTable.Get(63758), "S09", "O5", "S09", "wild", "S10", StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), "S10", "S11", "S09", "O5", "S09", StringTable.Get(63739), "wild", "P4", "P4", "P4", "P4", "P4", "P4", "S11", "O5", "S09", "wild", "S09", "S11", StringTable.Get(63758), "P5", "P5", "P5", "P5", "P5", "wild", "S10", "S09", "O5" },
                    new string[] { "S10", StringTable.Get(60916), "P3", "P3", "P3", "P3", StringTable.Get(63739), StringTable.Get(63758), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(63758), "S11", "P5", "P5", "P5", "P5", StringTable.Get(63739), "P3", "wild", "P4", "P4", "P4", "P4", "S11", StringTable.Get(60916), "O5", "S09", StringTable.Get(63739), "S09", "S11", "P3", "S10", StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(63739), "S09" }
                };
            }
            // Fourth variant, matched on one tag.
            if (_ == StringTable.Get(60826))
            {
                // Adds one more swap to the table above: the "P5" runs on reels two to six become
                // StringTable.Get(60995). Reel two opens with five of them instead of five "P5",
                // and reel six's four "P5" become four lookups. Reel one still holds its run of
                // six "P5".
                return new string[][]
                {
                    new string[] { "O5", "P4", "P4", "P4", "P4", "P4", "P4", "S11", "wild", "UnityEngine.Texture2D", "UnityEngine.Texture2D", "O5", "S11", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", StringTable.Get(63739), "S11", "S09", "O5", "S09", "wild", StringTable.Get(63739), "UnityEngine.Texture2D", "UnityEngine.Texture2D", "S10", "wild", "P5", "P5", "P5", "P5", "P5", "P5", "S11", "S10", "UnityEngine.Texture2D", "UnityEngine.Texture2D", "S11", StringTable.Get(63758), "S09", "S10", "S09", StringTable.Get(63739), "S11", "F1", "F1", "F1", "F1", "F1", "F1", StringTable.Get(63739), "S11", "UnityEngine.Texture2D", "UnityEngine.Texture2D", StringTable.Get(63758) },
                    new string[] { StringTable.Get(60995), StringTable.Get(60995), StringTable.Get(60995), StringTable.Get(60995), StringTable.Get(60995), "O5", "S10", "UnityEngine.Texture2D", "UnityEngine.Texture2D", StringTable.Get(63739), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), "S10", "S11", "UnityEngine.Texture2D", "UnityEngine.Texture2D", StringTable.Get(63739), "O5", "S09", "S10", "S09", StringTable.Get(63758), "O5", StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), "O5", "wild", "S09", "S11", "S09", "O5", "wild", "UnityEngine.Texture2D", "UnityEngine.Texture2D", "S10", StringTable.Get(63758), "P4", "P4", "P4", "P4", "P4", StringTable.Get(63758), StringTable.Get(63739), "P3", "P3", "P3", "P3", StringTable.Get(60916), "wild", StringTable.Get(63739), "UnityEngine.Texture2D", "UnityEngine.Texture2D", StringTable.Get(63758) },
                    new string[] { "O5", "UnityEngine.Texture2D", "UnityEngine.Texture2D", "wild", StringTable.Get(63739), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), "S10", "S09", "O5", "S09", StringTable.Get(63758), "UnityEngine.Texture2D", "UnityEngine.Texture2D", "O5", "S10", "P4", "P4", "P4", "P4", "P4", StringTable.Get(63758), "S11", "S09", "S10", "S09", "wild", StringTable.Get(63758), "UnityEngine.Texture2D", "UnityEngine.Texture2D", "S10", "wild", StringTable.Get(60916), "P3", "P3", "P3", "P3", "S10", "O5", StringTable.Get(60995), StringTable.Get(60995), StringTable.Get(60995), StringTable.Get(60995), StringTable.Get(60995), "O5", "S11", "UnityEngine.Texture2D", "UnityEngine.Texture2D", StringTable.Get(63758), "O5", StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(63739) },
                    new string[] { "wild", "S09", "S11", "S09", "O5", "wild", StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(63739), "S09", "S10", "S09", "wild", StringTable.Get(63758), StringTable.Get(60916), "P3", "P3", "P3", "P3", "S10", StringTable.Get(63739), "S09", StringTable.Get(63758), "S09", "S11", "S10", StringTable.Get(60995), StringTable.Get(60995), StringTable.Get(60995), StringTable.Get(60995), StringTable.Get(60995), "S10", "wild", "S09", "S11", "S09", "S10", "wild", "P4", "P4", "P4", "P4", "P4", "P4", "S10", "wild", "S09", "O5", "S09", StringTable.Get(63758), "S10", StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968) },
                    new string[] { StringTable.Get(63739), StringTable.Get(60916), "P3", "P3", "P3", "P3", "P3", "O5", "S09", "wild", "S09", "S10", StringTable.Get(63758), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), "wild", StringTable.Get(63758), "S09", "O5", "S09", "wild", "S10", StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), "S10", "S11", "S09", "O5", "S09", StringTable.Get(63739), "wild", "P4", "P4", "P4", "P4", "P4", "P4", "S11", "O5", "S09", "wild", "S09", "S11", StringTable.Get(63758), StringTable.Get(60995), StringTable.Get(60995), StringTable.Get(60995), StringTable.Get(60995), StringTable.Get(60995), "wild", "S10", "S09", "O5" },
                    new string[] { "S10", StringTable.Get(60916), "P3", "P3", "P3", "P3", StringTable.Get(63739), StringTable.Get(63758), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(63758), "S11", StringTable.Get(60995), StringTable.Get(60995), StringTable.Get(60995), StringTable.Get(60995), StringTable.Get(63739), "P3", "wild", "P4", "P4", "P4", "P4", "S11", StringTable.Get(60916), "O5", "S09", StringTable.Get(63739), "S09", "S11", "P3", "S10", StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(63739), "S09" }
                };
            }
            // Last variant of the six-reel family, matched on one tag.
            if (_ == StringTable.Get(60871))
            {
                // Adds the final swap: the "P4" runs on reels two to six become
                // StringTable.Get(61022). Reels two and three get five, reels four and five get
                // six, and reel six gets four. Reel one again keeps its plain "P4" run of six, so
                // each variant changes reels two to six while reel one stays fixed.
                return new string[][]
                {
                    new string[] { "O5", "P4", "P4", "P4", "P4", "P4", "P4", "S11", "wild", "UnityEngine.Texture2D", "UnityEngine.Texture2D", "O5", "S11", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", "HighLimitRed", StringTable.Get(63739), "S11", "S09", "O5", "S09", "wild", StringTable.Get(63739), "UnityEngine.Texture2D", "UnityEngine.Texture2D", "S10", "wild", "P5", "P5", "P5", "P5", "P5", "P5", "S11", "S10", "UnityEngine.Texture2D", "UnityEngine.Texture2D", "S11", StringTable.Get(63758), "S09", "S10", "S09", StringTable.Get(63739), "S11", "F1", "F1", "F1", "F1", "F1", "F1", StringTable.Get(63739), "S11", "UnityEngine.Texture2D", "UnityEngine.Texture2D", StringTable.Get(63758) },
                    new string[] { StringTable.Get(60995), StringTable.Get(60995), StringTable.Get(60995), StringTable.Get(60995), StringTable.Get(60995), "O5", "S10", "UnityEngine.Texture2D", "UnityEngine.Texture2D", StringTable.Get(63739), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), "S10", "S11", "UnityEngine.Texture2D", "UnityEngine.Texture2D", StringTable.Get(63739), "O5", "S09", "S10", "S09", StringTable.Get(63758), "O5", StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), "O5", "wild", "S09", "S11", "S09", "O5", "wild", "UnityEngine.Texture2D", "UnityEngine.Texture2D", "S10", StringTable.Get(63758), StringTable.Get(61022), StringTable.Get(61022), StringTable.Get(61022), StringTable.Get(61022), StringTable.Get(61022), StringTable.Get(63758), StringTable.Get(63739), "P3", "P3", "P3", "P3", StringTable.Get(60916), "wild", StringTable.Get(63739), "UnityEngine.Texture2D", "UnityEngine.Texture2D", StringTable.Get(63758) },
                    new string[] { "O5", "UnityEngine.Texture2D", "UnityEngine.Texture2D", "wild", StringTable.Get(63739), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), "S10", "S09", "O5", "S09", StringTable.Get(63758), "UnityEngine.Texture2D", "UnityEngine.Texture2D", "O5", "S10", StringTable.Get(61022), StringTable.Get(61022), StringTable.Get(61022), StringTable.Get(61022), StringTable.Get(61022), StringTable.Get(63758), "S11", "S09", "S10", "S09", "wild", StringTable.Get(63758), "UnityEngine.Texture2D", "UnityEngine.Texture2D", "S10", "wild", StringTable.Get(60916), "P3", "P3", "P3", "P3", "S10", "O5", StringTable.Get(60995), StringTable.Get(60995), StringTable.Get(60995), StringTable.Get(60995), StringTable.Get(60995), "O5", "S11", "UnityEngine.Texture2D", "UnityEngine.Texture2D", StringTable.Get(63758), "O5", StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(63739) },
                    new string[] { "wild", "S09", "S11", "S09", "O5", "wild", StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(63739), "S09", "S10", "S09", "wild", StringTable.Get(63758), StringTable.Get(60916), "P3", "P3", "P3", "P3", "S10", StringTable.Get(63739), "S09", StringTable.Get(63758), "S09", "S11", "S10", StringTable.Get(60995), StringTable.Get(60995), StringTable.Get(60995), StringTable.Get(60995), StringTable.Get(60995), "S10", "wild", "S09", "S11", "S09", "S10", "wild", StringTable.Get(61022), StringTable.Get(61022), StringTable.Get(61022), StringTable.Get(61022), StringTable.Get(61022), StringTable.Get(61022), "S10", "wild", "S09", "O5", "S09", StringTable.Get(63758), "S10", StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968) },
                    new string[] { StringTable.Get(63739), StringTable.Get(60916), "P3", "P3", "P3", "P3", "P3", "O5", "S09", "wild", "S09", "S10", StringTable.Get(63758), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), "wild", StringTable.Get(63758), "S09", "O5", "S09", "wild", "S10", StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), "S10", "S11", "S09", "O5", "S09", StringTable.Get(63739), "wild", StringTable.Get(61022), StringTable.Get(61022), StringTable.Get(61022), StringTable.Get(61022), StringTable.Get(61022), StringTable.Get(61022), "S11", "O5", "S09", "wild", "S09", "S11", StringTable.Get(63758), StringTable.Get(60995), StringTable.Get(60995), StringTable.Get(60995), StringTable.Get(60995), StringTable.Get(60995), "wild", "S10", "S09", "O5" },
                    new string[] { "S10", StringTable.Get(60916), "P3", "P3", "P3", "P3", StringTable.Get(63739), StringTable.Get(63758), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(60968), StringTable.Get(63758), "S11", StringTable.Get(60995), StringTable.Get(60995), StringTable.Get(60995), StringTable.Get(60995), StringTable.Get(63739), "P3", "wild", StringTable.Get(61022), StringTable.Get(61022), StringTable.Get(61022), StringTable.Get(61022), "S11", StringTable.Get(60916), "O5", "S09", StringTable.Get(63739), "S09", "S11", "P3", "S10", StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(60941), StringTable.Get(63739), "S09" }
                };
            }
            // The feature reels of StringTable.Get(62707)'s free spins (its settings' featureReels).
            // Each strip is as long as that machine's own, whose weights the generator draws the
            // position with, so every position is reached; reels two to five hold a pair of wilds.
            if (_ == StringTable.Get(62707) + "_feature")
            {
                // The key is built by appending "_feature" to the looked-up base tag on every
                // call. The plain base tag is matched much earlier and gets its own table, so this
                // branch is reached only when the caller passes the suffixed string exactly. Reel
                // one has a single "wild" rather than a pair.
                return new string[][]
                {
                    new string[] { "P3", "P5", "S10", "HighLimitRed", "O5", "F1", "S10", "HighLimitRed", "P3", "S11", "S11", "P4", "P3", "S10", "S11", "wild", "P4", "S10", "S11", "F1", "F1", "O5", "S09", "F1", "HighLimitRed", "O5", "P3", "S10", "P4", "P5", "HighLimitRed", "UnityEngine.Texture2D", "P4", "HighLimitRed", "P5", "S09", "S09", "P5", "S09", "P4", "S09", "P3", "O5", "O5", "F1", "P5", "S11" },
                    new string[] { "S10", "S11", "S09", "HighLimitRed", "P4", "O5", "F1", "S09", "P4", "S09", "O5", "F1", "S10", "P4", "S11", "wild", "wild", "O5", "S11", "P4", "HighLimitRed", "HighLimitRed", "HighLimitRed", "S09", "F1", "P3", "O5", "P5", "P3", "S10", "S09", "F1", "O5", "P4", "S11", "F1", "HighLimitRed", "S10", "P5", "P5", "P5", "S11", "P3", "P3", "S10", "P5" },
                    new string[] { "P4", "S11", "P5", "F1", "S09", "O5", "F1", "O5", "S09", "S10", "HighLimitRed", "P5", "P3", "O5", "P3", "F1", "wild", "wild", "S10", "O5", "P4", "P5", "HighLimitRed", "P4", "S11", "S11", "S10", "S10", "O5", "HighLimitRed", "P5", "F1", "UnityEngine.Texture2D", "S09", "HighLimitRed", "S09", "P3", "P5", "P4", "S09", "S09", "HighLimitRed", "S11", "F1", "P3", "P3", "S11", "S10", "P4" },
                    new string[] { "F1", "S09", "S09", "S10", "P4", "P4", "S11", "F1", "HighLimitRed", "S10", "O5", "P5", "P3", "P5", "wild", "wild", "F1", "S11", "P4", "P5", "O5", "HighLimitRed", "O5", "S11", "O5", "S10", "F1", "P4", "S09", "S11", "HighLimitRed", "P3", "S09", "HighLimitRed", "P3", "S09", "S10", "P5", "P3", "S10", "O5", "S11", "F1" },
                    new string[] { "S10", "P5", "P4", "P4", "P3", "S11", "F1", "O5", "S11", "S10", "S10", "S09", "S11", "P5", "wild", "wild", "S11", "F1", "F1", "P4", "HighLimitRed", "S09", "P3", "S09", "O5", "S10", "HighLimitRed", "O5", "UnityEngine.Texture2D", "S09", "O5", "P5", "P4", "S11", "P3", "S10", "P3", "O5", "S09", "HighLimitRed", "P5", "F1", "HighLimitRed" }
                };
            }
        }
		// Reached for a null tag and for any tag that matched no branch. String concatenation
		// treats null as empty, so a null tag logs the message with nothing after the colon.
		MelriRia.LogManager.sharedManager.LogError("Constant reels definitions not found: " + machineTag);
		// Callers must check for null before indexing reels, because the error is only logged, not
		// thrown.
		return null;
	}

	/// <summary>
	/// Returns the symbol list whose order defines what each index of getReelWeights means for the
	/// same tag. For the larger group, it also defines each column of getReelWeightsForVariable's
	/// rows. Only two groups of tags are known here. Any other tag, including null, returns null
	/// without logging, unlike getConstantReelsDefinitions.
	/// </summary>
	public static string[] getReelItems(string machineTag)
	{
		// Same ordinal, case-sensitive matching as getConstantReelsDefinitions.
		string _ = machineTag;
		// A null tag skips the StringTable lookups and falls through to the null return.
		if (_ != null)
		{
			// Same pair of tags as the ten-entry weights in getReelWeights and the strips with
			// runs of StringTable.Get(63777) in the middle.
			if (_ == StringTable.Get(62707) || _ == StringTable.Get(62762))
			{
				// Ten symbols, paired by index with getReelWeights' ten weights. Index 0 "P4" goes
				// with weight 3, index 6 "S11" with 6, and the last entry, StringTable.Get(63758),
				// with 2. Reordering this list without reordering those weights would change which
				// symbol each weight applies to.
				return new string[] { "P4", "P5", "HighLimitRed", "F1", "S09", "S10", "S11", "O5", "wild", StringTable.Get(63758) };
			}
			// The group that every weight and variable lookup in this class recognises.
			if (_ == StringTable.Get(48147) || _ == StringTable.Get(62803) || _ == StringTable.Get(62846))
			{
				// Eleven symbols, in a different order from getVariableWeightStrings. Index 0 "P4"
				// through index 8 "wild" come first, then "P3" at 9 and "UnityEngine.Texture2D" at
				// 10. These indexes line up with getReelWeights' arrays and
				// getReelWeightsForVariable's rows.
				return new string[] { "P4", "P5", "HighLimitRed", "F1", "S09", "S10", "S11", "O5", "wild", "P3", "UnityEngine.Texture2D" };
			}
		}
		// Unmatched and null tags both end here with no log entry.
		return null;
	}

	/// <summary>
	/// Returns weights that pair by index with getReelItems for the same tag. For the first group
	/// of tags the free-spins flag is ignored. For the second group it selects between two arrays
	/// of eleven. Any other tag, or null, returns null without logging.
	/// </summary>
	public static int[] getReelWeights(string machineTag, bool isFreeSpins)
	{
	    // Same matching as the other lookups; the ordinal, case-sensitive comparison means tags
	    // must match exactly.
	    string _ = machineTag;
		// A null tag skips the lookups and returns null.
		if (_ != null)
		{
			// Both of this pair's branches return the same array whatever isFreeSpins is.
			if (_ == StringTable.Get(62707) || _ == StringTable.Get(62762))
			{
				// The weights sum to 3+5+4+4+4+5+6+6+6+2 = 45. Read against getReelItems, "S11",
				// "O5" and "wild" each carry 6/45, about 13.3%, while the last item carries 2/45,
				// about 4.4%.
				return new int[] { 3, 5, 4, 4, 4, 5, 6, 6, 6, 2 };
			}
			// The eleven-item group. It gets a separate array for free spins.
			if (_ == StringTable.Get(48147) || _ == StringTable.Get(62803) || _ == StringTable.Get(62846))
			{
				// Chooses the free-spins array before the base array.
				if (isFreeSpins)
				{
					// Only the first four items have weight: "P4", "P5", "HighLimitRed" and "F1",
					// at 25 of 100, or a quarter each. "S09" through "UnityEngine.Texture2D" have
					// zero weight, so a proportional draw never picks them in free spins.
					return new int[] { 25, 25, 25, 25, 0, 0, 0, 0, 0, 0, 0 };
				}
				// These weights sum to exactly 10000, so each reads as parts per ten thousand.
				// "S09" at 1682 is 16.82%, "wild" at 96 is 0.96%, "P3" at 18 is 0.18%, and
				// "UnityEngine.Texture2D" at 479 is 4.79%. Keep the total at 10000 if the shares
				// are meant to read as percentages this way.
				return new int[] { 1336, 1151, 802, 1664, 1682, 1082, 1230, 460, 96, 18, 479 };
			}
		}
		// Unmatched and null tags end here with no log entry.
		return null;
	}
	
	/// <summary>
	/// Reports true only for the three Glb values listed. Unlike the other lookups, it has no null
	/// guard and no StringTable calls, and matching another group of tags means adding another
	/// comparison.
	/// </summary>
	public static bool hasFreeSpinsReel(string machineTag)
	{
		// String == compares contents, so a tag built elsewhere with the same characters still
		// matches this Glb value.
		if (machineTag == Glb.CPLSS_LINKITUP_SPIN_GLOBAL)
		{
			return true;
		}
		// This Glb value has no branch of its own in getConstantReelsDefinitions under this name.
		// It is listed here only.
		if (machineTag == Glb.ASGMZ_PHARAOH_SPIN_GLOBAL)
		{
			return true;
		}
		// Also the Glb value matched by the first six-reel table in getConstantReelsDefinitions.
		if (machineTag == Glb.SGMAZTECA_SPIN_GLOBAL)
		{
			return true;
		}
		// Any other tag gives false. For a null tag, that holds as long as none of the three Glb
		// values is null, because == treats two null strings as equal.
		return false;
	}
	

	/// <summary>
	/// Returns one weight row for a symbol on a reel, for the eleven-item group only. Each row has
	/// eleven entries, the same as getReelItems for those tags, and the last one is 0 in every row.
	/// In most rows the largest entry sits at the symbol's own index in that list. The row sums
	/// worked out below each come to 1000. A wrong tag, an unlisted symbol, or a reelNum with no
	/// case returns null.
	/// </summary>
	public static int[] getReelWeightsForVariable(string machineTag, string symbol, int reelNum)
	{
		// The tag check and the symbol check are nested, so a null or foreign tag returns null
		// before the symbol is read.
		string _ = machineTag;
		// Same three tags as getReelWeights' eleven-item arrays and
		// machineHasConstantVariableInFreeSpins.
		if (_ != null && (_ == StringTable.Get(48147) || _ == StringTable.Get(62803) || _ == StringTable.Get(62846)))
		{
			// The symbol goes through the same copy-then-compare pattern as the tag.
			string _1 = symbol;
			// A null symbol skips every branch and returns null.
			if (_1 != null)
			{
				// The symbols are tested in the order getVariableWeightStrings lists them, and
				// each symbol's switch covers only the reels it defines.
				if (_1 == "UnityEngine.Texture2D")
				{
					// Only reels 0 and 4 have rows for this symbol. reelNum 1, 2 or 3 falls out of
					// the switch and returns null.
					switch (reelNum)
					{
						// Sums to 1000. The largest entry, 347 at index 9, is "P3" in
						// getReelItems' order, ahead of "P4" at 193. The entry at index 10, this
						// symbol itself, is 0.
						case 0:return new int[] { 193, 189, 180, 40, 10, 11, 9, 11, 10, 347, 0 };
						// Also sums to 1000. The split differs from reel 0: 226 for "P4" and 284
						// for "P3".
						case 4:return new int[] { 226, 216, 213, 10, 10, 10, 10, 11, 10, 284, 0 };
					}
				}
				else if (_1 == "P3")
				{
					// reelNum counts from 0, and this switch covers cases 0 to 4. Negative values
					// and values above 4 return null.
					switch (reelNum)
					{
						// On reel 0, "P3" (index 9) gets only 30 of 1000, while "S11" at index 6
						// gets 485 and "O5" at index 7 gets 381.
						case 0:return new int[] { 9, 14, 22, 17, 17, 17, 485, 381, 8, 30, 0 };
						// Similar to reel 0: 457 for "S11" and 375 for "O5", against 27 for "P3"
						// itself.
						case 1:return new int[] { 17, 31, 9, 26, 12, 16, 457, 375, 30, 27, 0 };
						// Sums to 1000, with 950 at index 9, so "P3" keeps itself 95% of the time
						// if drawn proportionally.
						case 2:return new int[] { 7, 3, 7, 6, 6, 6, 6, 4, 5, 950, 0 };
						// 940 of 1000 at index 9; the other entries stay between 6 and 8.
						case 3:return new int[] { 7, 7, 7, 7, 8, 6, 6, 6, 6, 940, 0 };
						// The strongest row for "P3": 970 of 1000 stays on index 9.
						case 4:return new int[] { 2, 2, 5, 6, 2, 6, 2, 2, 3, 970, 0 };
					}
				}
				else if (_1 == "P4")
				{
					// Five rows, for reels 0 to 4.
					switch (reelNum)
					{
						// 970+5+3+3+3+2+2+3+2+7 = 1000, so index 0, "P4" itself, takes 97%.
						case 0:return new int[] { 970, 5, 3, 3, 3, 2, 2, 3, 2, 7, 0 };
						// Identical to reel 0's row.
						case 1:return new int[] { 970, 5, 3, 3, 3, 2, 2, 3, 2, 7, 0 };
						// Again 970 at index 0, with the remainder spread slightly differently
						// from reels 0 and 1.
						case 2:return new int[] { 970, 3, 3, 3, 2, 3, 3, 3, 3, 7, 0 };
						// Sums to 1000, with a tie: 260 at index 0 ("P4") and 260 at index 8
						// ("wild"), while indexes 1 to 6 hold 73 each.
						case 3:return new int[] { 260, 73, 73, 73, 73, 73, 73, 12, 260, 30, 0 };
						// No entry dominates. "P5" at 182 is slightly above "P4" at 170, and "O5"
						// and "wild" come close behind at 147 and 146.
						case 4:return new int[] { 170, 182, 50, 64, 9, 102, 103, 147, 146, 27, 0 };
					}
				}
				else if (_1 == "P5")
				{
					// Five rows, for reels 0 to 4.
					switch (reelNum)
					{
						// 980 of 1000 at index 1, which is "P5" itself.
						case 0:return new int[] { 3, 980, 3, 2, 1, 2, 1, 2, 2, 4, 0 };
						// 950 at index 1, with 34 at index 5 ("S10") taking most of the remainder.
						case 1:return new int[] { 3, 950, 2, 1, 1, 34, 2, 1, 2, 4, 0 };
						// The flattest row for this symbol, summing
						// 54+300+98+17+193+9+98+67+141+23 = 1000. "P5" keeps 30%, and "S09" at 193
						// is next.
						case 2:return new int[] { 54, 300, 98, 17, 193, 9, 98, 67, 141, 23, 0 };
						// 960 of 1000 at index 1; "F1" and "HighLimitRed" hold 13 and 12.
						case 3:return new int[] { 6, 960, 12, 13, 1, 1, 1, 1, 1, 4, 0 };
						// Spread row. "S09" leads with 179, ahead of "HighLimitRed" at 175 and
						// "P5" itself at 110.
						case 4:return new int[] { 152, 110, 175, 132, 179, 10, 62, 61, 92, 27, 0 };
					}
				}
				else if (_1 == "HighLimitRed")
				{
					// Five rows, for reels 0 to 4.
					switch (reelNum)
					{
						// 8+8+800+8+8+8+111+8+19+22 = 1000. Index 2, "HighLimitRed" itself, takes
						// 80%, and "S11" at index 6 takes 11.1%.
						case 0:return new int[] { 8, 8, 800, 8, 8, 8, 111, 8, 19, 22, 0 };
						// Index 2 leads with 250. "P5", "S11" and "O5" sit near 150 each.
						case 1:return new int[] { 12, 152, 250, 146, 11, 68, 152, 150, 27, 32, 0 };
						// 950 of 1000 at index 2.
						case 2:return new int[] { 5, 4, 950, 4, 5, 5, 5, 5, 5, 12, 0 };
						// 770 at index 2, with "P5" at 77 next.
						case 3:return new int[] { 40, 77, 770, 48, 8, 8, 8, 8, 8, 25, 0 };
						// 600 at index 2, with "P5" at 149 and "F1" at 107 after it.
						case 4:return new int[] { 47, 149, 600, 107, 12, 13, 13, 13, 11, 35, 0 };
					}
				}
				else if (_1 == "F1")
				{
					// Five rows, for reels 0 to 4.
					switch (reelNum)
					{
						// 890 of 1000 at index 3, which is "F1" itself.
						case 0:return new int[] { 8, 36, 8, 890, 8, 7, 7, 7, 7, 22, 0 };
						// 700 at index 3, with the rest split among "HighLimitRed" at 70, "S09" at
						// 44, "O5" at 44 and others.
						case 1:return new int[] { 42, 7, 70, 700, 44, 24, 6, 44, 43, 20, 0 };
						// 850 at index 3, with "P5" at 59 second.
						case 2:return new int[] { 9, 59, 8, 850, 10, 10, 10, 9, 9, 26, 0 };
						// 850 at index 3, with "S11" at 55 and "O5" at 30.
						case 3:return new int[] { 8, 7, 7, 850, 8, 8, 55, 30, 7, 20, 0 };
						// 126+91+93+100+93+146+90+91+128+42 = 1000. "S10" at 146 leads and "F1"
						// itself gets only 100.
						case 4:return new int[] { 126, 91, 93, 100, 93, 146, 90, 91, 128, 42, 0 };
					}
				}
				else if (_1 == "S09")
				{
					// Five rows, for reels 0 to 4.
					switch (reelNum)
					{
						// 820 of 1000 at index 4, "S09" itself, with 57 for "S10" and 53 for
						// "wild".
						case 0:return new int[] { 7, 9, 8, 8, 820, 57, 8, 8, 53, 22, 0 };
						// 720 at index 4, with "F1", "S10", "O5" and "wild" between 52 and 60.
						case 1:return new int[] { 8, 8, 8, 60, 720, 57, 9, 56, 52, 22, 0 };
						// 20+146+140+24+150+20+146+150+146+58 = 1000. "S09" and "O5" tie at 150,
						// so no single symbol dominates on reel 2.
						case 2:return new int[] { 20, 146, 140, 24, 150, 20, 146, 150, 146, 58, 0 };
						// 820 at index 4, with "S11" at 50 next.
						case 3:return new int[] { 7, 16, 15, 15, 820, 28, 50, 9, 17, 23, 0 };
						// 650 at index 4. "P4", "P5", "F1" and "O5" hold 60 to 64 each.
						case 4:return new int[] { 62, 63, 18, 60, 650, 34, 15, 64, 9, 25, 0 };
					}
				}
				else if (_1 == "S10")
				{
					// Five rows, for reels 0 to 4.
					switch (reelNum)
					{
						// Sums to 1000, but "S10" itself (index 5) gets 100, while "S09" and
						// "wild" get 195 each and "P5" gets 194.
						case 0:return new int[] { 20, 194, 188, 18, 195, 100, 20, 20, 195, 50, 0 };
						// 900 of 1000 at index 5, and most other entries are 2 or 22.
						case 1:return new int[] { 2, 22, 22, 2, 22, 900, 2, 2, 20, 6, 0 };
						// 900 at index 5, with "P5" at 47 next.
						case 2:return new int[] { 4, 47, 5, 4, 4, 900, 13, 5, 5, 13, 0 };
						// 900 at index 5, with "S09" at 22 next.
						case 3:return new int[] { 5, 12, 14, 12, 22, 900, 13, 4, 5, 13, 0 };
						// 900 at index 5, with "P4" at 38 next.
						case 4:return new int[] { 38, 5, 14, 5, 6, 900, 6, 5, 5, 16, 0 };
					}
				}
				else if (_1 == "S11")
				{
					// Five rows, for reels 0 to 4.
					switch (reelNum)
					{
						// 800 of 1000 at index 6, "S11" itself, with about 50 each for "S09", "O5"
						// and "wild".
						case 0:return new int[] { 5, 5, 5, 6, 52, 6, 800, 51, 50, 20, 0 };
						// 17+138+135+135+138+137+100+15+135+50 = 1000. "S11" itself gets 100,
						// below "P5" and "S09" at 138.
						case 1:return new int[] { 17, 138, 135, 135, 138, 137, 100, 15, 135, 50, 0 };
						// 800 at index 6, with "P5" at 67 and "O5" at 70.
						case 2:return new int[] { 7, 67, 7, 7, 7, 7, 800, 70, 7, 21, 0 };
						// 900 at index 6. The first five entries hold 15 each.
						case 3:return new int[] { 15, 15, 15, 15, 15, 3, 900, 3, 3, 16, 0 };
						// 900 at index 6, with every other entry between 9 and 26.
						case 4:return new int[] { 9, 9, 9, 9, 9, 9, 900, 10, 10, 26, 0 };
					}
				}
				else if (_1 == "O5")
				{
					// Five rows, for reels 0 to 4.
					switch (reelNum)
					{
						// 800 of 1000 at index 7, "O5" itself, with "wild" at 136 next.
						case 0:return new int[] { 7, 7, 6, 7, 6, 6, 6, 800, 136, 19, 0 };
						// 18+18+166+18+376+18+18+300+18+50 = 1000. "S09" at 376 outweighs "O5"
						// itself at 300.
						case 1:return new int[] { 18, 18, 166, 18, 376, 18, 18, 300, 18, 50, 0 };
						// 800 at index 7, with "P5" at 135 next.
						case 2:return new int[] { 7, 135, 7, 7, 6, 6, 7, 800, 6, 19, 0 };
						// 850 at index 7, with "P5" at 86 next.
						case 3:return new int[] { 6, 86, 6, 6, 6, 6, 6, 850, 8, 20, 0 };
						// 900 at index 7, with every other entry between 7 and 29.
						case 4:return new int[] { 9, 7, 10, 9, 8, 9, 10, 900, 9, 29, 0 };
					}
				}
				else if (_1 == "wild")
				{
					// Five rows, for reels 0 to 4, each keeping "wild" at 890 or 900.
					switch (reelNum)
					{
						// 10+9+13+8+12+10+10+9+890+29 = 1000, so index 8, "wild" itself, takes
						// 89%.
						case 0:return new int[] { 10, 9, 13, 8, 12, 10, 10, 9, 890, 29, 0 };
						// 900 at index 8, with "P3" at 24.
						case 1:return new int[] { 9, 10, 10, 10, 10, 9, 9, 9, 900, 24, 0 };
						// Same shape as reel 1 with slightly shifted small entries.
						case 2:return new int[] { 10, 9, 9, 9, 9, 10, 10, 10, 900, 24, 0 };
						// 890 at index 8, with 28 for "P3".
						case 3:return new int[] { 10, 10, 10, 10, 10, 11, 10, 11, 890, 28, 0 };
						// 890 at index 8, with "O5" at 13 and "P3" at 28.
						case 4:return new int[] { 10, 9, 9, 11, 11, 9, 10, 13, 890, 28, 0 };
					}
				}
			}
		}
		// Reached for a foreign tag, a null or unlisted symbol, or a reelNum outside the symbol's
		// cases. None of these is logged.
		return null;
	}
	

	/// <summary>
	/// True only for the eleven-item group, the same tags that getReelWeightsForVariable and
	/// getVariableWeightStrings answer for. Any other tag, including null, gives false.
	/// </summary>
	public static bool machineHasConstantVariableInFreeSpins(string machineTag)
	{
		// Same copy-then-compare pattern as the other lookups.
		string _ = machineTag;
		// A null tag skips the lookups and returns false.
		if (_ != null)
		{
			// Keep this list in step with the same three tags in getReelItems, getReelWeights,
			// getReelWeightsForVariable and getVariableWeightStrings.
			if (_ == StringTable.Get(48147) || _ == StringTable.Get(62803) || _ == StringTable.Get(62846))
			{
				// Only these three tags return true.
				return true;
			}
		}
		// The default for every other tag.
		return false;
	}
	

	/// <summary>
	/// Defaults to true. Only one group of three tags returns false, and a null or unknown tag also
	/// gets true.
	/// </summary>
	public static bool ShouldResetReelAfterSpin(string machineTag)
	{
		// Same copy-then-compare pattern as the other lookups.
		string _ = machineTag;
		// A null tag skips the lookups and gets the default true.
		if (_ != null)
		{
			// Same three tags as the five-reel table with runs of one symbol in
			// getConstantReelsDefinitions.
			if (_ == StringTable.Get(49377) || _ == StringTable.Get(62877) || _ == StringTable.Get(62922))
			{
				// The only false result this method gives.
				return false;
			}
		}
		// Every other tag, known or not, reaches this true.
		return true;
	}

	/// <summary>
	/// Returns a new eleven-symbol list for the same group of tags as getReelWeightsForVariable, or
	/// null otherwise without logging. The list follows the order in which that method tests
	/// symbols, starting with "UnityEngine.Texture2D" and "P3". This is not getReelItems' order, so
	/// positions in this list must not be used as indexes into the weight rows.
	/// </summary>
	public static List<string> getVariableWeightStrings(string machineTag)
	{
		// Same copy-then-compare pattern as the other lookups.
		string _ = machineTag;
		// A null tag skips the lookups and returns null.
		if (_ != null)
		{
			// Same three tags as machineHasConstantVariableInFreeSpins, so a tag that reports true
			// there also gets this list.
			if (_ == StringTable.Get(48147) || _ == StringTable.Get(62803) || _ == StringTable.Get(62846))
			{
				// A new List is built per call, so a caller may add or remove entries without
				// affecting later calls. Each entry here has a matching symbol branch in
				// getReelWeightsForVariable.
				return new List<string>()
				{
					"UnityEngine.Texture2D",
					"P3",
					"P4",
					"P5",
					"HighLimitRed",
					"F1",
					"S09",
					"S10",
					"S11",
					"O5",
					"wild"
				};
			}
		}
		// Unmatched and null tags end here with no log entry.
		return null;
	}
}

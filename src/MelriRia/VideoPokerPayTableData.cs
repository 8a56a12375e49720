/*
 * Builds the pay table for a video poker theme as a new dictionary from poker result to row data
 * on every call. JACKS_OR_BETTER gets nine rows and DUCES_WILD gets ten. Any other theme returns
 * an empty dictionary. Each row pairs a display message with an integer that the attribute button
 * renders with an X suffix.
 */
using System.Collections.Generic;
using UnityEngine;


namespace MelriRia
{
public static class  VideoPokerPayTableData
    {
        public static Dictionary<ePokerResult, VideoPokerPayTableAttributeData> getPayTableData(eVideoPokerThemes theme)
        {
            // Because a fresh dictionary is returned each time, callers may change it without
            // affecting later calls.
            Dictionary<ePokerResult, VideoPokerPayTableAttributeData> payTable = new Dictionary<ePokerResult, VideoPokerPayTableAttributeData>();

            // Dictionary.Add throws on a repeated key, so each result can appear only once per
            // theme.
            if (theme == eVideoPokerThemes.JACKS_OR_BETTER)
            {
                // In this theme a full house maps to 9 and a flush to 6, so a full house row would
                // read "9X".
                payTable.Add(ePokerResult.POKER_RESULT_FLUSH, new VideoPokerPayTableAttributeData(ePokerResult.POKER_RESULT_FLUSH,"FLUSH",6));
                payTable.Add(ePokerResult.POKER_RESULT_FOUROFAKIND, new VideoPokerPayTableAttributeData(ePokerResult.POKER_RESULT_FOUROFAKIND, "4 OF A KIND", 25));
                payTable.Add(ePokerResult.POKER_RESULT_FULLHOUSE, new VideoPokerPayTableAttributeData(ePokerResult.POKER_RESULT_FULLHOUSE, "FULL HOUSE", 9));
                payTable.Add(ePokerResult.POKER_RESULT_JACKORHIGHER, new VideoPokerPayTableAttributeData(ePokerResult.POKER_RESULT_JACKORHIGHER, "JACKS OR BETTER", 1));
                payTable.Add(ePokerResult.POKER_RESULT_ROYALFLUSH, new VideoPokerPayTableAttributeData(ePokerResult.POKER_RESULT_ROYALFLUSH, "ROYAL FLUSH", 250));
                payTable.Add(ePokerResult.POKER_RESULT_STRAIGHT, new VideoPokerPayTableAttributeData(ePokerResult.POKER_RESULT_STRAIGHT, "STRAIGHT", 4));
                payTable.Add(ePokerResult.POKER_RESULT_STRAIGHTFLUSH, new VideoPokerPayTableAttributeData(ePokerResult.POKER_RESULT_STRAIGHTFLUSH, "STRAIGHT FLUSH", 50));
                payTable.Add(ePokerResult.POKER_RESULT_THREEOFAKIND, new VideoPokerPayTableAttributeData(ePokerResult.POKER_RESULT_THREEOFAKIND, "3 OF A KIND", 3));
                payTable.Add(ePokerResult.POKER_RESULT_TWOPAIR, new VideoPokerPayTableAttributeData(ePokerResult.POKER_RESULT_TWOPAIR, "TWO PAIRS", 2));
            }


            // This table has no two pairs or jacks or better row. A lookup for those results
            // throws KeyNotFoundException with the indexer, and TryGetValue returns false.
            if (theme == eVideoPokerThemes.DUCES_WILD)
            {
                payTable.Add(ePokerResult.POKER_RESULT_FLUSH, new VideoPokerPayTableAttributeData(ePokerResult.POKER_RESULT_FLUSH, "FLUSH", 2));
                payTable.Add(ePokerResult.POKER_RESULT_FOUROFAKIND, new VideoPokerPayTableAttributeData(ePokerResult.POKER_RESULT_FOUROFAKIND, "4 OF A KIND", 5));
                payTable.Add(ePokerResult.POKER_RESULT_FULLHOUSE, new VideoPokerPayTableAttributeData(ePokerResult.POKER_RESULT_FULLHOUSE, "FULL HOUSE", 3));
                payTable.Add(ePokerResult.POKER_RESULT_ROYALFLUSH, new VideoPokerPayTableAttributeData(ePokerResult.POKER_RESULT_ROYALFLUSH, "ROYAL FLUSH", 250));
                payTable.Add(ePokerResult.POKER_RESULT_STRAIGHT, new VideoPokerPayTableAttributeData(ePokerResult.POKER_RESULT_STRAIGHT, "STRAIGHT", 2));
                payTable.Add(ePokerResult.POKER_RESULT_STRAIGHTFLUSH, new VideoPokerPayTableAttributeData(ePokerResult.POKER_RESULT_STRAIGHTFLUSH, "STRAIGHT FLUSH", 9));
                payTable.Add(ePokerResult.POKER_RESULT_THREEOFAKIND, new VideoPokerPayTableAttributeData(ePokerResult.POKER_RESULT_THREEOFAKIND, "3 OF A KIND", 1));
                // Adds results that exist only in this theme: wild royal flush, five of a kind,
                // and four of a kind made of deuces at 200.
                payTable.Add(ePokerResult.POKER_RESULT_WILDROYALFLUSH, new VideoPokerPayTableAttributeData(ePokerResult.POKER_RESULT_WILDROYALFLUSH, "WILD ROYAL FLUSH", 25));
                payTable.Add(ePokerResult.POKER_RESULT_FIVEOFAKIND, new VideoPokerPayTableAttributeData(ePokerResult.POKER_RESULT_FIVEOFAKIND, "5 OF A KIND", 15));
                payTable.Add(ePokerResult.POKER_RESULT_FOURDUCES, new VideoPokerPayTableAttributeData(ePokerResult.POKER_RESULT_FOURDUCES, "4 OF A KIND DUCES", 200));

            }

            return payTable;
        }





    }
}

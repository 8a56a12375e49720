/*
 * Keeps the odds tables that drive spins and chooses one per spin. Construction loads default
 * tables from the machine settings. pollOdds sends the machine's flags and the names of the
 * registered side-experience parsers to the server. onResponse replaces the tables from the reply,
 * hands matching side-experience entries to those parsers and falls back to defaults if parsing
 * throws. getCurrentOdds picks an active overriding table, else a table named by a side
 * experience's odds identifier, else free-spins odds during free spins, else regular odds, and
 * remembers the choice for getSackOdds and IncrementSpin.
 */
using System;
using System.Collections.Generic;
using MelriRia;
using UnityEngine;

public class OddService : IOddsService
{
    // Don't change this, it should only changes when the team deals with the BE
    private readonly string SERVER_ODDS_VERSION = A.j.afs(25484);

    private SpinSettings defaultSlotSettings;
    /// <summary>
    /// Table last selected; getCurrentOdds returns it again when no branch matches, and getSackOdds
    /// and IncrementSpin read it.
    /// </summary>
    private OddsTypeData oddsTypeData;
    private string oddsId;
    private List<ISideExperienceOdds> sideExperiencesParsers = new List<ISideExperienceOdds>();

    private bool hasJackpot;
    private bool hasBonus;
    /// <summary>
    /// Tables keyed by type: RegularSpinsOdds, optionally FreeSpinsOdds, and from the server any
    /// other parsed type except AdditionalOdds.
    /// </summary>
    private Dictionary<OddsType, OddsTypeData> oddsData = new Dictionary<OddsType, OddsTypeData>();
    private MachineTableType machineTableType;
    private MachineType machineType;
    private HeightConfiguration heightConfiguration;
    private bool isTallWilds;
    private bool isSticky;
    private string machineTag;
    private MachineSettings settings;

    /// <summary>
    /// Tables chosen by a side experience's odds identifier, filled from symbolOddsTables at load
    /// and from AdditionalOdds entries of a response.
    /// </summary>
    private Dictionary<string, OddsTypeData> oddsAdditionalData = new Dictionary<string, OddsTypeData>();

    public OddService(bool hasBonus, bool hasJackpot, MachineTableType tableType,
        MachineType machineType, bool isTallWilds, bool isSticky, HeightConfiguration heightConfiguration, string machineTag)
    {
        // Builds settings from the arguments so both constructors go through Setup; the new
        // FlyingSackOdds supplies the sack defaults later used by onResponse.
        MachineSettings mSettings = new MachineSettings();
        mSettings.data = new MachineSettingsData();
        mSettings.data.bonusConfiguration.hasBonus = hasBonus;
        mSettings.data.jackpotConfiguration.hasJackpot = hasJackpot;
        mSettings.data.machineTableType = tableType;
        mSettings.data.machineType = machineType;
        mSettings.data.enableStickyWilds = isSticky;
        mSettings.data.heightConfiguration = heightConfiguration;
        mSettings.data.flyingSackOdds = new FlyingSackOdds();
        this.Setup(mSettings);
    }

    public OddService(MachineSettings settings)
    {
        this.Setup(settings);
    }

    /// <summary>
    /// Copies the flags sent with each poll out of settings and then loads defaults, which also
    /// read settings, so settings must be assigned first.
    /// </summary>
    private void Setup(MachineSettings settings)
    {
        this.settings = settings;
        this.machineTag = settings.MACHINE_TAG;
        this.hasBonus = settings.BONUS_CONFIGURATION.hasBonus;
        this.hasJackpot = settings.JACKPOT_CONFIGURATION.hasJackpot;
        this.machineTableType = settings.MACHINE_TABLE_TYPE;
        this.machineType = settings.MACHINE_TYPE;
        this.isTallWilds = settings.IsTallWilds();
        this.isSticky = settings.ENABLE_STICKY_WILDS;
        this.heightConfiguration = settings.HEIGHT_CONFIGURATION;
        loadDefaultOdds();
    }

    public void addSideExperienceParser(ISideExperienceOdds sideExperienceOddsToAdd)
    {
        // Null parsers are ignored, and the order of addition sets the order of names in the poll.
        if (sideExperienceOddsToAdd != null)
        {
            sideExperiencesParsers.Add(sideExperienceOddsToAdd);
        }
    }

    public void loadDefaultOdds()
    {
        // Entries are set by key, so repeated calls overwrite rather than throw on duplicates.
        oddsTypeData = DefaultOddsData.getDefaultOdds(settings);
        oddsId = SERVER_ODDS_VERSION;
        oddsData[OddsType.RegularSpinsOdds] = oddsTypeData;
        // The free-spins table exists only when the machine opts in; otherwise getCurrentOdds uses
        // regular odds during free spins.
        if (settings.freeSpinSymbolOddsTable.useSymbolOddsTable)
        {
            oddsData[OddsType.FreeSpinsOdds] = DefaultOddsData.getFreeSpinOdds(settings);
        }

        AddSymbolOddsFromSymbolOddsTables();
    }

    private string getOddsUniqueNameFromSideExperiences(List<ISideExperienceOdds> sideExperiences)
    {
        // Joins the names with the separator between them and none after the last. Three parsers
        // give name1, separator, name2, separator, name3; no parsers give an empty string.
        string sideExperiencesNames = string.Empty;

        if (0 < sideExperiences.Count)
        {
            sideExperiencesNames += sideExperiences[0].getOddsUniqueName();
        }

        for (int i = 1; i < sideExperiences.Count; i++)
        {
            sideExperiencesNames += A.j.afs(8571) + sideExperiences[i].getOddsUniqueName();
        }

        return sideExperiencesNames;
    }

    public virtual void pollOdds(IPlayer player, int lines)
    {
        // Virtual so a subclass can skip the network; the reply is handled by onResponse.
        ServerRequest request = Reporter.getStandardServerRequest(player);
        request.addFields(Reporter.makeStandardReport(player));
        request.addField(A.j.afs(64814), lines);
        request.addField(A.j.afs(64825), machineType
            .ToString());
        request.addField(A.j.afs(64848), machineTableType
            .ToString());
        request.addField(A.j.afs(64881), isTallWilds.ToString());
        request.addField(A.j.afs(64904), hasBonus.ToString());
        request.addField(A.j.afs(64921), isSticky.ToString());
        // Names of every registered parser, so the server can return matching side-experience
        // odds.
        var strateths = getOddsUniqueNameFromSideExperiences(sideExperiencesParsers);
        request.addField(A.j.afs(64948), strateths);
        request.sendRequest(A.j.afs(64979), onResponse);
    }

    public string getOddsId()
    {
        return oddsId;
    }

    public void IncrementSpin()
    {
        // Counts only while the overriding table is selected; hasSideExperienceInstanceOverride
        // compares this count with MaxSpinsDuration.
        if (oddsTypeData.Type == OddsType.OverridingOdds)
        {
            oddsTypeData.CurrentSpinCount++;
        }
    }

    public OddsTypeData getCurrentOdds(SpinCounters spinCounters, bool inFreeSpins)
    {
        // Identifiers that are null or empty are left out, as with
        // AdditionalFreeSpinsFromSymbolSideExperienceOdds.
        List<string> sideExperiencesNamesAndOverridesInstance = new List<string>();
        foreach (ISideExperienceOdds sideExperience in sideExperiencesParsers)
        {
            string temp = sideExperience.getOddsIdentifier();
            if (temp != null && temp != string.Empty)
            {
                sideExperiencesNamesAndOverridesInstance.Add(temp);
            }
        }

        // An active overriding table takes precedence over every side experience and over free
        // spins.
        if (hasSideExperienceInstanceOverride(spinCounters))
        {
            oddsTypeData = oddsData[OddsType.OverridingOdds];
        }
        else if (sideExperiencesNamesAndOverridesInstance.Count > 0)
        {
            if (sideExperiencesNamesAndOverridesInstance.Count == 1)
            {
                // The single identifier must be a key of oddsAdditionalData, or the dictionary
                // indexer throws KeyNotFoundException.
                oddsTypeData = oddsAdditionalData[sideExperiencesNamesAndOverridesInstance[0]];
            }
            else
            {
                // More than one identifier is ambiguous, so they are logged, each followed by the
                // separator, and regular odds are used.
                string activeExperienceString = string.Empty;
                foreach (string temp in sideExperiencesNamesAndOverridesInstance)
                {
                    activeExperienceString += temp + A.j.afs(8571);
                }

                LogManager.instance.LogError(A.j.afs(65020) +
                                             activeExperienceString);
                oddsTypeData = oddsData[OddsType.RegularSpinsOdds];
            }
        }
        else if (inFreeSpins && hasFreeSpinsSymbolOdds(inFreeSpins))
        {
            // hasFreeSpinsSymbolOdds already returns inFreeSpins, so this branch needs both the
            // flag and a stored free-spins table.
            oddsTypeData = oddsData[OddsType.FreeSpinsOdds];
        }
        else if (hasRegularSymbolOdds(spinCounters))
        {
            // With no regular table either, the previously selected table is returned unchanged.
            oddsTypeData = oddsData[OddsType.RegularSpinsOdds];
        }

        return oddsTypeData;
    }

    bool hasSideExperienceInstanceOverride(SpinCounters spinCounters)
    {
        bool returnValue = false;
        if (oddsData.ContainsKey(OddsType.OverridingOdds))
        {
            OddsTypeData currentOddsData = oddsData[OddsType.OverridingOdds];
            // Active while a duration is set and not yet reached. With MaxSpinsDuration 5, counts
            // 0 to 4 keep it on and reaching 5 turns it off; a duration of 0 is never active.
            returnValue = currentOddsData.MaxSpinsDuration != 0 &&
                          currentOddsData.CurrentSpinCount !=
                          currentOddsData.MaxSpinsDuration;
        }

        return returnValue;
    }

    bool hasFreeSpinsSymbolOdds(bool inFreeSpins)
    {
        bool returnValue = false;
        if (oddsData.ContainsKey(OddsType.FreeSpinsOdds))
        {
            returnValue = inFreeSpins;
        }

        return returnValue;
    }

    bool hasRegularSymbolOdds(SpinCounters spinCounters)
    {
        bool returnValue = false;
        if (oddsData.ContainsKey(OddsType.RegularSpinsOdds))
        {
            // True exactly when a regular table is stored.
            returnValue = true;
        }

        return returnValue;
    }

    public FlyingSackData getSackOdds()
    {
        // Sack odds of the table last chosen by getCurrentOdds, a default load or a response.
        return oddsTypeData.FlyingSackOdds;
    }

    private void AddSymbolOddsFromSymbolOddsTables()
    {
        // Only identifiers that have default odds are stored, and a repeated identifier overwrites
        // the earlier entry.
        if (settings.symbolOddsTables != null)
        {
            foreach (var symbolOddsTableData in settings.symbolOddsTables)
            {
                var defaultSymbolOddsTableData = DefaultOddsData.getOddsByIdentifier(settings,
                    symbolOddsTableData.symbolOddsIdentifier);
                if (defaultSymbolOddsTableData != null)
                {
                    oddsAdditionalData[symbolOddsTableData.symbolOddsIdentifier] =
                        DefaultOddsData.getOddsByIdentifier(settings, symbolOddsTableData.symbolOddsIdentifier);
                }
            }
        }
    }

    private void onResponse(ServerResponse response)
    {
        LogManager.sharedManager.Log(A.j.afs(65099) + response.text);
        // Any exception here, including an unknown type name or a duplicate key, ends in the catch
        // below, which restores default odds.
        try
        {
            JSONObject resultObj = new JSONObject(response.text);

            // A status flag of false discards the response and keeps the current tables and odds
            // id; a missing flag is treated as success.
            if (resultObj.hasFieldOfType(A.j.afs(65128), JSONObject.Type.BOOL))
            {
                bool responseFlag = resultObj.GetField(A.j.afs(65128)).b;
                if (!responseFlag)
                {
                    return;
                }
            }

            JSONObject oddsObj = resultObj.GetField(A.j.afs(65145));
            JSONObject sideExperienceOdds = resultObj.GetField(A.j.afs(64948));
            
            if (oddsObj)
            {
                // Both dictionaries are replaced, so default tables, including those from
                // symbolOddsTables, are dropped once a response carries odds.
                oddsData = new Dictionary<OddsType, OddsTypeData>();
                oddsAdditionalData = new Dictionary<string, OddsTypeData>();

                
                JSONObject customSpins = oddsObj.GetField(A.j.afs(65162));
                JSONObject symbolOddsTable = null;
                if (oddsObj.HasField(A.j.afs(65189)))
                {
                    symbolOddsTable = oddsObj.GetField(A.j.afs(65189));
                }

                // Custom spin entries come first, then symbol odds table entries, and both are
                // parsed the same way.
                List<JSONObject> tempSpins = new List<JSONObject>();
                for (int i = 0; i < customSpins.Count; i++)
                {
                    JSONObject tempSpin = customSpins[i];
                    tempSpins.Add(tempSpin);
                }

                if (symbolOddsTable != null)
                {
                    if (symbolOddsTable.Count > 0)
                    {
                        for (int i = 0; i < symbolOddsTable.Count; i++)
                        {
                            JSONObject tempSpin = symbolOddsTable[i];
                            tempSpins.Add(tempSpin);
                        }
                    }
                }

                for (int i = 0; i < tempSpins.Count; i++)
                {
                    JSONObject customSpin = tempSpins[i];
                    JSONObject odds = customSpin.GetField(A.j.afs(65236));
                    // The type string must match an OddsType name exactly, or Enum.Parse throws.
                    OddsType type = (OddsType)Enum.Parse(typeof(OddsType), customSpin.GetField(A.j.afs(65273)).str);
                    int maxDurations = (int)customSpin.GetField(A.j.afs(65290)).f;

                    // Get custom odds from server
                    JSONObject customOdds = resultObj.GetField(A.j.afs(65323));
                    // customOdds comes from the top level of the response, so every entry uses the
                    // same per-row custom odds, matched by row index j.
                    List<OddsData> customOddsData = new List<OddsData>();

                    OddsTypeData tempOddsTypeData = new OddsTypeData((IFlyingSackOdds)settings.data.flyingSackOdds);
                    FlyingSackData tempFlyingSackOdds =
                        new FlyingSackData((IFlyingSackOdds)settings.data.flyingSackOdds);

                    tempOddsTypeData.Type = type;
                    // The list is attached before it is filled; rows added below still appear in
                    // the stored table because the list object is shared.
                    tempOddsTypeData.Odds = customOddsData;
                    tempOddsTypeData.MaxSpinsDuration = maxDurations;
                    tempOddsTypeData.FlyingSackOdds = tempFlyingSackOdds;

                    // Additional tables are keyed by identifier and all other types by type.
                    // Dictionary.Add throws on a repeat of either, which sends the response to the
                    // catch.
                    if (type == OddsType.AdditionalOdds)
                    {
                        var oddsIdentifier = customSpin.GetField(A.j.afs(65348)).str;
                        oddsAdditionalData.Add(oddsIdentifier, tempOddsTypeData);
                    }
                    else
                    {
                        oddsData.Add(type, tempOddsTypeData);
                    }

                    Debug.Log(String.Format(A.j.afs(65377), type,
                        maxDurations));

                    for (int j = 0; j < odds.Count; j++)
                    {
                        JSONObject element = odds[j];
                        OddsData tempElement = new OddsData();
                        // Each row lists values in a fixed order: columns 0-7 are NORMAL_1 to
                        // NORMAL_8, then SCATTER, BONUS and WILD. A row therefore needs 11
                        // numbers, or 12 when the machine has a jackpot.
                        tempElement.setOddForSymbol(OddsData.SYMBOLS.NORMAL_1, (int)element[0].f);
                        tempElement.setOddForSymbol(OddsData.SYMBOLS.NORMAL_2, (int)element[1].f);
                        tempElement.setOddForSymbol(OddsData.SYMBOLS.NORMAL_3, (int)element[2].f);
                        tempElement.setOddForSymbol(OddsData.SYMBOLS.NORMAL_4, (int)element[3].f);
                        tempElement.setOddForSymbol(OddsData.SYMBOLS.NORMAL_5, (int)element[4].f);
                        tempElement.setOddForSymbol(OddsData.SYMBOLS.NORMAL_6, (int)element[5].f);
                        tempElement.setOddForSymbol(OddsData.SYMBOLS.NORMAL_7, (int)element[6].f);
                        tempElement.setOddForSymbol(OddsData.SYMBOLS.NORMAL_8, (int)element[7].f);
                        tempElement.setOddForSymbol(OddsData.SYMBOLS.SCATTER, (int)element[8].f);
                        tempElement.setOddForSymbol(OddsData.SYMBOLS.BONUS, (int)element[9].f);
                        tempElement.setOddForSymbol(OddsData.SYMBOLS.WILD, (int)element[10].f);
                        if (hasJackpot)
                        {
                            tempElement.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, (int)element[11].f);
                        }
                        else
                        {
                            tempElement.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, 0);
                        }

                        if (customOdds[j] != null)
                        {
                            JSONObject odd = customOdds[j];
                            if (odd.keys != null)
                            {
                                foreach (string key in odd.keys)
                                {
                                    // Keys that are item ids known to the height configuration set
                                    // odds for that item; other keys are ignored.
                                    if (heightConfiguration.hasItemID(key))
                                    {
                                        var symbolDim = heightConfiguration.getSymbolDimensionByItemId(key);
                                        int value = (int)odd[key].f;
                                        tempElement.setOddsForSymbol(symbolDim.symbolIdentifier, key, value);
                                    }
                                }
                            }
                        }

                        customOddsData.Add(tempElement);
                    }

                    if (machineTableType == MachineTableType.TABLE_4X4X4X3X2)
                    {
                        // For this table type the rows at index 3 and 4 get zero wild odds, so
                        // such tables need at least five rows.
                        customOddsData[3].setOddForSymbol(OddsData.SYMBOLS.WILD, 0);
                        customOddsData[4].setOddForSymbol(OddsData.SYMBOLS.WILD, 0);
                    }

                    #region old_flying_sack_odds

                    JSONObject sack = customSpin.GetField(A.j.afs(65446));
                    if (sack)
                    {
                        try
                        {
                            // A failure on any of the eight sack fields resets this table's sack
                            // odds to defaults, dropping fields already read.
                            tempFlyingSackOdds.probability = (int)sack.GetField(A.j.afs(65463)).f;
                            tempFlyingSackOdds.minIntervalBetweenSacks = (int)sack.GetField(A.j.afs(65472)).f;
                            tempFlyingSackOdds.minWinAmount = (int)sack.GetField(A.j.afs(65489)).f;
                            tempFlyingSackOdds.maxWinAmount = (int)sack.GetField(A.j.afs(65502)).f;
                            tempFlyingSackOdds.diamond_probability = (int)sack.GetField(A.j.afs(65515)).f;
                            tempFlyingSackOdds.diamond_minIntervalBetweenSacks =
                                (int)sack.GetField(A.j.afs(65540)).f;
                            tempFlyingSackOdds.diamond_minWinAmount = (int)sack.GetField(A.j.afs(65573)).f;
                            tempFlyingSackOdds.diamond_maxWinAmount = (int)sack.GetField(A.j.afs(65602)).f;
                        }
                        catch (Exception)
                        {
                            LogManager.sharedManager.LogError(A.j.afs(65631));
                            tempFlyingSackOdds.LoadDefaults();
                        }
                    }
                    else
                    {
                        // Without a sack object, the table keeps the sack data built from the
                        // machine settings.
                        LogManager.sharedManager.LogError(A.j.afs(65694));
                    }

                    #endregion
                }

                if (sideExperienceOdds)
                {
                    if (sideExperienceOdds.IsArray)
                    {
                        // Each entry goes to every parser whose unique name matches its name
                        // field; entries matching no parser are skipped.
                        foreach (JSONObject temp in sideExperienceOdds.list)
                        {
                            foreach (var VARIABLE in sideExperiencesParsers)
                            {
                                if (temp.hasFieldOfType(A.j.afs(34267), JSONObject.Type.STRING))
                                {
                                    if (string.Equals(temp.GetField(A.j.afs(34267)).str, VARIABLE.getOddsUniqueName()))
                                    {
                                        VARIABLE.Parse(temp);
                                    }
                                }
                            }
                        }
                    }
                }

                // Regular odds become current after a response; a response without a
                // RegularSpinsOdds entry throws here and falls back to defaults.
                oddsTypeData = oddsData[OddsType.RegularSpinsOdds];
            }
            else
            {
                // Without an odds object, the current tables stay as they were.
                LogManager.sharedManager.LogError(A.j.afs(65733));
            }

            // The odds id is taken whenever present, even if the response carried no odds object.
            JSONObject oId = resultObj.GetField(A.j.afs(62348));
            if (oId)
            {
                oddsId = oId.str;
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.StackTrace);
            LogManager.sharedManager.LogError(A.j.afs(65733));
            // Reloading defaults also resets oddsId to SERVER_ODDS_VERSION.
            loadDefaultOdds();
        }
    }
}

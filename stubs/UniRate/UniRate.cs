// Stand-in for UniRate (rating prompt): counts uses and events and asks for a rating when due.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Counts uses (each launch and each return from the background) and logged events, kept in
/// PlayerPrefs, and prompts when every configured limit is reached (a limit of 0 is no limit).
/// With useCustomizedPromptView the prompt is only the OnPromptedForRating event and the game
/// shows its own view, which sends the player's choice back by SendMessage: UniRateUserWantToRate,
/// UniRateUserWantRemind or UniRateUserDeclinedPrompt. Without it the stand-in has no native
/// alert to show, so it raises the same event and waits for the same messages. Rating opens no
/// store page. A prompt waits for its answer: there is no other prompt until one of the messages
/// comes. Dates are wall-clock (UTC); the latest-version check is taken as passed.
/// </summary>
public class UniRate : MonoBehaviour
{
    public delegate void OnPromptedForRatingDelegate();
    public delegate void OnUserAttemptToRateDelegate();
    public delegate void OnUserDeclinedToRateDelegate();

    const string UsesKey = "UniRate.uses";
    const string EventsKey = "UniRate.events";
    const string FirstUseKey = "UniRate.firstUse";
    const string RemindedKey = "UniRate.reminded";
    const string RatedKey = "UniRate.rated";
    const string DeclinedKey = "UniRate.declined";

    static UniRate instance;
    bool awaitingAnswer;

    public int usesUntilPrompt = 10;
    public int eventsUntilPrompt = 10;
    public float daysUntilPrompt = 3;
    public float usesPerWeekForPrompt;
    /// <summary>Days to wait after the player asks to be reminded.</summary>
    public float remindPeriod = 1;
    public bool promptAtLaunch = true;
    public bool onlyPromptIfLatestVersion = true;
    public bool useCustomizedPromptView;
    public bool autoLocalization = true;
    public string messageTitle;
    public string message;
    public string cancelButtonLabel;
    public string remindButtonLabel;
    public string rateButtonLabel;

    public event OnPromptedForRatingDelegate OnPromptedForRating;
    public event OnUserAttemptToRateDelegate OnUserAttemptToRate;
    public event OnUserDeclinedToRateDelegate OnUserDeclinedToRate;

    /// <summary>True once the UniRate object has been destroyed.</summary>
    public static bool wasDestroyed { get; private set; }

    /// <summary>The component, created by Create() when there is none.</summary>
    public static UniRate Instance
    {
        get
        {
            if (instance == null) Create();
            return instance;
        }
    }

    /// <summary>Makes the "UniRate" object that lives across scenes, once, and returns it.</summary>
    public static GameObject Create()
    {
        if (instance == null)
        {
            var go = new GameObject("UniRate");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<UniRate>();
        }
        return instance.gameObject;
    }

    public int usesCount { get { return PlayerPrefs.GetInt(UsesKey, 0); } }
    public int eventCount { get { return PlayerPrefs.GetInt(EventsKey, 0); } }

    /// <summary>Counts one event, then prompts if allowed and due.</summary>
    public void LogEvent(bool canPromptForRating)
    {
        PlayerPrefs.SetInt(EventsKey, eventCount + 1);
        PlayerPrefs.Save();
        if (canPromptForRating && ShouldPromptForRating()) PromptForRating();
    }

    bool ShouldPromptForRating()
    {
        if (awaitingAnswer || PlayerPrefs.GetInt(RatedKey, 0) != 0 || PlayerPrefs.GetInt(DeclinedKey, 0) != 0) return false;
        DateTime now = DateTime.UtcNow;
        if (PlayerPrefs.HasKey(RemindedKey) && (now - ReadDate(RemindedKey)).TotalDays < remindPeriod) return false;
        if (usesUntilPrompt > 0 && usesCount < usesUntilPrompt) return false;
        if (eventsUntilPrompt > 0 && eventCount < eventsUntilPrompt) return false;
        double days = (now - ReadDate(FirstUseKey)).TotalDays;
        if (daysUntilPrompt > 0 && days < daysUntilPrompt) return false;
        if (usesPerWeekForPrompt > 0 && usesCount / Math.Max(days / 7, 1.0 / 7) < usesPerWeekForPrompt) return false;
        return true;
    }

    void PromptForRating()
    {
        awaitingAnswer = true;
        if (OnPromptedForRating != null) OnPromptedForRating();
    }

    /// <summary>Message from the prompt view: the player chose to rate. Prompting stops; no page is opened.</summary>
    public void UniRateUserWantToRate()
    {
        awaitingAnswer = false;
        PlayerPrefs.SetInt(RatedKey, 1);
        PlayerPrefs.Save();
        if (OnUserAttemptToRate != null) OnUserAttemptToRate();
    }

    /// <summary>Message from the prompt view: the player declined. Prompting stops.</summary>
    public void UniRateUserDeclinedPrompt()
    {
        awaitingAnswer = false;
        PlayerPrefs.SetInt(DeclinedKey, 1);
        PlayerPrefs.Save();
        if (OnUserDeclinedToRate != null) OnUserDeclinedToRate();
    }

    /// <summary>Message from the prompt view: ask again later. The counts start again and remindPeriod days must pass.</summary>
    public void UniRateUserWantRemind()
    {
        awaitingAnswer = false;
        WriteDate(RemindedKey, DateTime.UtcNow);
        PlayerPrefs.SetInt(UsesKey, 0);
        PlayerPrefs.SetInt(EventsKey, 0);
        PlayerPrefs.Save();
    }

    void Awake()
    {
        if (instance == null) instance = this;
        wasDestroyed = false;
        if (!PlayerPrefs.HasKey(FirstUseKey)) WriteDate(FirstUseKey, DateTime.UtcNow);
    }

    void Start()
    {
        CountUse();
        if (promptAtLaunch && ShouldPromptForRating()) PromptForRating();
    }

    void OnApplicationPause(bool paused)
    {
        if (!paused) CountUse();
    }

    void OnDestroy()
    {
        if (instance != this) return;
        instance = null;
        wasDestroyed = true;
    }

    void CountUse()
    {
        PlayerPrefs.SetInt(UsesKey, usesCount + 1);
        PlayerPrefs.Save();
    }

    static DateTime ReadDate(string key)
    {
        long ticks;
        return long.TryParse(PlayerPrefs.GetString(key, ""), NumberStyles.Integer, CultureInfo.InvariantCulture, out ticks)
            ? new DateTime(ticks, DateTimeKind.Utc) : DateTime.UtcNow;
    }

    static void WriteDate(string key, DateTime date)
    {
        PlayerPrefs.SetString(key, date.Ticks.ToString(CultureInfo.InvariantCulture));
    }
}

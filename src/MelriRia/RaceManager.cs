/*
 * Keeps a client-side view of a timed race. A coroutine polls the race endpoint, and each response
 * fills the race settings, a leaderboard and the player's own counters, and drives a state machine
 * that is reported through onRaceStateChange. A fully parsed poll starts or resyncs a Timer, whose
 * ticks and finish are forwarded as events. A per-player dictionary is filled asynchronously with
 * avatar and flag sprites from CachingManager. Callers change score, totalBet and totalWins and
 * push them with sendCompetitionUpdate, either on each call or every ninth call through
 * tryToReportOnInterval. setPlayer must run before any request, which createRace does.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



namespace MelriRia
{
	public class RaceManager : MonoBehaviour ,ICompetitionManager
	{
		/// <summary>
		/// Per-player cache entry holding the links last requested and the sprites built from them;
		/// a sprite stays null until its download finishes.
		/// </summary>
		public struct PlayerImageDetails
		{
			public string imageLink;
			public Sprite currentSprite;
			public string countryFlagLink;
			public Sprite countrySprite;
		}

		/// <summary>
		/// Whole hours, minutes and seconds split out by getTimeLeft.
		/// </summary>
		public struct TimeFormat{
			public int hours,minutes,seconds;
		}

		private const string kGetRaceInfoRequestUrlSuffix = "getInfo";
		private const string kReportPlayerRaceResultRequestUrlSuffix = "update";
		private const string kCheckForRaceRewardRequestUrlSuffix = "reward";
		private const int kLoadPlayerRaceInformationDefaultTimeInSeconds = 8;
		private const int kConnectedToServerWithNoRace=1;
		private const int kNotConnectedToServer=0;
		/// <summary>
		/// Set true after each fully parsed poll and false after a no-race response; failed polls
		/// leave it as it was.
		/// </summary>
		public	bool wasThereARaceOnLastSuccessfulPoll=false;
		public	bool wasRaceStartedShownThisSession=false;

		public class PlayerInLeaderBoard
		{
			public string playerName;
			public string playerImageLink;
			public bool isThisTheActualPlayer;
			public long playerScore;
			public int playerID;
			public string playerCountryFlagLink;
		}

		/// <summary>
		/// Fired with (old, new) only when the state actually changes; _currentRaceState is
		/// overwritten right after the call.
		/// </summary>
		public System.Action<e_raceStates,e_raceStates> onRaceStateChange=null;
		/// <summary>
		/// Raised after every poll whose response parsed completely, once the state and timer have
		/// been updated.
		/// </summary>
		public System.Action onRaceInfoPollingSuccess=null;
		public System.Action timeUpdateEvent=null;
		/// <summary>
		/// Raised once when the timer finishes while the race is enabled.
		/// </summary>
		public System.Action raceTimeOverEvent=null;
		public System.Action gotNoRaceResponse=null;
		private e_raceStates _currentRaceState= e_raceStates.FIRST_CONNECTION_STATE;


		/// <summary>
		/// True while a timer runs for the current race. It is cleared by a no-race response or by
		/// the timer ending, so the next good poll creates a new timer.
		/// </summary>
		[HideInInspector]
		public bool isRaceEnabled=false;
		public bool isRaceConnected=false;
		private RaceManager instance = null;

		//Instance Data vars
		private long _score=0;
		private long _totalBet=0;
		private long _totalWins=0;
		private bool _userRecordWasfetched=false;



		private IPlayer _actualPlayer;
		private RaceManager.PlayerInLeaderBoard _thisPlayerData;
		private Timer timer;

		/// <summary>
		/// Countdown for tryToReportOnInterval; createRace sets it to 8, so reports go out on every
		/// ninth call.
		/// </summary>
		private int frequencyOfPollIntervals;
		/// <summary>
		/// Seconds between polls. The first wait uses 15, and later waits use
		/// frequencyOfUpdatesInSeconds from the last response that contained it.
		/// </summary>
		private int loadPlayerRaceInformationTimeInSeconds = 15;
		/// <summary>
		/// Failures left before the no-connection state is entered. It starts at 5, but any
		/// successful or no-race response sets it to 1, after which each single failure triggers
		/// runNoConnectionEvent.
		/// </summary>
		private int dissconnectedRetryTimesBeforChangingState = 5;

		/// <summary>
		/// Values from pandaReward in response order; the first one is also published as prizePool.
		/// </summary>
		public long[] prizesArray;

		/// <summary>
		/// Keyed by leaderboard playerID. Entries are added before their images load, so the load
		/// callbacks can read back the links.
		/// </summary>
		public Dictionary<int, RaceManager.PlayerImageDetails> IDToSpriteDict = new Dictionary<int, RaceManager.PlayerImageDetails>();

		public long maximalRaceBet {
			get;
			private set;
		}
		
		public long minimalRaceBet {
			get;
			private set;
		}
		
		public List<string> raceMachines {
			get;
			private set;
		}
		
		public string raceDescription {
			get;
			private set;
		}
		
		public string raceTitle {
			get;
			private set;
		}
		
		public string raceID {
			get;
			private set;
		}
		
		public long prizePool {
			get;
			private set;
		}

		private double timeInSecondsUntilRaceIsOver {
			get;
			set;
		}

		/// <summary>
		/// Seconds left on the race timer, or -1 when no timer has been created yet.
		/// </summary>
		public float timeLeft {
			get{
				if(timer != null)
					return timer.leftTime;
				return -1f;
			}
		}

		public string formattedRaceTime {
			get{
				if(timer != null)
					return timer.ToString();
				return Timer.kEmptyTimeFormat;
			}
		}
		
		private string _pandaType;
		private int _currentRankOnLeaderBoard;
		public bool playerRankWasUpdated=false;


		
		private bool _playerWasrankedOnLeaderBoard = false;
		/// <summary>
		/// Rebuilt from scratch on every poll that has a scoreboard array, in the order the server
		/// sends it; null until then.
		/// </summary>
		private List<RaceManager.PlayerInLeaderBoard> _sortedListPlayerLeaderBoard;


	
		// Use this for initialization
		void Awake() {
			raceMachines = new List<string> ();

		}

		/// <summary>
		/// Builds the manager from its prefab; the caller still has to call StartPollingInfo before
		/// any polling happens.
		/// </summary>
		public static RaceManager createRace(IPlayer player,string requestTag)
		{
			GameObject raceManagerPrefab = ResourceManager.sharedManager.LoadPrefab (Path.competitionManagerPrefab, requestTag);
			GameObject raceManagerObject = UnityEngine.Object.Instantiate (raceManagerPrefab) as GameObject;
			// Named as the view, without "(Clone)", so the next lobby finds and reuses it.
			raceManagerObject.name = raceManagerPrefab.name;
			RaceManager raceInstance = raceManagerObject.GetComponent<RaceManager> ();
			raceInstance.setPlayer (player);
			raceInstance.frequencyOfPollIntervals = kLoadPlayerRaceInformationDefaultTimeInSeconds;
			return raceInstance;
		}

		/// <summary>
		/// Polling far competition info
		/// </summary>
		private void pollCompetitionInformation()
		{
			// Sends one asynchronous info request; all parsing and state changes happen later, in
			// the success or failure callback.
			ServerRequest request = Reporter.getStandardServerRequest (_actualPlayer);
			request.addField (APIFields.tag, kGetRaceInfoRequestUrlSuffix);
			request.sendRequest(Reporter.kRaceRequestUrlSuffix,(www)=>{
				LogManager.sharedManager.Log ("got response race: " + www.text);
				JSONObject json = new JSONObject(www.text);
				bool parsedSuccessfully =true;
				// A true boolean under is_race_active takes the no-race path. The race is
				// disabled, the state moves to CONNECTED_WITH_NO_RACE_STATE, the retry counter
				// drops to 1, and nothing else in the response is read.
				if (json.hasFieldOfType("is_race_active",JSONObject.Type.BOOL) && json.GetField("is_race_active").b == true) {

					isRaceEnabled =false;
					isRaceConnected = true;
					runRaceDisabledEvent();
					dissconnectedRetryTimesBeforChangingState = 1;
					wasThereARaceOnLastSuccessfulPoll = false;
					if (gotNoRaceResponse != null) gotNoRaceResponse();

					return;
				}


				// Each field below is read independently. A missing or wrongly typed field only
				// clears parsedSuccessfully, so values read before and after it are still stored
				// even when the poll is later treated as failed.
				if(json.hasFieldOfType("pandaReward",JSONObject.Type.ARRAY)){
					JSONObject tmp = json.GetField("pandaReward");
					// Each entry is a decimal string parsed with Int64.Parse.
					prizesArray = new long[tmp.Count];

					for (int i = 0;i<tmp.Count;i++) {
						prizesArray[i] =Int64.Parse(tmp[i].str); 
					}
					prizePool = prizesArray[0];
				}else{
					parsedSuccessfully =false;
				}


				if (json.hasFieldOfType ("secondsUntilChallengeEnds", JSONObject.Type.NUMBER)) {
					timeInSecondsUntilRaceIsOver = json.GetField ("secondsUntilChallengeEnds").n;
				}else{
					parsedSuccessfully = false;
				}

				if (json.hasFieldOfType ("pandaType", JSONObject.Type.STRING)) {
					_pandaType =json.GetField ("pandaType").str;
				}else{
					parsedSuccessfully = false;
				}

				if (json.hasFieldOfType ("description", JSONObject.Type.STRING)) {
					raceDescription = json.GetField ("description").str;
				}else{
					parsedSuccessfully = false;
				}

				if (json.hasFieldOfType ("frequencyOfUpdatesInSeconds", JSONObject.Type.NUMBER)) {
					loadPlayerRaceInformationTimeInSeconds = (int)json.GetField ("frequencyOfUpdatesInSeconds").n;
				}else{
					parsedSuccessfully = false;
				}

				if (json.hasFieldOfType ("machines", JSONObject.Type.STRING)) {
					// Machine names arrive as one dash-separated string, so "a-b-c" gives three
					// names. Names for which GameConfig has no stage requirements are then
					// dropped.
					raceMachines = new List<string>(json.GetField ("machines").str.Split('-'));

					// Removal uses a second pass because removing from a List inside its own
					// foreach throws InvalidOperationException.
					List<string> machinesWithoutRequirements = new List<string>();
					foreach(string stage in raceMachines){
						if(GameConfig.data.getStageRequirements(stage) == null)
							machinesWithoutRequirements.Add(stage);
					}

					foreach(string machine in machinesWithoutRequirements){
						bool removedMachine = raceMachines.Remove(machine);
					}

					// Having no usable machine left counts as a parse failure.
					if(raceMachines.Count == 0){
						parsedSuccessfully = false;
					}

				}else{
					parsedSuccessfully = false;
				}

				if (json.hasFieldOfType ("maximumMachineBetForEntry", JSONObject.Type.NUMBER)) {
					maximalRaceBet = (long)json.GetField ("maximumMachineBetForEntry").n;
				}else{
					parsedSuccessfully = false;
				}
				

				if (json.hasFieldOfType ("minimumMachineBetForEntry", JSONObject.Type.NUMBER)) {
					minimalRaceBet =(long) json.GetField ("minimumMachineBetForEntry").n;
				}else{
					parsedSuccessfully = false;
				}


				     
				if (json.hasFieldOfType ("formattedtitle", JSONObject.Type.STRING)) {
					raceTitle = json.GetField ("formattedtitle").str;
				}else{
					parsedSuccessfully = false;
				}

				// The id is handled before the scoreboard, so a changed id resets the player's
				// counters first and the scoreboard below seeds them again for the new race. On
				// the first poll raceID is still null, so the reset runs then too.
				if (json.hasFieldOfType ("id", JSONObject.Type.STRING)) {
					string requestID = json.GetField ("id").str;
					if (raceID != requestID) {
						ResetRaceData ();	//IF Id is diffent we need to reset the data
					}
					raceID = json.GetField ("id").str;
				}else{
					parsedSuccessfully = false;
				}

				if (json.hasFieldOfType ("scoreboard", JSONObject.Type.ARRAY)) {
					_sortedListPlayerLeaderBoard = new List<RaceManager.PlayerInLeaderBoard>();
					JSONObject scoreboardJson =json.GetField ("scoreboard");

					for (int  i= 0; i < scoreboardJson.Count; i++) {
						JSONObject playerOnBoardData = scoreboardJson[i];
						RaceManager.PlayerInLeaderBoard playerInfo = new RaceManager.PlayerInLeaderBoard();
						
						// Scores arrive as strings and are parsed to long.
						if (playerOnBoardData.hasFieldOfType("score",JSONObject.Type.STRING)) {
							playerInfo.playerScore = Int64.Parse(playerOnBoardData.GetField("score").str);
						}else{
							parsedSuccessfully = false;
						}


						if (playerOnBoardData.hasFieldOfType("name",JSONObject.Type.STRING)) {
							playerInfo.playerName = playerOnBoardData.GetField("name").str;
						}else{
							parsedSuccessfully = false;
						}


						if (playerOnBoardData.hasFieldOfType("image",JSONObject.Type.STRING)) {
							playerInfo.playerImageLink = playerOnBoardData.GetField("image").str;
						}else{
							parsedSuccessfully = false;
						}
						             

						if (playerOnBoardData.hasFieldOfType("isafp",JSONObject.Type.BOOL)) {
							playerInfo.isThisTheActualPlayer = playerOnBoardData.GetField("isafp").b;
						}else{
							parsedSuccessfully = false;
						}


						if (playerOnBoardData.hasFieldOfType("id",JSONObject.Type.NUMBER)) {
							playerInfo.playerID =(int) playerOnBoardData.GetField("id").n;
						}else{
							parsedSuccessfully = false;
						}
						
						if (playerOnBoardData.hasFieldOfType("country_flag",JSONObject.Type.STRING)) {
							playerInfo.playerCountryFlagLink = playerOnBoardData.GetField("country_flag").str;
						}else{
							parsedSuccessfully = false;
						}


						
						_sortedListPlayerLeaderBoard.Add(playerInfo);
						
						// Rank is the zero-based index in the scoreboard. The first time the
						// player is seen, the index is stored and compares equal, so
						// playerRankWasUpdated is false. Later it turns true only on the poll
						// where the index moves (e.g. 4 then 2) and goes false again on the next
						// poll with the same index.
						if (playerInfo.isThisTheActualPlayer) {
							
							if(_playerWasrankedOnLeaderBoard == false){

								_playerWasrankedOnLeaderBoard = true;
								_currentRankOnLeaderBoard = i;

							}

							
							if(_currentRankOnLeaderBoard != i){

								playerRankWasUpdated =true;
								_currentRankOnLeaderBoard =i;

							}else{
								playerRankWasUpdated =false;
							}
							
							_thisPlayerData = playerInfo;
							
							// The server values seed the local score, totalBet and totalWins only
							// once per race id. After that the local values win and are pushed by
							// sendCompetitionUpdate.
							if(_userRecordWasfetched == false){
								_userRecordWasfetched = true;
								_score =_thisPlayerData.playerScore;
								
								if (playerOnBoardData.hasFieldOfType("totalBet",JSONObject.Type.STRING)) {
									_totalBet = Int64.Parse(playerOnBoardData.GetField("totalBet").str);
								}else{
									parsedSuccessfully = false;
								}
								
								if (playerOnBoardData.hasFieldOfType("totalWins",JSONObject.Type.STRING)) {
									_totalWins = Int64.Parse(playerOnBoardData.GetField("totalWins").str);
								}else{
									parsedSuccessfully = false;
								}
								      
							}
						}
						                    
					}
					
					
				}else{
					parsedSuccessfully = false;
				}




				// A failed parse counts like a failed request and skips all the success side
				// effects below: sprites, timer, state and events.
				if(parsedSuccessfully == false){

					dissconnectedRetryTimesBeforChangingState-=1;
					if(dissconnectedRetryTimesBeforChangingState == 0)
					{
						runNoConnectionEvent();
						dissconnectedRetryTimesBeforChangingState = 1;
					}
					LogManager.sharedManager.LogWarnning("Race Manager Failed to parse the retrived information");

					return;
				}else{




					// Resets the counter so that the next single failure switches to the
					// no-connection state.
					dissconnectedRetryTimesBeforChangingState = 1;



					AnalyticsManager.instance.setPersistentSharedParameter(AnalyticsParamaters.RaceIDParam,raceID);


					generateSpritesForPlayers();

					// An existing timer is resynced to the server's remaining time on every good
					// poll; a new one is started only when the race was not enabled.
					if(timer != null)
						timer.leftTime = (float)timeInSecondsUntilRaceIsOver;

					if (isRaceEnabled ==false) {
						isRaceEnabled = true;
						timer = Timer.Create(this);
						timer.StartTimer((float)timeInSecondsUntilRaceIsOver);
						timer.OnSecondUpdate = updateTime;
						timer.OnFinish = raceTimeEnded;
					}


					// The old state is passed before _currentRaceState is overwritten, so
					// listeners see the real transition.
					if (onRaceStateChange != null && _currentRaceState != e_raceStates.CONNECTED_WITH_ACTIVE_RACE_STATE) {
						onRaceStateChange (_currentRaceState, e_raceStates.CONNECTED_WITH_ACTIVE_RACE_STATE);
					}

					isRaceConnected = true;
					_currentRaceState = e_raceStates.CONNECTED_WITH_ACTIVE_RACE_STATE;

					if (onRaceInfoPollingSuccess != null) {
						onRaceInfoPollingSuccess ();
					}

					wasThereARaceOnLastSuccessfulPoll = true;
				}

			},
			(www)=>
			{
				dissconnectedRetryTimesBeforChangingState-=1;
				if(dissconnectedRetryTimesBeforChangingState == 0)
				{
					runNoConnectionEvent();
					dissconnectedRetryTimesBeforChangingState = 1;
				}
				LogManager.sharedManager.LogWarnning("Race Manager Failed to retrive the information");
				
			});

		}

		/// <summary>
		/// Requests images for new players, and for known players whose avatar link changed or
		/// whose avatar sprite is still null; other entries are left untouched.
		/// </summary>
		private void generateSpritesForPlayers(){
			foreach(RaceManager.PlayerInLeaderBoard playerData in _sortedListPlayerLeaderBoard){
				if(IDToSpriteDict.ContainsKey(playerData.playerID)){
					bool imageChanged = !string.Equals(IDToSpriteDict[playerData.playerID].imageLink, playerData.playerImageLink) || IDToSpriteDict[playerData.playerID].currentSprite == null;
					bool flagChanged = false;
					if(IDToSpriteDict[playerData.playerID].countryFlagLink != null){
						flagChanged = !IDToSpriteDict[playerData.playerID].countryFlagLink.Equals(playerData.playerCountryFlagLink) || IDToSpriteDict[playerData.playerID].countryFlagLink == null;
					}
					if(imageChanged || flagChanged)
						getSpritesFromLink(playerData.playerImageLink,playerData.playerCountryFlagLink,playerData.playerID);
				}else{
					RaceManager.PlayerImageDetails imageDetails;
					imageDetails.imageLink = playerData.playerImageLink;
					imageDetails.currentSprite = null;
					imageDetails.countryFlagLink = playerData.playerCountryFlagLink;
					imageDetails.countrySprite = null;
					IDToSpriteDict.Add(playerData.playerID,imageDetails);
					getSpritesFromLink(playerData.playerImageLink,playerData.playerCountryFlagLink,playerData.playerID);
				}
			}
		}

		/// <summary>
		/// Loads the avatar and flag together. On success the entry is replaced by a new struct
		/// holding only the sprites whose URL matched, with links copied from the current entry. On
		/// failure only the avatar is retried, through getSpriteFromLink.
		/// </summary>
		private void getSpritesFromLink(string imageLink,string countryFlag,int playerID){
			string[] links = new string[2] { imageLink, countryFlag };
			object senderID = playerID;
			CachingManager.instance.LoadImagesFromCacheOrWeb(links , senderID, delegate(CachingManager.TextureRequest[] textureRequests, object sender) {
				
				int currentPlayerID = (int)senderID;
				PlayerImageDetails imageDetails = new PlayerImageDetails();

				foreach(CachingManager.TextureRequest textureReq in textureRequests){
					if(textureReq.url == imageLink){
						Sprite currentSprite = Sprite.Create(textureReq.texture, new Rect(0.0f, 0.0f, (float)textureReq.texture.width, (float)textureReq.texture.height), new Vector2(0.5f, 0.5f), 1.0f);
						imageDetails.currentSprite = currentSprite;
						imageDetails.imageLink = IDToSpriteDict[currentPlayerID].imageLink;
					}
					if(textureReq.url == countryFlag){
						Sprite countrySprite = Sprite.Create(textureReq.texture, new Rect(0.0f, 0.0f, (float)textureReq.texture.width, (float)textureReq.texture.height), new Vector2(0.5f, 0.5f), 1.0f);
						imageDetails.countrySprite = countrySprite;
						imageDetails.countryFlagLink = IDToSpriteDict[currentPlayerID].countryFlagLink;
					}
				}

				IDToSpriteDict[currentPlayerID] = imageDetails;
				
				
			}, (object senderObj) => {
			
				getSpriteFromLink(imageLink , playerID);
			
			});
		}

		/// <summary>
		/// Loads a single image; afterwards the stored entry holds the avatar link and sprite, with
		/// the flag fields left null.
		/// </summary>
		private void getSpriteFromLink(string imageLink , int playerID){

			object senderID = playerID;
			CachingManager.instance.LoadImageFromCacheOrWeb(imageLink , senderID, delegate(UnityEngine.Texture2D texture, object sender) {

				Sprite currentSprite = Sprite.Create(texture, new Rect(0.0f, 0.0f, (float)texture.width, (float)texture.height), new Vector2(0.5f, 0.5f), 1.0f);
				
				if(currentSprite != null){
					int currentPlayerID = (int)senderID;
					PlayerImageDetails imageDetails = new PlayerImageDetails();
					imageDetails.imageLink = IDToSpriteDict[currentPlayerID].imageLink;
					imageDetails.currentSprite = currentSprite;
					
					IDToSpriteDict[currentPlayerID] = imageDetails;
				}
			}, null);
		}

		/// <summary>
		/// Clears the locally kept counters and marks them unseeded, so the next scoreboard row for
		/// this player fills them again.
		/// </summary>
		private void ResetRaceData(){
			this._userRecordWasfetched = false;
			this._score = 0;
			this._totalBet = 0;
			this._totalWins = 0;
		}

		/// <summary>
		/// Callers use this to consume playerRankWasUpdated, so that one rank change is acted on
		/// only once.
		/// </summary>
		public void ResetRankForNetPoll(){
			if(playerRankWasUpdated == true)
				playerRankWasUpdated = false;
		}


		private void updateTime(Timer timer){
			if(timeUpdateEvent != null){
				timeUpdateEvent();
			}

		}
		/// <summary>
		/// Guarded by isRaceEnabled so that raceTimeOverEvent fires only once per timer run.
		/// </summary>
		private void raceTimeEnded(Timer timer){
			if(isRaceEnabled == true){
				isRaceEnabled = false;
				
				if(raceTimeOverEvent != null){
					raceTimeOverEvent();
				}
			}

		}

		/// <summary>
		/// Also drops the race id from the analytics parameters, so later events are not tagged
		/// with an ended race.
		/// </summary>
		private void runRaceDisabledEvent(){
			AnalyticsManager.instance.removePersistentSharedParameter(AnalyticsParamaters.RaceIDParam);
			if (onRaceStateChange != null) {
				if (_currentRaceState != e_raceStates.CONNECTED_WITH_NO_RACE_STATE) {

						onRaceStateChange (_currentRaceState, e_raceStates.CONNECTED_WITH_NO_RACE_STATE);

				}
			}
			_currentRaceState = e_raceStates.CONNECTED_WITH_NO_RACE_STATE;
		}

		/// <summary>
		/// Marks the race as disconnected; onRaceStateChange fires only if the state was not
		/// already NO_INTERNET_CONNECTION_STATE.
		/// </summary>
		private void runNoConnectionEvent(){
			isRaceConnected = false;
			if (onRaceStateChange != null){
				if(_currentRaceState != e_raceStates.NO_INTERNET_CONNECTION_STATE)
					onRaceStateChange(_currentRaceState , e_raceStates.NO_INTERNET_CONNECTION_STATE)	;
			}
			_currentRaceState = e_raceStates.NO_INTERNET_CONNECTION_STATE;
		}

		/// <summary>
		/// Posts the local counters with the current raceID. The response is only checked for
		/// resultOk; a false or missing value just logs a warning, with no retry and no state
		/// change.
		/// </summary>
		public void sendCompetitionUpdate(){
			ServerRequest request = Reporter.getStandardServerRequest (_actualPlayer);
			request.addField (APIFields.tag, kReportPlayerRaceResultRequestUrlSuffix);
			request.addField ("score", _score.ToString ());
			request.addField ("totalBet", _totalBet.ToString ());
			request.addField ("totalWins", _totalWins.ToString ());
			request.addField (AnalyticsParamaters.RaceIDParam, raceID);
			request.sendRequest (Reporter.kRaceRequestUrlSuffix, (www) => {
				LogManager.sharedManager.Log ("got response race: "+www.text);
				
				JSONObject json = new JSONObject (www.text);
				bool resultOkay = false;

				if(json.hasFieldOfType("resultOk",JSONObject.Type.BOOL))
				{
					resultOkay = json.GetField("resultOk").b;
				}
				
				
				if (resultOkay == false) {
					
					LogManager.sharedManager.LogWarnning("Competition manager failed to report on success");
					
					return;
				}

			});
		}

		/// <summary>
		/// The cast comes before the division, so all three parts use whole seconds. For example,
		/// 3725.9 gives 1 hour, 125/60 = 2 minutes and (int)5.9 = 5 seconds. Hours are not capped
		/// at 24.
		/// </summary>
		public RaceManager.TimeFormat getTimeLeft(double timeLeftInSeconds){
			RaceManager.TimeFormat timeFormat;

			timeFormat.hours = (int) timeLeftInSeconds /3600;
				timeFormat.minutes = ((int)(timeLeftInSeconds % 3600 )/60);
				timeFormat.seconds = ((int)((timeLeftInSeconds % 3600) % 60));


			return timeFormat;
		}

		public void StartPollingInfo(){
			StartCoroutine (pollInfoRoutine ());
		}

		/// <summary>
		/// Polls once immediately, then waits. The wait length is read on each loop, so a new
		/// server frequency applies from the next wait. The loop runs until the coroutine is
		/// stopped or the object is destroyed.
		/// </summary>
		IEnumerator pollInfoRoutine(){
			while (true) {
				pollCompetitionInformation();
				yield return new WaitForSeconds(loadPlayerRaceInformationTimeInSeconds);
			}
		}

		public void setPlayer(IPlayer player){
			_actualPlayer = player;
		}

		/// <summary>
		/// Returns the live list, not a copy; each poll replaces the list rather than modifying it.
		/// </summary>
		public List<RaceManager.PlayerInLeaderBoard> getSortedLeaderBoardDesc(){
			return _sortedListPlayerLeaderBoard;
		}
		public long score{
			get{return _score;}
			set{_score = value;}
		}
		
		public long totalBetProperty{
			get{return _totalBet;}
			set{_totalBet = value;}
		}
		
		public long totalWinsProperty{
			get{return _totalWins;}
			set{_totalWins = value;}
		}
		
		/// <summary>
		/// Counts down from the current value and sends on the call that finds zero, then resets to
		/// 8; starting from 8, that is one report per nine calls.
		/// </summary>
		public void tryToReportOnInterval(){
			if (frequencyOfPollIntervals == 0) {
				sendCompetitionUpdate ();
				frequencyOfPollIntervals = kLoadPlayerRaceInformationDefaultTimeInSeconds;
			} else {
				frequencyOfPollIntervals--;
			}
		}
		
		public void tryToReportOnAction(){
			sendCompetitionUpdate ();
		}
		
		public string getPandaRaceType {
			get{ return _pandaType; }
		}

		/// <summary>
		/// The callback is reached only when resultOk is a number equal to 0, reward and sessionId
		/// are both present, and reward parses as a long; every other response is ignored without
		/// calling back.
		/// </summary>
		public void checkForReward(System.Action<long ,string> response_callback){

			ServerRequest request = Reporter.getStandardServerRequest(_actualPlayer);
			request.addField(APIFields.tag, kCheckForRaceRewardRequestUrlSuffix);
			request.sendRequest(Reporter.kRaceRequestUrlSuffix,(www)=>{
				LogManager.sharedManager.Log ("got response race: " + www.text);
				
				JSONObject json = new JSONObject(www.text);
				
				if((bool)json == false){
					return;
				}
				
				JSONObject resultOkJson = json.GetField("resultOk");
				if(resultOkJson.IsNumber == false)
				{
					UnityEngine.Debug.LogError("resultOk in reward response is not a number");
					return;
				}
				
				int resultOk =(int)resultOkJson.f;
				switch (resultOk) {
				case 0:
					JSONObject rewardJson =json.GetField("reward");
					JSONObject rewardSessonJson = json.GetField ("sessionId");
					// Falls back to the unknown value when the response carries no race id string.
					string raceID = AnalyticsParamaters.UnknownParamValue;
					if (json.hasFieldOfType(AnalyticsParamaters.RaceIDParam,JSONObject.Type.STRING))
						raceID = json.GetField(AnalyticsParamaters.RaceIDParam).str;

					if(rewardJson != null && rewardSessonJson != null){
						long reward = 0;
						if(Int64.TryParse(rewardJson.str , out reward)){
							string sessionId = rewardSessonJson.str;
							if(response_callback != null){
								response_callback(reward , sessionId);
								// The spin is reported to analytics only when a callback was
								// supplied.
								AnalyticsManager.instance.ReportSpin(reward , 1 , 0 , AnalyticsParamaters.UnknownParamValue ,AnalyticsParamaters.RaceSpinParamValue , raceID );
							}
						}
					}
					break;
					
				default:
					
					break;
				}
				
			});
		}

		public void pollInfoManualy(){
			pollCompetitionInformation ();
		}

		/// <summary>
		/// On pause, a disconnected state becomes RACE_PAUSED without firing onRaceStateChange, so
		/// the next transition reports RACE_PAUSED as its old state.
		/// </summary>
		void OnApplicationPause(bool isApplicationPaused){
			if (isApplicationPaused) {
				if(_currentRaceState == e_raceStates.NO_INTERNET_CONNECTION_STATE)
					_currentRaceState = e_raceStates.RACE_PAUSED;
			}
		}
		
	}
}

/*
 * Plays the jumping-wilds side experience for a slot machine. Create attaches the displayer to a
 * GameObject, loads and instantiates the animation controller prefab for the machine's tag, and
 * hands both to Init. DisplaySideExperience keeps only jumping-wilds side-experience wins and, by
 * their eventType, starts a coroutine that runs the controller's spin-start or spin-end animation.
 * On spin end every listed symbol becomes a wild between two animations, and only then is the
 * win-end callback called. JumpingWildsSideExperienceWin carries the event type and the affected
 * symbols, and reports a zero win amount.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace MelriRia
{
	public class JumpingWildsSideExperienceDisplayer : MonoBehaviour, ISideExperienceDisplayer 
	{
		/// <summary>
		/// Resource name of the animation controller prefab; Create loads it together with the
		/// machine tag.
		/// </summary>
		public static readonly string ANIMATION_CONTROLLER_PREFAB_NAME = A.j.afs(71440);

		private MachineSettings m_MachineSettings;

		private IJumpingWildsSideExperienceAnimationController m_AnimationController;
		private JumpingWildsSideExperienceWin m_PendingWin;

		private Action<GameObject, Action<Screen>> m_AddScreenToScreenLaunchingQueue;

		/// <summary>
		/// Only stored and returned through the shouldDisableStopSpin and shouldDisableQuickSpin
		/// properties; nothing in this class reads them.
		/// </summary>
		private bool m_ShouldDisableStopSpin;
		private bool m_ShouldDisableQuickSpin;

		public void 	Start 						()
		{
			
		}

		/// <summary>
		/// The loaded prefab must carry a component implementing
		/// IJumpingWildsSideExperienceAnimationController. Its instance is a separate GameObject,
		/// not a child of context.
		/// </summary>
		public static ISideExperienceDisplayer Create(GameObject context, MachineSettings machine_settings)
		{
			JumpingWildsSideExperienceDisplayer displayer = context.AddComponent<JumpingWildsSideExperienceDisplayer>();
			GameObject animation_controller_prefab = ResourceManager.sharedManager.LoadPrefab(ANIMATION_CONTROLLER_PREFAB_NAME, machine_settings.MACHINE_TAG);
			IJumpingWildsSideExperienceAnimationController animation_controller = GameObject.Instantiate(animation_controller_prefab).GetComponent<IJumpingWildsSideExperienceAnimationController>();
			displayer.Init(machine_settings, animation_controller);
			return displayer;
		}

		/// <summary>
		/// Must run before a spin-end event is shown, because spinEndEvent reads both fields;
		/// Create calls it for you.
		/// </summary>
		public void Init(MachineSettings machine_settings, IJumpingWildsSideExperienceAnimationController animation_controller)
		{
			m_MachineSettings = machine_settings;
			m_AnimationController = animation_controller;
		}

		public void			SetOnDisplayWinGain			(Action<long> onWinGain)
		{
			
		}

		/// <summary>
		/// Wins that are not jumping-wilds side-experience wins are ignored, and in that case
		/// onWinEnd is never called.
		/// </summary>
		public void			DisplaySideExperience		(IWin win, bool isStopSpinPressed, Action<long> onWinEnd)
		{
			if(win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
			{
				ISideExperienceWin sideExperieceWin = win as ISideExperienceWin;
				if(sideExperieceWin.getSideWinType() == SIDE_WIN_TYPE.JUMPING_WILDS_WIN)
				{
					JumpingWildsSideExperienceWin jWWin = sideExperieceWin as JumpingWildsSideExperienceWin;
					if(jWWin.eventType == JumpingWildsSideExperienceWin.JumpingWildsSideExperienceWinEvent.SPIN_START)
					{
						//Don't delay the coins
						onWinEnd(0);
						// Nothing waits for this coroutine, since onWinEnd has already been called
						// just above.
						StartCoroutine(spinStartEvent(sideExperieceWin as JumpingWildsSideExperienceWin));
					}
					else
					{
						//Delay the coins for the SpinEndEvent
						StartCoroutine(spinEndEvent(sideExperieceWin as JumpingWildsSideExperienceWin, onWinEnd));
					}
				}
			}
		}

		public void 		DisplaySideExperienceOnSpinStart 		(ISpinResult spinResult)
		{
			
		}

		public void 		DisplaySideExperienceOnFollowUpSpin			(ISpinResult spinResult)
		{
		}

		public void 		DisplaySideExperienceOnSpinEnd				()
		{
		}

		public void 		DisplayInitialState							(ResultSet spinResult)
		{
		}

		/// <summary>
		/// Uses the same type checks as DisplaySideExperience but ignores eventType, so both
		/// spin-start and spin-end wins return true.
		/// </summary>
		public bool 		hasSideExperienceToDisplay					(IWin win)
		{
			if(win.getWinType() == WIN_TYPE.SIDE_EXPERIENCE)
			{
				ISideExperienceWin sideExperieceWin = win as ISideExperienceWin;
				if(sideExperieceWin.getSideWinType() == SIDE_WIN_TYPE.JUMPING_WILDS_WIN)
				{
					return true;
				}
			}
			return false;
		}

		public bool			shouldPromptProgressLossOnExit			()
		{
			return false;
		}

		public void			OnMachineExit							()
		{
			
		}

		public void 		onBetUpPressed							()
		{
			
		}

		public void 		onBetDownPressed						()
		{
			
		}

		public void 		onMaxBetPressed							()
		{
		}

		public Action<GameObject, Action<Screen>> addScreenToScreenLaunchingQueue
		{
			get
			{
				return m_AddScreenToScreenLaunchingQueue;
			}

			set
			{
				m_AddScreenToScreenLaunchingQueue = value;
			}
		}

		public bool 		shouldDisableQuickSpin					
		{
			get
			{
				return m_ShouldDisableQuickSpin;
			}

			set
			{
				m_ShouldDisableQuickSpin = value;
			}
		}

		public bool 		shouldDisableStopSpin					
		{
			get
			{
				return m_ShouldDisableStopSpin;
			}

			set
			{
				m_ShouldDisableStopSpin = value;
			}
		}

		/// <summary>
		/// The order matters. The spin-end animation finishes first, then each entry in win.symbols
		/// is switched to the WILD symbol with its sprites and the machine's height configuration,
		/// then the post-transform animation runs. Only after all of that does onWinEnd(0) release
		/// the caller. With an empty symbols list the two animations still run back to back.
		/// </summary>
		private IEnumerator	spinEndEvent							(JumpingWildsSideExperienceWin win, Action<long> onWinEnd)
		{
			yield return StartCoroutine(m_AnimationController.SpinEndEvent(win));
			foreach(JumpingWildsSideExperienceSymbolData symbol_data in win.symbols) 
			{
				List<string> wild_sprites = m_MachineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames(OddsData.SYMBOLS.WILD);

				symbol_data.symbol.setSymbol((int)OddsData.SYMBOLS.WILD, wild_sprites, m_MachineSettings.HEIGHT_CONFIGURATION);
			}
			yield return StartCoroutine(m_AnimationController.PostSymbolsTransformedEvent(win));
			onWinEnd(0);
		}

		/// <summary>
		/// Wraps the controller's coroutine so that it runs on this component.
		/// </summary>
		private IEnumerator	spinStartEvent							(JumpingWildsSideExperienceWin win)
		{
			yield return StartCoroutine(m_AnimationController.SpinStartEvent(win));
		}

		public void 		SetOnFreeSpinsUpdate					(System.Action onFreeSpinsUpdate) 
		{
			
		}
	}

	/// <summary>
	/// Win record for the displayer. Its fixed type getters make it pass both type checks in
	/// DisplaySideExperience and hasSideExperienceToDisplay.
	/// </summary>
	public class JumpingWildsSideExperienceWin : ISideExperienceWin 
	{
		public enum JumpingWildsSideExperienceWinEvent
		{
			SPIN_START,
			SPIN_END
		}

		/// <summary>
		/// Symbols that spinEndEvent turns into wilds. The constructor starts it as an empty list.
		/// </summary>
		public List<JumpingWildsSideExperienceSymbolData>		symbols;

		private List<ISideExperienceResultData>					m_SideExperienceResultData;

		/// <summary>
		/// Chooses the branch in DisplaySideExperience: SPIN_START takes the immediate path and any
		/// other value takes the spin-end path. If never set, it defaults to SPIN_START, the enum's
		/// first value.
		/// </summary>
		public JumpingWildsSideExperienceWin.JumpingWildsSideExperienceWinEvent		eventType;

		public JumpingWildsSideExperienceWin()
		{
			symbols = new List<JumpingWildsSideExperienceSymbolData>();	
		}

		public SIDE_WIN_TYPE 		getSideWinType 					()
		{
			return SIDE_WIN_TYPE.JUMPING_WILDS_WIN;
		}

		public WIN_TYPE 			getWinType 						()
		{
			return WIN_TYPE.SIDE_EXPERIENCE;
		}

		/// <summary>
		/// Always zero, matching the 0 that the displayer passes to onWinEnd.
		/// </summary>
		public long 				getWinAmount 					()
		{
			return 0;
		}

		public List<ISideExperienceResultData> 		SideExperienceResultData
		{
			get
			{
				return m_SideExperienceResultData;
			}

			set
			{
				m_SideExperienceResultData = value;
			}
		}
	}
	
}

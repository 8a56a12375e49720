using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Handles sticky-symbol data on one reel. While result symbols land, it swaps the sprites of
	/// flagged symbols back to their original id and collects the symbols that become sticky. When
	/// the reel stops with sticky symbols found, a half-second timer spawns a short particle on
	/// each collected symbol, if the machine config enables it, and then clears the list.
	/// </summary>
	public class ReelStickySymbolsSideExperience : ISideExperienceOnReel
	{
		private string _resourceRequestTag;
		private Reel _reelObject;
		private MachineSettings _machineSettings;

		/// <summary>
		/// Filled by HandleResultSymbol and emptied only by animateSymbolsAndStickOutcome after the
		/// timer ends.
		/// </summary>
		private List<Symbol> stickySymbolsList = new List<Symbol>();
		private bool _stickWasFound = false;
		private AudioClip _stickyAnimationSound;
		private GameObject _stickyParticle;

		public ReelStickySymbolsSideExperience(string resourceRequestTag, MachineSettings machineSettings, Reel reel)
		{
			_machineSettings = machineSettings;

			// The particle prefab is loaded only when the config enables it. Otherwise it stays
			// null, and the same flag is checked again before any particle is spawned.
			if (_machineSettings.data.sideExperiencesConfiguration.enableStickyParticleOnReelStop)
			{
				_stickyParticle = ResourceManager.sharedManager.LoadPrefab(PsConfig.PARTICLE_OPTIONS.STICKY_WILD_PARTICLE, resourceRequestTag);
			}


			_reelObject = reel;
			_resourceRequestTag = resourceRequestTag;
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			foreach (ISideExperienceSymbolData iSideExperienceData in symbolData.sideExperiences)
			{
				switch (iSideExperienceData.type)
				{
					case SideExperienceDataType.STICKY_SYMBOLS_EXPERIENCE:
						StickySymbolsSideExperienceSymbolData stickySymbolsSideExperienceSymbolData = (StickySymbolsSideExperienceSymbolData)iSideExperienceData;

						if (stickySymbolsSideExperienceSymbolData.shouldSwapSprite)
						{
							int originalSymbolId = stickySymbolsSideExperienceSymbolData.originalSymbolId;

							List<string> spriteNames = _machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames((OddsData.SYMBOLS)originalSymbolId);

							symbol.setSymbol(originalSymbolId, spriteNames, _machineSettings.HEIGHT_CONFIGURATION);
						}

						// Sprite swapping and becoming sticky are separate flags, so a symbol can
						// have either, both or neither.
						if (stickySymbolsSideExperienceSymbolData.shouldBecomeSticky)
						{
							stickySymbolsList.Add(symbol);
							_stickWasFound = true;
						}

						stickySymbolsSideExperienceSymbolData.symbol = symbol;
						stickySymbolsSideExperienceSymbolData.reelObject = _reelObject;
						break;
				}
			}
		}

		public void OnReelMovementStop(int reelIndex)
		{
			if (_stickWasFound)
			{
				GoTweenConfig goConfig = new GoTweenConfig();
				// The tween only serves as a 0.5-second timer. Its own callback does nothing, and
				// the real work happens in the completion handler.
				GoTween tween = new GoTween(this, 0.5f, goConfig, blah =>
				{
					// no op
				});

				tween.setOnCompleteHandler(animateSymbolsAndStickOutcome);
				Go.addTween(tween);

				// Cleared right away, so later reel stops do not schedule another timer until a
				// new sticky symbol is found.
				_stickWasFound = false;
			}

		}

		public void Reset()
		{

		}

		public bool shouldAnimateReel(ISpinResult previousSpinResult, ISpinResult currentSpinResult, int reelIndex)
		{
			return true;
		}

		public void modifyReelBeforeAnimation(int reelIndex, ISpinResult previousSpinResult, ISpinResult currentSpinResult)
		{
		}

		public void HandleStripList(List<Symbol> stripList)
		{
		}

		private void animateSymbolsAndStickOutcome(AbstractGoTween tweenTask)
		{
			if (_machineSettings.data.sideExperiencesConfiguration.enableStickyParticleOnReelStop)
			{
				foreach (Symbol symbol in stickySymbolsList)
				{
					// Each particle appears 5 units toward negative z from its symbol and is
					// destroyed after half a second.
					GameObject particle = GameObject.Instantiate(_stickyParticle, symbol.transform.position + new Vector3(0, 0, -5), Quaternion.identity) as GameObject;
					GameObject.Destroy(particle, 0.5f);
				}
			}

			// The list is cleared even when particles are disabled, so sticky symbols do not carry
			// over into the next stop.
			stickySymbolsList.Clear();
		}
	}
}

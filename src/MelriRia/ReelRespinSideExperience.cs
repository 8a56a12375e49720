/*
 * Adds respin behaviour to one reel. Result symbols carrying respin data switch a shared set of
 * flags on at the first run and off at the last run. While respinning, reel 0 is not spun and the
 * other reels spin with three times their normal symbol step. When a respin starts, each reel
 * other than reel 0 also starts a timer that draws an outline around that reel after a delay,
 * which grows with the reel index.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class ReelRespinSideExperience : ISideExperienceOnReel
	{
		private string _resourceRequestTag;

		private Reel _reelObject;

		private MachineSettings _machineSettings;

		private ResultSymbolData _resultSymbolData;

		private bool _isRespinning;

		private int _originalNumOfPopSymbols;
		private int _originalPopulatedSymbolsStep;

		private bool _shouldUseDoubleStep;
		private GameObject _lineContainer;
		private bool _addAnimationDelay;

		public ReelRespinSideExperience(string resourceRequestTag, MachineSettings machineSettings, Reel reel)
		{
			_lineContainer = ResourceManager.sharedManager.LoadPrefab(PsConfig.SHAPES_OPTIONS.line, resourceRequestTag);
			// The reel's original step is kept so it can be restored before each animation.
			_originalNumOfPopSymbols = reel.numOfPopulatedSymbols;
			_originalPopulatedSymbolsStep = reel.populatedSymbolsStep;

			_reelObject = reel;
			_resourceRequestTag = resourceRequestTag;
			_machineSettings = machineSettings;
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			foreach (ISideExperienceSymbolData iSideExperienceData in symbolData.sideExperiences)
			{
				switch (iSideExperienceData.type)
				{
					case SideExperienceDataType.RESPIN_EXPERIENCE:
						RespinSideExperienceSymbolData respinSideExperienceSymbolData = (RespinSideExperienceSymbolData)iSideExperienceData;

						// The last-run check comes before the first-run check, so data marked as
						// both first and last leaves the respin flags on.
						if (respinSideExperienceSymbolData.isLastRun)
						{
							_isRespinning = false;
							_shouldUseDoubleStep = false;
							_addAnimationDelay = false;
						}

						if (respinSideExperienceSymbolData.isFirstRun)
						{
							_isRespinning = true;
							_shouldUseDoubleStep = true;
							_addAnimationDelay = true;
						}

						// The data keeps the on-screen symbol for later use.
						respinSideExperienceSymbolData.symbol = symbol;
						break;
				}
			}
		}

		public void OnReelMovementStop(int reelIndex)
		{

		}

		public void Reset()
		{

		}

		public bool shouldAnimateReel(ISpinResult previousSpinResult, ISpinResult currentSpinResult, int reelIndex)
		{
			// Holds reel 0 still while respinning.
			if (reelIndex == 0 && _isRespinning)
			{
				return false;
			}

			// Example: reel 3 schedules its outline after 3 seconds. The reel still spins because
			// the method returns true.
			if (_addAnimationDelay && reelIndex != 0)
			{
				goAnimate(reelIndex * 1f);
			}

			return true;
		}

		public void modifyReelBeforeAnimation(int reelIndex, ISpinResult previousSpinResult, ISpinResult currentSpinResult)
		{
			// The step is restored first, so repeated respins multiply from the original value.
			// For example, 2 becomes 6 on every respin, instead of growing to 18.
			_reelObject.populatedSymbolsStep = _originalPopulatedSymbolsStep;

			if (_shouldUseDoubleStep)
			{
				_reelObject.populatedSymbolsStep = _originalPopulatedSymbolsStep * 3;
			}
		}

		private void goAnimate(float delay)
		{
			// The tween has an empty configuration, so it only waits out the delay before
			// gotweenDelayFinished runs.
			GoTweenConfig goConfig = new GoTweenConfig();

			GoTween tween = new GoTween(_reelObject, delay, goConfig, gotweenDelayFinished);
			Go.addTween(tween);
		}

		private void animateReelOutline(Reel reel)
		{
			// These variables take the bounds in reverse: the "min" names hold max.x/max.y and the
			// "max" names hold min.x/min.y. The corner vectors below are built from them as
			// written.
			float minX = reel.getViewportBounds().max.x;
			float minY = reel.getViewportBounds().max.y;

			float maxX = reel.getViewportBounds().min.x;
			float maxY = reel.getViewportBounds().min.y;

			// Every corner is placed 5 units toward negative z from the reel.
			Vector3 topLeft = new Vector3(minX, minY, reel.transform.position.z - 5);
			Vector3 topRight = new Vector3(maxX, minY, reel.transform.position.z - 5);
			Vector3 bottomRight = new Vector3(maxX, maxY, reel.transform.position.z - 5);
			Vector3 bottomLeft = new Vector3(minX, maxY, reel.transform.position.z - 5);

			// The two paths trace the same closed rectangle, starting from opposite corners, and
			// each takes one second.
			Vector3[] oneDirection = new Vector3[] { topLeft, topRight, bottomRight, bottomLeft, topLeft };
			animatedLine(oneDirection, Color.white, 1);

			Vector3[] secondDirection = new Vector3[] { bottomRight, bottomLeft, topLeft, topRight, bottomRight };
			animatedLine(secondDirection, Color.white, 1);
		}

		private void animatedLine(Vector3[] points, Color color, float durationSec)
		{
			GameObject line = GameObject.Instantiate(_lineContainer, points[0], Quaternion.identity) as GameObject;

			// Divides the duration evenly across segments. Five points give four segments, so a
			// one-second line takes 0.25 each.
			float movementPerSegmentMillies = durationSec / (points.Length - 1);

			IAnimatedLineDrawer linedrawer = (IAnimatedLineDrawer)line.GetComponent(typeof(IAnimatedLineDrawer));

			linedrawer.SetMovementPoints(points);
			linedrawer.SetMovementSpeedPerSegment(movementPerSegmentMillies);
			linedrawer.SetColor(color);
			linedrawer.startMoving();
		}

		public void HandleStripList(List<Symbol> stripList)
		{
		}

		private void gotweenDelayFinished(AbstractGoTween tweenTask)
		{
			animateReelOutline(_reelObject);
		}
	}
}

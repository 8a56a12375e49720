/*
 * Turns the symbols of each affected column into wilds with a nudge effect.
 * RunExpandedWildsAnimation groups the incoming symbols by column and picks a nudge direction for
 * each column. It then builds a FakeReel of cloned symbols plus extra wild pieces over the real
 * symbols, which are switched to WILD and hidden. Two chained coroutines slide each FakeReel by
 * the nudge distance, then play a wild animation over each visible piece before destroying that
 * FakeReel. Both dictionaries are shared state rebuilt on every run, and SetMachineSettings must
 * be called before a run because sprites and animations read those settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class NudgingWildsAnimationController : WildExpandedAnimationControllerBase
    {

        public GameObject wildAnimation;
        public AudioClip nudgingSound;
        public AudioClip wildTransformSound;


        /// <summary>
        /// Tween length for the FakeReel slide. The slide coroutine waits
        /// DELAY_AFTER_REEL_POSITION_ANIMATION rather than for the tween, so keeping that delay at
        /// or above this value lets the slide finish before the wild animations start.
        /// </summary>
        public float REEL_POSITION_TWEEN_DURAION = 0.7f;
        /// <summary>
        /// Pause after each piece's wild animation on one reel, so a reel with three visible pieces
        /// spends 3 × 0.05 = 0.15 seconds in its loop before its FakeReel is destroyed.
        /// </summary>
        public float DELAY_BETWEEN_SYMBOLS_ANIMATION = 0.05f;
        /// <summary>
        /// Fixed wait before onCompletion fires; it is not tied to the per-reel coroutines, which
        /// keep running if they take longer.
        /// </summary>
        public float DELAY_AFTER_WILD_ANIMATIONS = 1.1f;
        public float DELAY_AFTER_REEL_POSITION_ANIMATION = 1f;

        /// <summary>
        /// Symbols of the current run grouped by column, each list in the order the symbols
        /// arrived; direction selection compares entries from both ends, so this order matters.
        /// </summary>
        private Dictionary<int, List<WildExpandedSideExperienceSymbolData>> reelToSymbolsListMap;
        /// <summary>
        /// One FakeReel record per column, cleared at the start of each run and then read by both
        /// coroutines.
        /// </summary>
        private Dictionary<int, NudgingWildsFakeReel> nudgingReelsDictionary;

        private MachineSettings machineSettings;

        /// <summary>
        /// Does nothing for this controller; playWildAnimationPerReel destroys the FakeReel
        /// instead.
        /// </summary>
        public override void destroyExpandedWildSymbols(int reelIndex)
        {
        }

        /// <summary>
        /// Clears only the column grouping; nudgingReelsDictionary stays until the next
        /// RunExpandedWildsAnimation clears it.
        /// </summary>
        public override void resetAnimations()
        {
            reelToSymbolsListMap.Clear();
        }

        public override void SetMachineSettings(MachineSettings machineSettings)
        {
            this.machineSettings = machineSettings;
        }

        public override void RunExpandedWildsAnimation(List<WildExpandedSideExperienceSymbolData> symbolsList, System.Action onCompletion)
        {
            // Both maps are cleared first, because buildFakeReel uses Dictionary.Add, which throws
            // on a column key left over from an earlier run.
            reelToSymbolsListMap.Clear();
            nudgingReelsDictionary.Clear();

            breakSymbolsIntoReels(symbolsList);
            foreach (int column in reelToSymbolsListMap.Keys)
            {
                List<WildExpandedSideExperienceSymbolData> currentSymbolList = reelToSymbolsListMap[column];
                bool nudged = false;
                // Entry i is compared with its mirror from the end, for i below Count/2. A pair of
                // identical WILD entries is skipped; at the first other pair, a non-wild entry i
                // gives direction 1 and a wild one gives -1. For [WILD, X, X], entry 0 is WILD and
                // differs from X, so the direction is -1; for [X, X, WILD] it is 1. If every pair
                // is skipped, or the column has fewer than two entries, the loop never breaks and
                // the direction is 0.
                for (int i = 0; i < currentSymbolList.Count / 2; i++)
                {
                    if (currentSymbolList[i].origSymbolIdentifier == currentSymbolList[currentSymbolList.Count - i - 1].origSymbolIdentifier)
                    {
                        if ((OddsData.SYMBOLS)currentSymbolList[i].origSymbolIdentifier == OddsData.SYMBOLS.WILD)
                        {
                            continue;
                        }
                    }

                    if ((OddsData.SYMBOLS)currentSymbolList[i].origSymbolIdentifier != OddsData.SYMBOLS.WILD)
                    {
                        buildFakeReel(currentSymbolList, 1);
                        nudged = true;
                    }
                    else
                    {
                        buildFakeReel(currentSymbolList, -1);
                        nudged = true;
                    }
                    break;
                }
                if (!nudged)
                {
                    buildFakeReel(currentSymbolList, 0);
                }
            }

            // The wild animations start only from the slide coroutine's callback, so the slide and
            // its delay always come first.
            StartCoroutine(reelPostionAnimation(
                () =>
                {
                    StartCoroutine(playWildAnimation(
                    () =>
                    {
                        onCompletion();
                    }));
                }));
        }

        /// <summary>
        /// Keeps each column's input order; a column absent from the input gets no entry and
        /// therefore no FakeReel.
        /// </summary>
        private void breakSymbolsIntoReels(List<WildExpandedSideExperienceSymbolData> symbolsList)
        {
            foreach (var item in symbolsList)
            {
                if (reelToSymbolsListMap.ContainsKey(item.column))
                {
                    reelToSymbolsListMap[item.column].Add(item);
                }
                else
                {
                    List<WildExpandedSideExperienceSymbolData> newSymbolList = new List<WildExpandedSideExperienceSymbolData>();
                    newSymbolList.Add(item);
                    reelToSymbolsListMap.Add(item.column, newSymbolList);
                }
            }
        }

        /// <summary>
        /// Creates both maps when Unity awakens the component; every public method that touches
        /// them assumes this has run.
        /// </summary>
        private void Awake()
        {
            reelToSymbolsListMap = new Dictionary<int, List<WildExpandedSideExperienceSymbolData>>();
            nudgingReelsDictionary = new Dictionary<int, NudgingWildsFakeReel>();
        }

        private void buildFakeReel(List<WildExpandedSideExperienceSymbolData> symbolList, int direction)
        {
            // numOfAddedSymbols counts the extra wild pieces. For direction 1 it is the index of
            // the last non-wild entry plus one, so [X, X, WILD] gives 2 and the pieces start from
            // the last symbol's position. For -1 it is Count minus the index of the first non-wild
            // entry, so [WILD, X, X] gives 3 - 1 = 2 and the pieces start from the first symbol.
            // For 0 it stays 0 and no pieces are added.
            int numOfAddedSymbols = 0;
            Vector3 posOfFirstExtensionPiece = Vector3.zero;

            if (direction == 1)
            {
                posOfFirstExtensionPiece = symbolList[symbolList.Count - 1].symbol.gameObject.transform.position;
                for (int i = symbolList.Count - 1; i >= 0; i--)
                {
                    if ((OddsData.SYMBOLS)symbolList[i].origSymbolIdentifier != OddsData.SYMBOLS.WILD)
                    {
                        numOfAddedSymbols = i + 1;
                        break;
                    }
                }
            }
            else if (direction == -1)
            {
                posOfFirstExtensionPiece = symbolList[0].symbol.gameObject.transform.position;

                for (int i = 0; i < symbolList.Count; i++)
                {
                    if ((OddsData.SYMBOLS)symbolList[i].origSymbolIdentifier != OddsData.SYMBOLS.WILD)
                    {
                        numOfAddedSymbols = symbolList.Count - i;
                        break;
                    }
                }
            }

            Reel parentReel = symbolList[0].reel;

            GameObject fakeReel = new GameObject("FakeReel");

            float yDistanceBetweenSymbols = parentReel.yDistanceBetweenSymbols;

            parentReel.addReelObject(fakeReel);

            NudgingWildsFakeReel nudgingWildsReel = new NudgingWildsFakeReel(fakeReel, direction, numOfAddedSymbols, yDistanceBetweenSymbols, parentReel);

            for (int i = 0; i < symbolList.Count; i++)
            {
                WildExpandedSideExperienceSymbolData currentSymbolData = symbolList[i];
                // The clone is taken before setSymbol, so it still shows the original symbol while
                // the real one becomes a hidden WILD.
                Symbol newWildSymbol = UnityEngine.Object.Instantiate(currentSymbolData.symbol);

                currentSymbolData.symbol.setSymbol(OddsData.SYMBOLS.WILD, machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames(OddsData.SYMBOLS.WILD), machineSettings.HEIGHT_CONFIGURATION);
                currentSymbolData.symbol.gameObject.SetActive(false);

                // Places the clone at the original's position, 0.001 lower in z.
                newWildSymbol.gameObject.transform.position = currentSymbolData.symbol.gameObject.transform.position - new Vector3(0, 0, 0.001f);
                newWildSymbol.gameObject.transform.SetParent(fakeReel.transform, false);

                // Only clones that stay in view after the slide are listed. For direction 1 these
                // are the clones at or after numOfAddedSymbols, for -1 those before Count -
                // numOfAddedSymbols, and for 0 all of them. With [X, X, WILD] and direction 1,
                // only the clone of the WILD is listed.
                if (direction == 1 && i >= numOfAddedSymbols || direction == 0)
                {
                    nudgingWildsReel.visibleSymbolList.Add(newWildSymbol);
                }
                if (direction == -1)
                {
                    if (i < symbolList.Count - numOfAddedSymbols)
                    {
                        nudgingWildsReel.visibleSymbolList.Add(newWildSymbol);
                    }
                }
                // originalSymbolsList keeps input order with one entry per input symbol, and
                // playWildAnimationPerReel reads it with the same index as visibleSymbolList.
                nudgingWildsReel.originalSymbolsList.Add(currentSymbolData.symbol);
            }

            // Piece i sits i rows from posOfFirstExtensionPiece, lower in y for direction 1 and
            // higher for -1, because the subtracted offset is i * direction *
            // yDistanceBetweenSymbols. Appending for 1 and inserting at the front for -1 (the
            // farthest piece ends first) gives Count - n clones plus n pieces, the same length as
            // originalSymbolsList.
            if (direction != 0)
            {
                for (int i = 1; i <= numOfAddedSymbols; i++)
                {
                    Symbol newWildSymbol = UnityEngine.Object.Instantiate(symbolList[0].symbol);

                    newWildSymbol.gameObject.SetActive(true);
                    newWildSymbol.setSymbol(OddsData.SYMBOLS.WILD, machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames(OddsData.SYMBOLS.WILD), machineSettings.HEIGHT_CONFIGURATION);
                    newWildSymbol.gameObject.transform.SetParent(fakeReel.transform, false);
                    newWildSymbol.gameObject.transform.position = posOfFirstExtensionPiece - new Vector3(0, i * direction * yDistanceBetweenSymbols, 0.001f);

                    if (direction == 1)
                    {
                        nudgingWildsReel.visibleSymbolList.Add(newWildSymbol);
                    }
                    if (direction == -1)
                    {
                        nudgingWildsReel.visibleSymbolList.Insert(0, newWildSymbol);
                    }
                }
            }
            // Keyed by column; grouping gives each column exactly one call per run, so Add sees no
            // duplicate.
            nudgingReelsDictionary.Add(symbolList[0].column, nudgingWildsReel);
        }

        /// <summary>
        /// Holds what both coroutines need for one column: the FakeReel object, its direction and
        /// piece count for the slide distance, the real Reel for parenting animations, and the two
        /// parallel symbol lists.
        /// </summary>
        private class NudgingWildsFakeReel
        {
            public GameObject fakeReel;
            public int direction;
            public int numOfAddedSymbols;
            public float yDistanceBetweenSymbols;
            public Reel originalReel;
            public List<Symbol> visibleSymbolList;
            public List<Symbol> originalSymbolsList;
            public NudgingWildsFakeReel(GameObject fakeReel, int directrion, int numOfAddedSymbols, float yDistanceBetweenSymbols, Reel reel)
            {
                originalSymbolsList = new List<Symbol>();
                visibleSymbolList = new List<Symbol>();
                direction = directrion;
                this.fakeReel = fakeReel;
                this.numOfAddedSymbols = numOfAddedSymbols;
                this.yDistanceBetweenSymbols = yDistanceBetweenSymbols;
                originalReel = reel;
            }
        }

        IEnumerator reelPostionAnimation(Action onComplete)
        {
            foreach (int column in nudgingReelsDictionary.Keys)
            {
                NudgingWildsFakeReel currentWildsSymbol = nudgingReelsDictionary[column];
                // The slide moves numOfAddedSymbols * direction rows in y. For [X, X, WILD] with
                // pieces 1 and 2 rows below the last symbol, a 2-row upward slide puts them one
                // row above and exactly on the last symbol's position, and the WILD clone moves up
                // two rows. With direction 0 the target equals the current position.
                Vector3 newPostion = currentWildsSymbol.fakeReel.transform.position + new Vector3(0, currentWildsSymbol.numOfAddedSymbols * currentWildsSymbol.direction * currentWildsSymbol.yDistanceBetweenSymbols, 0);

                if (currentWildsSymbol.direction != 0)
                {
                    // The nudge sound plays only for columns that actually move.
                    SoundManager.sharedManager().playEffectAndBlockForInterval(nudgingSound, machineSettings.MACHINE_TAG, REEL_POSITION_TWEEN_DURAION);
                }
                Go.addTween(currentWildsSymbol.fakeReel.transform.positionTo(REEL_POSITION_TWEEN_DURAION, newPostion));
            }

            // The tweens are started but not awaited; this fixed wait alone gates the callback.
            yield return new WaitForSeconds(DELAY_AFTER_REEL_POSITION_ANIMATION);

            onComplete();
        }

        IEnumerator playWildAnimation(Action onComplete)
        {
            foreach (int column in nudgingReelsDictionary.Keys)
            {
                NudgingWildsFakeReel nudgingWildsFakeReel = nudgingReelsDictionary[column];
                // The per-reel coroutines run side by side and are not awaited here.
                StartCoroutine(playWildAnimationPerReel(nudgingWildsFakeReel));
            }
            yield return new WaitForSeconds(DELAY_AFTER_WILD_ANIMATIONS);
            onComplete();
        }

        IEnumerator playWildAnimationPerReel(NudgingWildsFakeReel nudgingWildsFakeReel)
        {
            GameObject wildAnimationContainer = new GameObject("wildAnimationContainer");
            nudgingWildsFakeReel.originalReel.addReelObject(wildAnimationContainer);
            // Walks visibleSymbolList from last to first, using the same index into
            // originalSymbolsList, so each animation is sized from the matching original symbol's
            // dimensions and attached to that symbol.
            for (int i = nudgingWildsFakeReel.visibleSymbolList.Count - 1; i >= 0; i--)
            {
                Symbol symbol = nudgingWildsFakeReel.visibleSymbolList[i];
                GameObject modifiedWildAnimation = UnityEngine.Object.Instantiate(wildAnimation);
                // The animation is placed on the visible piece's position, 4.5 higher in z.
                modifiedWildAnimation.transform.position = symbol.transform.position + new Vector3(0, 0, 4.5f);
                modifiedWildAnimation.transform.SetParent(wildAnimationContainer.transform);

                // When the factory returns an animated symbol, it is attached to the original, now
                // hidden, symbol, so that symbol keeps the animation after the FakeReel is
                // destroyed.
                IAnimatedSymbol animatedSymbol = AnimatedSymbolFactory.addAnimatedSymbolToObject(modifiedWildAnimation, nudgingWildsFakeReel.originalSymbolsList[i].dimensions, machineSettings);
                if (animatedSymbol != null)
                {
                    animatedSymbol.setResourceRequestString(machineSettings.MACHINE_TAG);
                    nudgingWildsFakeReel.originalSymbolsList[i].setAnimatedSymbol(animatedSymbol);
                    nudgingWildsFakeReel.originalSymbolsList[i].animatedSymbol.AnimationGameObject = modifiedWildAnimation;
                    nudgingWildsFakeReel.originalReel.addReelObject(modifiedWildAnimation);
                }

                // This runs even when the factory returns null, and sets the object only when the
                // symbol already holds an animated symbol.
                if (nudgingWildsFakeReel.originalSymbolsList[i].animatedSymbol != null)
                {
                    nudgingWildsFakeReel.originalSymbolsList[i].animatedSymbol.AnimationGameObject = modifiedWildAnimation;
                }

                bool successfullyPlayed = SoundManager.sharedManager().playEffectAndBlockForInterval(wildTransformSound, machineSettings.MACHINE_TAG, 1.0f);

                yield return new WaitForSeconds(DELAY_BETWEEN_SYMBOLS_ANIMATION);
            }
            // The FakeReel, with its clones and extra pieces, is destroyed only after every piece
            // on this reel has started its animation.
            GameObject.Destroy(nudgingWildsFakeReel.fakeReel);
        }
    }
}

/*
 * Shows a row of bonus symbols, swaps in a blurred strip to spin, and when stopped moves the
 * chosen symbol into the slot facing the cannon. Symbols never change order in the list; only
 * their local positions are swapped. Setup stores the chosen symbol, Spin starts the blurred loop,
 * and StopSpin places the result and raises onComplete.
 */
namespace MelriRia
{
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;

    public class SymbolWheelController : MonoBehaviour {
        public List<GameObject> symbols;

        private int chosenSymbol;

        /// <summary>
        /// Local x that marks the slot facing the cannon; compared exactly against each symbol's
        /// local x.
        /// </summary>
        public float SymbolIndexCannonXPosition;

        public System.Action onComplete;

        public GameObject prizeReel;

        public GameObject blurredPrizeReel;

        public GameObject prizeReelStartPosition;

        public GameObject prizeReelOutOfScreenPosition;

        public GameObject blurredReelStartPosition;

        /// <summary>
        /// Local x the blurred reel scrolls to on each loop before snapping back to its start.
        /// </summary>
        public float blurredReelWidth = -1483f;

        private bool performWheelSpin = true;

        private void Start(){
            for(int i=0; i<symbols.Count; i++){
                // List entry 0 gets sprite PP_Bonus_Wheel_Symbol_1, entry 1 gets _2, and so on.
                this.symbols[i].GetComponent<tk2dSprite>().SetSprite("PP_Bonus_Wheel_Symbol_"+(i+1).ToString());
            }

            this.ShuffleList();
        }

        /// <summary>
        /// Swaps positions, not list entries; each step picks from i up to the last index, so entry
        /// 0 never moves, e.g. with four symbols only entries 1 to 3 trade places.
        /// </summary>
        private void ShuffleList(){
            for(int i = 1; i < this.symbols.Count; i++){
                Vector3 tempPosition = this.symbols[i].transform.localPosition;
                int index = Random.Range(i, symbols.Count);
                this.symbols[i].transform.localPosition = this.symbols[index].transform.localPosition;
                this.symbols[index].transform.localPosition = tempPosition;
            }
        }

        public void Setup(int chosenSymbol){
            this.chosenSymbol = chosenSymbol;
        }

        /// <summary>
        /// Finds the object named "image" plus the number, e.g. image3 for 3, falling back to entry
        /// 0 if none matches, then trades positions with whichever symbol is at the cannon slot.
        /// </summary>
        private void putChosenSymbolInFinalPosition(int chosenSymbol){

            this.ShuffleList();

            int index = 0;
            for(int i=0;i<symbols.Count;i++){
                if(this.symbols[i].name=="image"+chosenSymbol.ToString()){
                    index = i;
                }
            }

            int reelSymbolIndex = this.GetCannonSymbolIndex();

            Vector3 temp = this.symbols[index].transform.localPosition;
            this.symbols[index].transform.localPosition = this.symbols[reelSymbolIndex].transform.localPosition;
            this.symbols[reelSymbolIndex].transform.localPosition = temp;
            return;
        }

        /// <summary>
        /// Returns the last symbol whose x equals the cannon position exactly, or 0 if none does.
        /// </summary>
        public int GetCannonSymbolIndex(){
            int index = 0;
            for(int i=0;i<symbols.Count;i++){
                if(this.symbols[i].transform.localPosition.x == this.SymbolIndexCannonXPosition){
                    index = i;
                }
            }

            return index;
        }

        public void Spin(){
            this.performWheelSpin = true;
            this.prizeReel.gameObject.SetActive(true);
            this.blurredPrizeReel.gameObject.SetActive(true);

            GoTween blurredReelTween = this.blurredPrizeReel.transform.localPositionTo(1f, this.blurredReelStartPosition.transform.localPosition);
            blurredReelTween.easeType = GoEaseType.BackIn;
            // The looping blurred spin begins only when this one second move ends, while the sharp
            // reel slides off screen alongside it.
            blurredReelTween.setOnCompleteHandler(completeHandler);

            GoTween symbolReelTween = this.prizeReel.transform.localPositionTo(1f, this.prizeReelOutOfScreenPosition.transform.localPosition);
            symbolReelTween.easeType = GoEaseType.BackIn;
        }

        IEnumerator performBlurredReelSpin(){
            float tempduration = 0.5f;

            while(this.performWheelSpin){
                GoTween wheelSpinTween = this.blurredPrizeReel.transform.localPositionTo(tempduration, new Vector3(this.blurredReelWidth, this.blurredPrizeReel.transform.localPosition.y, this.blurredPrizeReel.transform.localPosition.z));
                yield return new WaitForSeconds(tempduration);
                wheelSpinTween.complete();
                // Each 0.5 second pass scrolls to blurredReelWidth and then snaps back to the
                // start, so the strip seems to scroll without end.
                this.blurredPrizeReel.transform.localPosition = this.blurredReelStartPosition.transform.localPosition;
            }
        }

        public void StopSpin(){
            // The result is placed first, while the sharp reel is still off screen, so it returns
            // already showing the chosen symbol.
            this.putChosenSymbolInFinalPosition(this.chosenSymbol);
            this.performWheelSpin = false;
            this.StopCoroutine("performBlurredReelSpin");
            this.blurredPrizeReel.SetActive(false);
            this.prizeReel.transform.localPosition = this.prizeReelStartPosition.transform.localPosition;
            if(this.onComplete != null){
                this.onComplete();
            }
        }

        private void completeHandler(AbstractGoTween tween){
            StartCoroutine("performBlurredReelSpin");
        }
    }
}

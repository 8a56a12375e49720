/*
 * Runs a popup where the player taps one of the symbol buttons, which then shows the symbol chosen
 * in the win result. The other buttons show the remaining symbols dimmed and then explode, and the
 * picked button moves to the centre before the popup shrinks and hands back control. Awake builds
 * the id pool and hooks the buttons. Construct, which must come after Awake, reads the result and
 * removes the chosen id from the pool. The click starts runSelectAnimation, whose last tween
 * starts finish, which invokes the callback given to Construct.
 */
using com.ootii.Messages;
using Com.Scorpio.MobileSlot.Model.Slot;
using Com.Scorpion.MobileSlot.Client.Data;
using Com.Scorpion.MobileSlot.Client.TaskExecutor;
using UnityEngine;
namespace MelriRia
{
    using System;
    using System.Collections;
    using System.Collections.Generic;


    public class WolvesSymbolOddsScatterChangePopup : MonoBehaviour, IScatterWinScreen
    {
        public List<tk2dUIItem> buttons;
        /// <summary>
        /// With the default 8 and the chosen id removed, 7 ids remain, one for each other button
        /// when there are 8 buttons.
        /// </summary>
        public int itemCount = 8;
        public SpriteRenderer spins15, spins10, spins5;
        public ParticleSystem explosion;
        public GameObject icewindLTR, icewindRTL;
        private GameObject zoneLTR, zoneRTL;
        public AudioClip blizardLoop, explotionSound,winSound, howlSound;
        public GameObject center;
        private Action onCompleteCallback;
        /// <summary>
        /// Symbol id from the result; stays 0 if Construct finds no matching side-experience entry.
        /// </summary>
        int ChooseSymbol;
        List<int> symbolValues;
        SymbolOddsScatterChangeSideExperienceResultData instantResultSideData;
        private void Awake()
        {
            symbolValues = new List<int>();
            for (int i=1; i<=itemCount;i++)
            {
                symbolValues.Add(i);
            }                        
            foreach (tk2dUIItem button in buttons)
            {
                button.OnClickUIItem += setSelectedSymbol;
            }
            // Starts with zero X and Y scale; Start tweens it up to full size.
            transform.localScale = new Vector3(0, 0, 1);
        }
        void Start()
        {
            AudioSource intro = SoundManager.sharedManager().playEffectFromClip(howlSound);
            GoTween scaleUp = this.gameObject.transform.scaleTo(.5f ,Vector3.one);
            Go.addTween(scaleUp);
            zoneLTR = Instantiate(icewindLTR);
            zoneRTL = Instantiate(icewindRTL);
            zoneLTR.GetComponent<ParticleSystem>().Play();
            zoneRTL.GetComponent<ParticleSystem>().Play();            
            AudioSource sound = SoundManager.sharedManager().playEffectFromClip(blizardLoop);
            Destroy(zoneLTR.gameObject, 5);
            Destroy(zoneRTL.gameObject, 5);
            Invoke("Fpc",5);

        }
        /// <summary>
        /// Every handler is removed before the animation starts, so only the first tap counts,
        /// including repeated taps on the same button.
        /// </summary>
        private void setSelectedSymbol(tk2dUIItem symbol)
        {
            foreach (tk2dUIItem button in buttons)
            {
                button.OnClickUIItem -= setSelectedSymbol;
            }
            Coroutine start =  StartCoroutine(starter(symbol));
        }
        IEnumerator starter(tk2dUIItem symbol)
        {
            yield return StartCoroutine(runSelectAnimation(symbol));
        }
        IEnumerator runSelectAnimation(tk2dUIItem selectedButton)
        {
            tk2dSprite spr = selectedButton.gameObject.GetComponent<tk2dSprite>();
            // Whichever button is tapped, it shows the symbol from the result.
            bool sorad = spr.SetSprite("W_p" + ChooseSymbol.ToString());
            ShuffleList();
            // symbolValues is consumed in order, one id per non-selected button. The selected
            // button's slot is skipped, so its id is never shown. This needs at least buttons.Count - 1 ids left in
            // the pool after removal.
            int k = 0;
            for (int i=0; i < buttons.Count; i++)
            {
                if (selectedButton != buttons[i])
                {
                    tk2dSprite sprite = buttons[i].gameObject.GetComponent<tk2dSprite>();
                    bool e=sprite.SetSprite("W_p" + symbolValues[k++].ToString());
                    // Other buttons are revealed at alpha 0.3, 0.2 seconds apart; 7 of them take
                    // 1.4 seconds before the 1-second pause.
                    sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0.3f);
                    yield return new WaitForSeconds(0.2f);
                }
            }
            yield return new WaitForSeconds(1);
            // The non-selected buttons explode 0.1 seconds apart, each with its own particle
            // instance and sound, and their objects are destroyed.
            for (int i = 0; i < buttons.Count; i++)
            {
                if (selectedButton != buttons[i])
                {
                    yield return new WaitForSeconds(0.1f);
                    ParticleSystem explode = Instantiate(explosion);
                    explode.transform.position = buttons[i].gameObject.transform.position;
                    explode.Play();
                    SoundManager.sharedManager().playEffectFromClip(explotionSound);
                    Destroy(buttons[i].gameObject);
                }
            }
            // The chain moves the button to the centre over 2 seconds, waits 2 seconds, then
            // scales the popup to zero over half a second; the end of that scale-down starts
            // finish.
            GoTween tween = selectedButton.gameObject.transform.localPositionTo(2.0f, center.gameObject.transform.localPosition);
            GoTween scaleUp = selectedButton.gameObject.transform.scaleTo(2, new Vector3(selectedButton.gameObject.transform.localScale.x + 0.4f, selectedButton.gameObject.transform.localScale.y + 0.4f, selectedButton.gameObject.transform.localScale.z));
            GoTween scaleDown = this.gameObject.transform.scaleTo(.5f, new Vector3(0, 0, this.gameObject.transform.localScale.z));
            GoTweenChain chain = new GoTweenChain();
            GoTweenChain tweenchain = chain.append(tween);
            tweenchain.appendDelay(2);
            GoTweenChain scaleDownch = chain.append(scaleDown);
            scaleDown.setOnCompleteHandler((tween2) =>
            {
                Coroutine main = StartCoroutine(finish());
            });
            AudioSource sound = SoundManager.sharedManager().playEffectFromClip(winSound);
            chain.play();
        }
        /// <summary>
        /// The callback, crossInSpinSound and self-destruction happen only if Construct supplied a
        /// callback; otherwise the popup stays.
        /// </summary>
        IEnumerator finish()
        {
            yield return new WaitForSeconds(0.1f);
            if (onCompleteCallback != null)
            {
                onCompleteCallback();
                SoundManager.sharedManager().crossInSpinSound();
                Destroy(this.gameObject);
            }
        }
        /// <summary>
        /// For the scatter-change entry, it shows the sprite matching a win amount of 5, 10 or 15,
        /// and any other amount shows none. It also removes the chosen id from symbolValues so it
        /// never appears on another button.
        /// </summary>
        public void Construct(MachineSettings machineSettings, IWin win, Action onComplete)
        {
            foreach (ISideExperienceResultData data in win.SideExperienceResultData)
            {
                if (data.type == SideExperienceDataType.SYMBOL_ODDS_SCATTER_CHANGE)
                {
                    instantResultSideData = (SymbolOddsScatterChangeSideExperienceResultData)data;
                    switch (win.getWinAmount())
                    {
                        case 5:
                            spins5.gameObject.SetActive(true);
                            break;
                        case 10:
                            spins10.gameObject.SetActive(true);
                            break;
                        case 15:
                            spins15.gameObject.SetActive(true);
                            break;
                        default:
                            break;
                    }
                    ChooseSymbol= instantResultSideData.ChosenSymbol;
                    bool tem = symbolValues.Remove(instantResultSideData.ChosenSymbol);                    
                }
            }
            onCompleteCallback = onComplete;
        }
        /// <summary>
        /// Fisher–Yates shuffle in place; the integer Random.Range excludes its upper bound, so r
        /// runs from i to Count - 1.
        /// </summary>
        void ShuffleList()
        {
            for (int i=0; i<symbolValues.Count; i++)
            {
                int t = symbolValues[i];
                int r = UnityEngine.Random.Range(i, symbolValues.Count);
                symbolValues[i] = symbolValues[r];
                symbolValues[r] = t;
            }
        }
    }

}

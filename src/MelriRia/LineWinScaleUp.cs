/*
 * Animates a line-win number that grows from a tenth of its size, then flies to the win text and
 * destroys itself, with no fade and no lead delay. When the chain completes it pops the oldest
 * amount from the shared winAmountTweens list and passes that to onWinGainEnd.
 */
using MelriRia;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class LineWinScaleUp : MonoBehaviour, ILineWinScale
    {
        public void StartAnimation(float delayBeforeDisplayingLineWin, long win, Action OnPlayLineWinSound, Vector3 winTextPosition, List<long> winAmountTweens, Action<long> onWinGainEnd)
        {
            var textComponent = gameObject.GetComponent(typeof(ITextComponent)) as ITextComponent;
            var tmp = gameObject.GetComponent<TMPro.TextMeshPro>();

            gameObject.transform.localScale = Vector3.one * 0.1f;
            textComponent.text = Tools.getNumericFormatString(win);

            var chain = new GoTweenChain();
            chain.appendDelay(0);

            var flow = new GoTweenFlow();
            // Grows from 0.1 to 0.4; the end flow then settles it at 0.3 while it moves.
            var scaleTween = gameObject.transform.scaleTo(0.3f, Vector3.one * 0.4f, false);
            flow.setOnBeginHandler((tween) =>
            {
                if (OnPlayLineWinSound != null)
                    OnPlayLineWinSound();
            });

            var tweenPosition = gameObject.transform.positionTo(0.2f, winTextPosition + new Vector3(0f, 0f, -1f), false);
            var tweenScale = gameObject.transform.scaleTo(0.2f, Vector3.one * 0.3f, false);

            chain.setOnCompleteHandler((tween) =>
            {
                long weAreGivenWin = winAmountTweens[0];
                winAmountTweens.RemoveAt(0);

                Destroy(gameObject);

                onWinGainEnd(weAreGivenWin);
            });
            var endFlow = new GoTweenFlow();

            endFlow.insert(0f, tweenPosition);
            endFlow.insert(0f, tweenScale);

            flow.insert(0.0f, scaleTween);

            chain.append(flow);
            // The whole run lasts 0.7 s: 0.3 s of growth, a 0.2 s pause, then a 0.2 s move and
            // shrink.
            chain.appendDelay(0.2f);
            chain.append(endFlow);

            chain.play();
        }
    }
}

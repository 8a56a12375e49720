/*
 * Animates a floating line-win number that starts large and transparent, fades in while shrinking,
 * then flies to the win text and destroys itself. One Go tween chain runs these steps in order,
 * and when it completes it pops the first amount from the shared winAmountTweens list and hands it
 * to onWinGainEnd.
 */
using MelriRia;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class LineWinScaleDown : MonoBehaviour, ILineWinScale
    {
        public void StartAnimation(float delayBeforeDisplayingLineWin, long win, Action OnPlayLineWinSound, Vector3 winTextPosition, List<long> winAmountTweens, Action<long> onWinGainEnd)
        {
            var textComoponent = gameObject.GetComponent(typeof(ITextComponent)) as ITextComponent;
            var tmp = gameObject.GetComponent<TMPro.TextMeshPro>();

            tmp.color = new Color(1, 1, 1, 0);

            // Enlarged to 4x so the first flow shrinks it back to normal size while it fades in.
            gameObject.transform.localScale = Vector3.one * 4;
            textComoponent.text = Tools.getNumericFormatString(win);

            var chain = new GoTweenChain();
            chain.appendDelay(delayBeforeDisplayingLineWin);

            var flow = new GoTweenFlow();
            var fadeTween = tmp.Fade(0.3f, 1.0f);
            var scaleTween = gameObject.transform.scaleTo(0.3f, Vector3.one, false);
            flow.setOnBeginHandler((tween) =>
            {
                if (OnPlayLineWinSound != null)
                	OnPlayLineWinSound();
            });

            var tweenPosition = gameObject.gameObject.transform.positionTo(0.4f, winTextPosition + new Vector3(0f, 0f, -1f), false);
            var tweenScale = gameObject.transform.scaleTo(0.5f, Vector3.one * 0.3f, false);

            // winAmountTweens must hold at least one amount by now; amounts leave first in, first
            // out, so this pays the oldest queued amount, not the win passed in.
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

            flow.insert(0.0f, fadeTween);
            flow.insert(0.0f, scaleTween);

            chain.append(flow);
            // Timing example: with a 1 s lead delay the move starts at 1.5 s and the chain
            // completes at 2.0 s, since the end flow lasts as long as its 0.5 s scale.
            chain.appendDelay(0.2f);
            chain.append(endFlow);

            chain.play();
        }
    }
}

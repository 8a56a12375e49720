using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// One rainbow of the Lucky Rainbows bonus (LuckyRainbowsController): it raises RainbowSelected
	/// (with RainbowSelectedEventArgs) when picked, and CoinGenerated and CoinCollected for the
	/// coins it drops while generation is on.
	/// </summary>
	public class RainbowScript : MonoBehaviour
	{
		public EventHandler CoinCollected;
		public EventHandler CoinGenerated;
		public EventHandler RainbowSelected;

		/// <summary>
		/// The index the controller moves its pot to (its pot placeholder).
		/// </summary>
		public int rainbowIndex;
		/// <summary>
		/// A coin appears at coinStart, slides to coinDrop at the rainbow's foot and falls to
		/// coinGround, passing through the pot when the pot stands below.
		/// </summary>
		public Transform coinStart;
		public Transform coinDrop;
		public Transform coinGround;
		public float coinInterval = 1f;
		public float coinSpeed = 400f;

		private Coroutine m_generation;
		private readonly List<GameObject> m_coins = new List<GameObject>();
		private readonly Dictionary<GameObject, Vector3> m_coinTargets = new Dictionary<GameObject, Vector3>();

		private void OnMouseDown()
		{
			if (RainbowSelected != null)
			{
				RainbowSelected(this, new RainbowSelectedEventArgs { RainbowIndex = rainbowIndex });
			}
		}

		public void SetCoinsGeneration(bool isEnabled)
		{
			if (m_generation != null)
			{
				StopCoroutine(m_generation);
				m_generation = null;
			}
			if (isEnabled)
			{
				m_generation = StartCoroutine(generateCoins());
			}
		}

		private IEnumerator generateCoins()
		{
			while (true)
			{
				GameObject coin = (GameObject)Instantiate(LuckyRainbowsController.Instance()._slidingCoinPrefab, coinStart.position, Quaternion.identity);
				coin.transform.parent = transform;
				CoinScript coinScript = coin.GetComponent<CoinScript>();
				coinScript.CoinCollected += onCoinCollected;
				coinScript.CoinHitGround += onCoinHitGround;
				m_coins.Add(coin);
				m_coinTargets[coin] = coinDrop.position;
				if (CoinGenerated != null)
				{
					CoinGenerated(coin, EventArgs.Empty);
				}
				yield return new WaitForSeconds(coinInterval);
			}
		}

		private void Update()
		{
			// Coins slide to the rainbow's foot, then fall; a coin on the ground lies down.
			foreach (GameObject coin in m_coins.ToArray())
			{
				Vector3 target = m_coinTargets[coin];
				coin.transform.position = Vector3.MoveTowards(coin.transform.position, target, coinSpeed * Time.deltaTime);
				if (coin.transform.position == target)
				{
					if (target == coinDrop.position)
					{
						m_coinTargets[coin] = coinGround.position;
					}
					else
					{
						coin.GetComponentInChildren<Animator>().Play("CoinLaying");
					}
				}
			}
		}

		private void onCoinCollected(object coin, EventArgs args)
		{
			removeCoin((GameObject)coin);
			if (CoinCollected != null)
			{
				CoinCollected(coin, args);
			}
		}

		private void onCoinHitGround(object coin, EventArgs args)
		{
			removeCoin((GameObject)coin);
		}

		private void removeCoin(GameObject coin)
		{
			if (m_coins.Remove(coin))
			{
				m_coinTargets.Remove(coin);
				Destroy(coin);
			}
		}
	}
}

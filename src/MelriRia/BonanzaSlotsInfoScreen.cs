/*
 * Fills a pay-table info screen from a sprite collection and a pay table. setSymbolSprites shows
 * the tall or the regular wild object, depending on which sprite names the collection holds. It
 * then gives each active child sprite a sprite chosen from its parent object's name. setPayValues
 * counts, for eight normal symbols, how many line counts pay, then instantiates a three- or
 * four-row description prefab under the matching item and writes the multipliers into its text
 * child named Values. The inspector fields itemsArray, both prefabs and both wild objects must be
 * set before these calls.
 */
using UnityEngine;
using TMPro;

namespace MelriRia {
	public class BonanzaSlotsInfoScreen : MonoBehaviour, IInfoScreen {

		/// <summary>
		/// Highest line count queried from the pay table; rows are printed from this count
		/// downward.
		/// </summary>
		private const int LINE_COUNT = 4;
		public GameObject[] itemsArray;							// array of items
		//================================================================================================
		public void setSymbolSprites(tk2dSpriteCollectionData collection) {

			int payNumber = 1;
			//determine whether regular wild or tall wild is used
			if (collection.spriteExists ("Tall_WILD") || collection.spriteExists("TWILD")) {
				wild.SetActive(false);
				tall_wild.SetActive(true);
			}

			// Passing false skips inactive objects, so sprites under whichever wild object was
			// just deactivated are not touched.
			tk2dSprite[] payTableSprites = gameObject.GetComponentsInChildren<tk2dSprite>(false);
			foreach(tk2dSprite tk in payTableSprites) {
				string parentTransformName = tk.gameObject.transform.parent.gameObject.name;
				if(parentTransformName.Equals("regular_wild")) {
					if(tall_wild.activeSelf) {
						// With the tall wild shown, each sprite under a regular_wild parent gets
						// the next numbered frame in the order found: PAY_TABLE_WILD_1, then _2,
						// and so on.
						bool didSetSprite = tk.SetSprite(collection, "PAY_TABLE_WILD_"+payNumber);
						payNumber++;
						continue;
					}
				}
				if(parentTransformName.Contains("TILE")
				|| parentTransformName.Equals("WILD")
				|| parentTransformName.Equals("BONUS")
				|| parentTransformName.Equals("START")
			    || parentTransformName.Equals("BLANK")) {

					// The collection must hold a sprite named exactly like the parent object.
					tk.SetSprite(collection, parentTransformName);
				}
			}

		}

		//================================================================================================
		public void setPayValues (IPayTable paytable){

			OddsData.SYMBOLS [] symbolsArray = new OddsData.SYMBOLS [8] {OddsData.SYMBOLS.NORMAL_1 , OddsData.SYMBOLS.NORMAL_2 , OddsData.SYMBOLS.NORMAL_3 , OddsData.SYMBOLS.NORMAL_4 , OddsData.SYMBOLS.NORMAL_5 , OddsData.SYMBOLS.NORMAL_6 , OddsData.SYMBOLS.NORMAL_7 , OddsData.SYMBOLS.NORMAL_8 };		// array of symbols
			for (int i = 0 ; i < 8 ; i++) {
					GameObject currentDescriptionPrefab = null;
					int numberOfPayingLinesForSymbol = getNumberOfPayingLinesForSymbol(symbolsArray[i], paytable);
					// Only symbols paying on exactly 3 or 4 line counts get a description; any
					// other count is logged and its item stays empty.
					if (numberOfPayingLinesForSymbol == 3){
						currentDescriptionPrefab = (GameObject) Instantiate(descriptionThreeLinesPrefab, new Vector3(0,0,0), Quaternion.identity);
					}
					else if (numberOfPayingLinesForSymbol == 4){
						currentDescriptionPrefab = (GameObject) Instantiate(descriptionFourLinesPrefab, new Vector3(0,0,0), Quaternion.identity);
					}
					else {
						LogManager.sharedManager.LogError("onSetPayValues : wrong symbol number - "+symbolsArray[i]);
						continue;
					}

					// Passing false keeps the prefab's local position, rotation and scale relative
					// to the item rather than its world placement.
					currentDescriptionPrefab.transform.SetParent(itemsArray[i].transform, false);

					TextMeshPro valuesObject = getValuesObject(currentDescriptionPrefab);
					valuesObject.text = string.Empty;
					// The first row is the multiplier at LINE_COUNT, and the loop adds lower
					// counts down to LINE_COUNT-n+1, each on a new line after a slash: for n=3
					// that is counts 4, 3, 2, and for n=4 it is 4, 3, 2, 1.
					valuesObject.text += paytable.getPayTableValue(symbolsArray[i],PayTableValue.PayTableValueType.BET_MULTIPLIER,LINE_COUNT).ToString();
					for (int j = (LINE_COUNT-1) ; j > ((LINE_COUNT)-numberOfPayingLinesForSymbol) ; j--) {
						valuesObject.text += "\n/" + paytable.getPayTableValue(symbolsArray[i],PayTableValue.PayTableValueType.BET_MULTIPLIER,j).ToString();
					}
			
			}
		}

		//================================================================================================
		private int getNumberOfPayingLinesForSymbol(OddsData.SYMBOLS symbol,IPayTable paytable) {
			int numberOfPayingLines = 0;
			// Checks counts LINE_COUNT down to 0, five values, and counts those with a positive
			// bet multiplier; setPayValues accepts only a result of 3 or 4.
			for (int i = LINE_COUNT ; i >= 0 ; i--) {
				if (paytable.getPayTableValue(symbol,PayTableValue.PayTableValueType.BET_MULTIPLIER,i) > 0) {
					numberOfPayingLines ++;
				}
			}
			return numberOfPayingLines;
		}

		//================================================================================================
		private TextMeshPro getValuesObject(GameObject parent) {
			// Returns the first TextMeshPro child whose object is named Values, or null when there
			// is none.
			TextMeshPro[] components = parent.GetComponentsInChildren<TextMeshPro>();
			foreach (TextMeshPro tmp in components) {
				if (tmp.gameObject.name == "Values") {
					return tmp;
				}
			}
			return null;
		}



		// THESE ARE INITIALIZED ON INSPECTOR
		public GameObject descriptionFourLinesPrefab;					// prefab to be instantiated if symbol pays on 4 lines
		public GameObject descriptionThreeLinesPrefab;					// prefab to be instantiated if symbol pays on 3 lines
		public GameObject tall_wild;									// reference to WILD tall object
		public GameObject wild;											// reference to WILD regular object

	}
}

/*
 * Holds the respin odds: the trigger chance, the weights that choose the sequence length, and the
 * chance of extra special symbols. Defaults come from machine settings. Parse can override them
 * from a JSON block named after RESPIN_EXPERIENCE, and the debug pair forces the trigger chance to
 * 1 and then restores the saved value.
 */
using System;

namespace MelriRia{
	public class RespinSideExperienceOdds : ISideExperienceOdds, ISideExperienceOddsDebug {
		public float defaultRespinOdds;
		public float respinOdds;
		public float defaultSpecialSymbolGeneration;
		public int[] numberOfRespinsWeights;

		private float _respinOddsTemp;

		public RespinSideExperienceOdds (MachineSettings machineSettings) {
			this.defaultRespinOdds = machineSettings.data.sideExperiencesConfiguration.respinExperienceOdds;
			this.numberOfRespinsWeights = machineSettings.data.sideExperiencesConfiguration.numberOfRespinsWeights;
			this.defaultSpecialSymbolGeneration = machineSettings.data.sideExperiencesConfiguration.respinSecondarySymbolOdds;
			SetDefaultOddsValues ();
		}

		public void Parse (JSONObject jsonObject) {
			bool dataIsCorrect = true;

			if(jsonObject.hasFieldOfType(A.j.afs(34267), JSONObject.Type.STRING)) {
				// A block with a different name, or with no name field, leaves all values
				// unchanged.
				if (string.Equals (jsonObject.GetField (A.j.afs(34267)).str, this.getOddsUniqueName ())) {
					if(jsonObject.hasFieldOfType(A.j.afs(67452), JSONObject.Type.NUMBER)) {
						this.respinOdds = jsonObject.GetField (A.j.afs(67452)).f;
					}
					else {
						dataIsCorrect = false;
					}

					if(jsonObject.hasFieldOfType(A.j.afs(67473), JSONObject.Type.ARRAY)) {
						JSONObject weightsArray = jsonObject.GetField (A.j.afs(67473));
						numberOfRespinsWeights = new int[weightsArray.Count];
						for (var i = 0; i < numberOfRespinsWeights.Length; ++i) {
							// Weights are read as floats and cast to int, so 2.7 becomes 2.
							numberOfRespinsWeights[i] = (int)weightsArray[i].f;
						}
					}
					else {
						dataIsCorrect = false;
					}
						
					if(jsonObject.hasFieldOfType(A.j.afs(67518), JSONObject.Type.NUMBER)) {
						this.defaultSpecialSymbolGeneration = jsonObject.GetField (A.j.afs(67518)).f;
					}
					else {
						dataIsCorrect = false;
					}
				}
			}
				
			// A missing field resets only respinOdds to its default. The weights and the symbol
			// odds keep whatever was parsed or configured.
			if (!dataIsCorrect) {
				LogManager.sharedManager.LogError(A.j.afs(67557));
				SetDefaultOddsValues ();
			}

			// Saved value for ResetOddsToOriginal.
			_respinOddsTemp = this.respinOdds;
		}

		private void SetDefaultOddsValues () {
			_respinOddsTemp = this.defaultRespinOdds;
			this.respinOdds = this.defaultRespinOdds;
		}

		public string getOddsUniqueName () {
			return SideExperienceDataType.RESPIN_EXPERIENCE.ToString ();
		}

		public SideExperienceDataType getDataType () {
			return SideExperienceDataType.RESPIN_EXPERIENCE;
		}

		public string getOddsIdentifier () {
			return null;
		}

		public void SetOddsToDebug() {
			_respinOddsTemp = this.respinOdds;
			// A draw from Random.Range(0f, 1f) never exceeds 1, so every eligible spin triggers a
			// respin.
			this.respinOdds = 1f;
		}

		public void ResetOddsToOriginal() {
			this.respinOdds = _respinOddsTemp;
		}
	}
}

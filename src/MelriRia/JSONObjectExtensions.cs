/*
 * Returns true only when the JSON object has the named field and that field's type equals
 * fieldType.
 */
using UnityEngine;

namespace MelriRia
{
	public static class JSONObjectExtensions
	{
		public static bool hasFieldOfType(this JSONObject jsonObject, string fieldName, JSONObject.Type fieldType)
		{
			if(jsonObject.HasField(fieldName) && jsonObject.GetField(fieldName).type == fieldType) return true;
			return false;
		}
	}
}

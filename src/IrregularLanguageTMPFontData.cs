/*
 * Serializable record pairing a langauge string with a TextMeshPro font asset and a material,
 * filled by fields or the constructor.
 */
using UnityEngine;

[System.Serializable]
public class IrregularLanguageTMPFontData
{
	public string langauge;
	public TMPro.TMP_FontAsset font;
	public Material material;

	public IrregularLanguageTMPFontData(){}

	public IrregularLanguageTMPFontData(string langauge, TMPro.TMP_FontAsset font, Material material)
	{
		this.langauge = langauge;
		this.font = font;
		this.material = material;
	}
}

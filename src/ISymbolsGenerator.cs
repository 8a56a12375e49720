using System.Collections.Generic;

/// <summary>
/// Draws the symbols of a spin's window (SymbolsGenerator, SymbolsGeneratorConstReel): one array
/// of symbol names per column, given the window's size and the odds in force.
/// </summary>
public interface ISymbolsGenerator
{
	string[][] generate(int columns, int rows, List<OddsData> oddsList);
	void setIsFreeSpin(bool isFreeSpin);
}

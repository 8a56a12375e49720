using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MelriRia;

public interface ISymbolsGenerator
{
	string[][] generate(int number, int number2, List<OddsData> list);
	void setIsFreeSpin(bool flag);
}

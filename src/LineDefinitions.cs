/*
 * Builds, for one machine table type, a fixed set of line paths plus a palette of 50 colors. The
 * constructor picks one loader by table type, and each loader sizes the lines array and fills
 * every slot through CreateLine. CreateLine turns a list of row numbers into points whose x is the
 * column index and whose y is the row. Colors are then filled in through CreateColor, and the
 * constructor logs an error if there are more lines than colors. All state is set once in the
 * constructor and held in the two public arrays.
 */
using System.Collections.Generic;
using UnityEngine;
using MelriRia;

public class LineDefinitions
{
	/// <summary>
	/// Size of the color palette and the bound the constructor checks the line count against. Being
	/// static readonly, it is fixed when the type initializes and shared by every instance.
	/// </summary>
	public static readonly int MAX_NUMBER_OF_COLORS = 50;

	/// <summary>
	/// Jagged array with one entry per line; entry k holds one point per column, with x the column
	/// index and y the row index from the loader's layout. It is replaced whole by whichever loader
	/// runs, so its length is that table's line count (1, 25, 27 or 50 here).
	/// </summary>
	public Vector2[][] lines;

	/// <summary>
	/// Palette filled in the constructor, indexed 0 to MAX_NUMBER_OF_COLORS - 1; after filling, its
	/// length is compared against the line count.
	/// </summary>
	public Color[] m_LineColors;


	/// <summary>
	/// Loads lines, then colors, then runs a size check. The table type only decides which line
	/// table is loaded; the palette is the same for every type.
	/// </summary>
	public LineDefinitions(MachineTableType tableType)
	{
		// Allocated before the switch so its length is 50 whatever the table. The loaders never
		// touch it, so it only has to exist before the slots are filled and the length check runs.
		this.m_LineColors = new Color[LineDefinitions.MAX_NUMBER_OF_COLORS];
		// Each branch replaces lines with a freshly allocated array, so lines is never null when
		// the length check below reads it.
		switch (tableType)
		{
		case MachineTableType.TABLE_3X5:
			this.LoadLines3X5();
			break;
		case MachineTableType.TABLE_4X5:
			this.LoadLines4X5();
			break;
		case MachineTableType.TABLE_3X3:
		// Both 3X3 variants share one table of 27 lines.
		case MachineTableType.TABLE_3X3_CLASSIC_RETRO:
			this.LoadLines3X3();
			break;
		case MachineTableType.TABLE_1X3:
			this.LoadLines1X3();
			break;
		case MachineTableType.TABLE_4X4X4X3X2:
			this.LoadLines4X4X4X3X2();
			break;
		case MachineTableType.TABLE_3X4X4X4X3:
			this.LoadLines3X4X4X4X3();
			break;
		case MachineTableType.TABLE_6X4:
			this.LoadLines6X4();
			break;
		case MachineTableType.TABLE_6X5:
			this.LoadLines6X5();
			break;
		// Any table type not listed above falls back to the 3X5 table, so an unlisted type yields
		// 50 five-column lines rather than an error.
		default:
			this.LoadLines3X5();
			break;
		}
		// Every one of the 50 slots is set here from 0-255 components converted by CreateColor;
		// slot 0, (255, 255, 0), becomes r=1, g=1, b=0, a=1. Colors need not be distinct: slots 6
		// and 35 hold the same value.
		this.m_LineColors[0] = this.CreateColor(255, 255, 0);
		this.m_LineColors[1] = this.CreateColor(50, 50, 255);
		this.m_LineColors[2] = this.CreateColor(255, 29, 11);
		this.m_LineColors[3] = this.CreateColor(200, 0, 255);
		this.m_LineColors[4] = this.CreateColor(255, 33, 255);
		this.m_LineColors[5] = this.CreateColor(100, 255, 0);
		this.m_LineColors[6] = this.CreateColor(200, 255, 0);
		this.m_LineColors[7] = this.CreateColor(255, 255, 61);
		this.m_LineColors[8] = this.CreateColor(255, 255, 200);
		this.m_LineColors[9] = this.CreateColor(255, 150, 0);
		this.m_LineColors[10] = this.CreateColor(200, 255, 50);
		this.m_LineColors[11] = this.CreateColor(255, 100, 255);
		this.m_LineColors[12] = this.CreateColor(255, 200, 255);
		this.m_LineColors[13] = this.CreateColor(255, 0, 50);
		this.m_LineColors[14] = this.CreateColor(255, 100, 0);
		this.m_LineColors[15] = this.CreateColor(0, 255, 100);
		this.m_LineColors[16] = this.CreateColor(255, 0, 0);
		this.m_LineColors[17] = this.CreateColor(255, 0, 255);
		this.m_LineColors[18] = this.CreateColor(255, 150, 100);
		this.m_LineColors[19] = this.CreateColor(100, 100, 255);
		this.m_LineColors[20] = this.CreateColor(255, 115, 148);
		this.m_LineColors[21] = this.CreateColor(57, 83, 255);
		this.m_LineColors[22] = this.CreateColor(103, 255, 48);
		this.m_LineColors[23] = this.CreateColor(150, 255, 150);
		this.m_LineColors[24] = this.CreateColor(50, 50, 250);
		this.m_LineColors[25] = this.CreateColor(50, 250, 50);
		this.m_LineColors[26] = this.CreateColor(250, 50, 50);
		this.m_LineColors[27] = this.CreateColor(33, 255, 255);
		this.m_LineColors[28] = this.CreateColor(255, 255, 33);
		this.m_LineColors[29] = this.CreateColor(11, 29, 255);
		this.m_LineColors[30] = this.CreateColor(235, 255, 0);
		this.m_LineColors[31] = this.CreateColor(50, 120, 255);
		this.m_LineColors[32] = this.CreateColor(155, 29, 11);
		this.m_LineColors[33] = this.CreateColor(150, 0, 200);
		this.m_LineColors[34] = this.CreateColor(100, 33, 255);
		this.m_LineColors[35] = this.CreateColor(200, 255, 0);
		this.m_LineColors[36] = this.CreateColor(50, 255, 0);
		this.m_LineColors[37] = this.CreateColor(75, 255, 61);
		this.m_LineColors[38] = this.CreateColor(100, 255, 200);
		this.m_LineColors[39] = this.CreateColor(55, 150, 0);
		this.m_LineColors[40] = this.CreateColor(75, 255, 50);
		this.m_LineColors[41] = this.CreateColor(30, 100, 255);
		this.m_LineColors[42] = this.CreateColor(17, 200, 255);
		this.m_LineColors[43] = this.CreateColor(50, 0, 100);
		this.m_LineColors[44] = this.CreateColor(55, 200, 0);
		this.m_LineColors[45] = this.CreateColor(0, 150, 100);
		this.m_LineColors[46] = this.CreateColor(100, 0, 0);
		this.m_LineColors[47] = this.CreateColor(40, 0, 200);
		this.m_LineColors[48] = this.CreateColor(150, 150, 200);
		this.m_LineColors[49] = this.CreateColor(200, 100, 175);
		// This only logs, and construction still finishes with all lines kept. With the tables
		// defined here the largest count is 50, equal to the palette size, so the message does not
		// appear; a table with 51 lines would log it.
		if (lines.Length > this.m_LineColors.Length)
		{
			LogManager.sharedManager.LogError("Number of machine lines defined: " + lines.Length + " is greater than number of colors defined: " + this.m_LineColors.Length);
		}
	}

	/// <summary>
	/// A single line of three columns, all on row 0.
	/// </summary>
	private void LoadLines1X3()
	{
		// One slot, filled by index 0 below.
		this.lines = new Vector2[1][];
		this.CreateLine(0, new List<int>
		{
			0,
			0,
			0
		});
		LogManager.sharedManager.Log(string.Format("All len {0}", this.lines));
	}

	private void LoadLines3X5()
	{
		// The size must equal the highest index passed to CreateLine plus one. Index 49 is the
		// last here, so all 50 slots are filled and none stay null.
		this.lines = new Vector2[50][];
		this.CreateLine(0, new List<int>
		{
			1,
			1,
			1,
			1,
			1
		});
		this.CreateLine(1, new List<int>
		{
			0,
			0,
			0,
			0,
			0
		});
		this.CreateLine(2, new List<int>
		{
			2,
			2,
			2,
			2,
			2
		});
		this.CreateLine(3, new List<int>
		{
			0,
			1,
			2,
			1,
			0
		});
		this.CreateLine(4, new List<int>
		{
			2,
			1,
			0,
			1,
			2
		});
		this.CreateLine(5, new List<int>
		{
			1,
			0,
			0,
			0,
			1
		});
		this.CreateLine(6, new List<int>
		{
			1,
			2,
			2,
			2,
			1
		});
		this.CreateLine(7, new List<int>
		{
			0,
			0,
			1,
			2,
			2
		});
		this.CreateLine(8, new List<int>
		{
			2,
			2,
			1,
			0,
			0
		});
		this.CreateLine(9, new List<int>
		{
			1,
			2,
			1,
			0,
			1
		});
		this.CreateLine(10, new List<int>
		{
			1,
			0,
			1,
			2,
			1
		});
		this.CreateLine(11, new List<int>
		{
			0,
			1,
			1,
			1,
			0
		});
		this.CreateLine(12, new List<int>
		{
			2,
			1,
			1,
			1,
			2
		});
		this.CreateLine(13, new List<int>
		{
			0,
			1,
			0,
			1,
			0
		});
		this.CreateLine(14, new List<int>
		{
			2,
			1,
			2,
			1,
			2
		});
		this.CreateLine(15, new List<int>
		{
			1,
			1,
			0,
			1,
			1
		});
		this.CreateLine(16, new List<int>
		{
			1,
			1,
			2,
			1,
			1
		});
		this.CreateLine(17, new List<int>
		{
			0,
			0,
			2,
			0,
			0
		});
		this.CreateLine(18, new List<int>
		{
			2,
			2,
			0,
			2,
			2
		});
		this.CreateLine(19, new List<int>
		{
			0,
			2,
			2,
			2,
			0
		});
		this.CreateLine(20, new List<int>
		{
			2,
			0,
			0,
			0,
			2
		});
		this.CreateLine(21, new List<int>
		{
			1,
			2,
			0,
			2,
			1
		});
		this.CreateLine(22, new List<int>
		{
			1,
			0,
			2,
			0,
			1
		});
		this.CreateLine(23, new List<int>
		{
			0,
			2,
			0,
			2,
			0
		});
		this.CreateLine(24, new List<int>
		{
			2,
			0,
			2,
			0,
			2
		});
		this.CreateLine(25, new List<int>
		{
			2,
			0,
			1,
			2,
			0
		});
		this.CreateLine(26, new List<int>
		{
			0,
			2,
			1,
			0,
			2
		});
		this.CreateLine(27, new List<int>
		{
			0,
			2,
			1,
			2,
			0
		});
		this.CreateLine(28, new List<int>
		{
			2,
			0,
			1,
			0,
			2
		});
		this.CreateLine(29, new List<int>
		{
			2,
			1,
			0,
			0,
			1
		});
		this.CreateLine(30, new List<int>
		{
			0,
			1,
			2,
			2,
			1
		});
		this.CreateLine(31, new List<int>
		{
			0,
			0,
			2,
			2,
			2
		});
		this.CreateLine(32, new List<int>
		{
			2,
			2,
			0,
			0,
			0
		});
		this.CreateLine(33, new List<int>
		{
			1,
			0,
			2,
			1,
			2
		});
		this.CreateLine(34, new List<int>
		{
			1,
			2,
			0,
			1,
			0
		});
		this.CreateLine(35, new List<int>
		{
			1,
			0,
			1,
			0,
			1
		});
		this.CreateLine(36, new List<int>
		{
			1,
			2,
			1,
			2,
			1
		});
		this.CreateLine(37, new List<int>
		{
			0,
			1,
			0,
			1,
			2
		});
		this.CreateLine(38, new List<int>
		{
			2,
			1,
			2,
			0,
			0
		});
		this.CreateLine(39, new List<int>
		{
			2,
			0,
			0,
			1,
			2
		});
		this.CreateLine(40, new List<int>
		{
			1,
			2,
			2,
			0,
			0
		});
		this.CreateLine(41, new List<int>
		{
			0,
			0,
			1,
			1,
			2
		});
		this.CreateLine(42, new List<int>
		{
			1,
			0,
			2,
			1,
			0
		});
		this.CreateLine(43, new List<int>
		{
			1,
			2,
			0,
			1,
			2
		});
		this.CreateLine(44, new List<int>
		{
			0,
			1,
			2,
			1,
			1
		});
		this.CreateLine(45, new List<int>
		{
			2,
			1,
			0,
			2,
			1
		});
		this.CreateLine(46, new List<int>
		{
			1,
			0,
			1,
			2,
			2
		});
		this.CreateLine(47, new List<int>
		{
			1,
			2,
			1,
			0,
			0
		});
		this.CreateLine(48, new List<int>
		{
			2,
			2,
			1,
			2,
			2
		});
		this.CreateLine(49, new List<int>
		{
			0,
			0,
			1,
			0,
			0
		});
	}

	/// <summary>
	/// Twenty-five five-column lines using rows 0 to 3; the first four are the straight rows in the
	/// order 1, 2, 0, 3.
	/// </summary>
	private void LoadLines4X5()
	{
		// Twenty-five slots; indices 0 to 24 are filled below, matching the size.
		this.lines = new Vector2[25][];
		this.CreateLine(0, new List<int>
		{
			1,
			1,
			1,
			1,
			1
		});
		this.CreateLine(1, new List<int>
		{
			2,
			2,
			2,
			2,
			2
		});
		this.CreateLine(2, new List<int>
		{
			0,
			0,
			0,
			0,
			0
		});
		this.CreateLine(3, new List<int>
		{
			3,
			3,
			3,
			3,
			3
		});
		this.CreateLine(4, new List<int>
		{
			1,
			2,
			3,
			2,
			1
		});
		this.CreateLine(5, new List<int>
		{
			2,
			1,
			0,
			1,
			2
		});
		this.CreateLine(6, new List<int>
		{
			0,
			0,
			1,
			2,
			3
		});
		this.CreateLine(7, new List<int>
		{
			3,
			3,
			2,
			1,
			0
		});
		this.CreateLine(8, new List<int>
		{
			1,
			0,
			0,
			0,
			1
		});
		this.CreateLine(9, new List<int>
		{
			2,
			3,
			3,
			3,
			2
		});
		this.CreateLine(10, new List<int>
		{
			0,
			1,
			2,
			3,
			3
		});
		this.CreateLine(11, new List<int>
		{
			3,
			2,
			1,
			0,
			0
		});
		this.CreateLine(12, new List<int>
		{
			1,
			0,
			1,
			2,
			1
		});
		this.CreateLine(13, new List<int>
		{
			2,
			3,
			2,
			1,
			3
		});
		this.CreateLine(14, new List<int>
		{
			0,
			1,
			0,
			1,
			0
		});
		this.CreateLine(15, new List<int>
		{
			3,
			2,
			3,
			2,
			3
		});
		this.CreateLine(16, new List<int>
		{
			1,
			2,
			1,
			0,
			1
		});
		this.CreateLine(17, new List<int>
		{
			2,
			1,
			2,
			3,
			2
		});
		this.CreateLine(18, new List<int>
		{
			0,
			1,
			1,
			1,
			0
		});
		this.CreateLine(19, new List<int>
		{
			3,
			2,
			2,
			2,
			3
		});
		this.CreateLine(20, new List<int>
		{
			1,
			1,
			2,
			3,
			3
		});
		this.CreateLine(21, new List<int>
		{
			2,
			2,
			1,
			0,
			0
		});
		this.CreateLine(22, new List<int>
		{
			1,
			1,
			0,
			1,
			1
		});
		this.CreateLine(23, new List<int>
		{
			2,
			2,
			3,
			2,
			2
		});
		this.CreateLine(24, new List<int>
		{
			1,
			2,
			2,
			2,
			3
		});
	}

	/// <summary>
	/// Twenty-seven three-column lines over rows 0 to 2. Since 3 × 3 × 3 = 27 and no layout
	/// repeats, the table holds every possible row combination exactly once, from {0,0,0} to
	/// {2,2,2}.
	/// </summary>
	private void LoadLines3X3()
	{
		// Indices 0 to 26 are all filled below.
		this.lines = new Vector2[27][];
		this.CreateLine(0, new List<int>
		{
			1,
			1,
			1
		});
		this.CreateLine(1, new List<int>
		{
			0,
			0,
			0
		});
		this.CreateLine(2, new List<int>
		{
			2,
			2,
			2
		});
		this.CreateLine(3, new List<int>
		{
			0,
			1,
			2
		});
		this.CreateLine(4, new List<int>
		{
			2,
			1,
			0
		});
		this.CreateLine(5, new List<int>
		{
			0,
			1,
			0
		});
		this.CreateLine(6, new List<int>
		{
			2,
			1,
			2
		});
		this.CreateLine(7, new List<int>
		{
			0,
			2,
			0
		});
		this.CreateLine(8, new List<int>
		{
			2,
			0,
			2
		});
		this.CreateLine(9, new List<int>
		{
			0,
			1,
			1
		});
		this.CreateLine(10, new List<int>
		{
			2,
			1,
			1
		});
		this.CreateLine(11, new List<int>
		{
			1,
			1,
			0
		});
		this.CreateLine(12, new List<int>
		{
			1,
			1,
			2
		});
		this.CreateLine(13, new List<int>
		{
			0,
			0,
			1
		});
		this.CreateLine(14, new List<int>
		{
			0,
			0,
			2
		});
		this.CreateLine(15, new List<int>
		{
			2,
			2,
			1
		});
		this.CreateLine(16, new List<int>
		{
			2,
			2,
			0
		});
		this.CreateLine(17, new List<int>
		{
			0,
			2,
			2
		});
		this.CreateLine(18, new List<int>
		{
			2,
			0,
			0
		});
		this.CreateLine(19, new List<int>
		{
			0,
			2,
			1
		});
		this.CreateLine(20, new List<int>
		{
			2,
			0,
			1
		});
		this.CreateLine(21, new List<int>
		{
			1,
			0,
			0
		});
		this.CreateLine(22, new List<int>
		{
			1,
			2,
			2
		});
		this.CreateLine(23, new List<int>
		{
			1,
			0,
			1
		});
		this.CreateLine(24, new List<int>
		{
			1,
			2,
			1
		});
		this.CreateLine(25, new List<int>
		{
			1,
			0,
			2
		});
		this.CreateLine(26, new List<int>
		{
			1,
			2,
			0
		});
	}

	/// <summary>
	/// Twenty-five five-column lines whose rows narrow to the right. Columns 0 to 2 use rows 0 to
	/// 3, column 3 never goes above row 2, and column 4 never goes above row 1. Any edited layout
	/// has to keep this pattern to stay within the rows the other lines use for each column.
	/// </summary>
	private void LoadLines4X4X4X3X2()
	{
		// Indices 0 to 24 are all filled below.
		this.lines = new Vector2[25][];
		this.CreateLine(0, new List<int>
		{
			1,
			1,
			1,
			1,
			0
		});
		this.CreateLine(1, new List<int>
		{
			2,
			2,
			2,
			1,
			1
		});
		this.CreateLine(2, new List<int>
		{
			0,
			0,
			0,
			0,
			0
		});
		this.CreateLine(3, new List<int>
		{
			3,
			3,
			3,
			2,
			1
		});
		this.CreateLine(4, new List<int>
		{
			1,
			2,
			3,
			2,
			1
		});
		this.CreateLine(5, new List<int>
		{
			2,
			1,
			0,
			0,
			0
		});
		this.CreateLine(6, new List<int>
		{
			0,
			0,
			1,
			1,
			1
		});
		this.CreateLine(7, new List<int>
		{
			3,
			3,
			2,
			1,
			0
		});
		this.CreateLine(8, new List<int>
		{
			1,
			0,
			0,
			0,
			0
		});
		this.CreateLine(9, new List<int>
		{
			2,
			3,
			3,
			2,
			1
		});
		this.CreateLine(10, new List<int>
		{
			0,
			1,
			2,
			2,
			1
		});
		this.CreateLine(11, new List<int>
		{
			3,
			2,
			1,
			0,
			0
		});
		this.CreateLine(12, new List<int>
		{
			1,
			0,
			1,
			2,
			1
		});
		this.CreateLine(13, new List<int>
		{
			2,
			3,
			2,
			0,
			0
		});
		this.CreateLine(14, new List<int>
		{
			0,
			1,
			0,
			0,
			0
		});
		this.CreateLine(15, new List<int>
		{
			3,
			2,
			3,
			2,
			1
		});
		this.CreateLine(16, new List<int>
		{
			1,
			2,
			1,
			0,
			0
		});
		this.CreateLine(17, new List<int>
		{
			2,
			1,
			2,
			2,
			1
		});
		this.CreateLine(18, new List<int>
		{
			0,
			1,
			1,
			1,
			0
		});
		this.CreateLine(19, new List<int>
		{
			3,
			2,
			2,
			1,
			1
		});
		this.CreateLine(20, new List<int>
		{
			1,
			1,
			2,
			2,
			1
		});
		this.CreateLine(21, new List<int>
		{
			2,
			2,
			1,
			0,
			0
		});
		this.CreateLine(22, new List<int>
		{
			1,
			1,
			0,
			0,
			0
		});
		this.CreateLine(23, new List<int>
		{
			2,
			2,
			3,
			2,
			1
		});
		this.CreateLine(24, new List<int>
		{
			1,
			2,
			1,
			1,
			0
		});
	}

	private void LoadLines3X4X4X4X3()
	{
		// Indices 0 to 24 are all filled below.
		this.lines = new Vector2[25][];
		this.CreateLine(0, new List<int>
		{
			1,
			1,
			1,
			1,
			1
		});
		this.CreateLine(1, new List<int>
		{
			2,
			2,
			2,
			2,
			2
		});
		this.CreateLine(2, new List<int>
		{
			0,
			0,
			0,
			0,
			0
		});
		this.CreateLine(3, new List<int>
		{
			2,
			3,
			3,
			3,
			2
		});
		this.CreateLine(4, new List<int>
		{
			1,
			0,
			0,
			0,
			1
		});
		this.CreateLine(5, new List<int>
		{
			1,
			2,
			3,
			2,
			1
		});
		this.CreateLine(6, new List<int>
		{
			2,
			1,
			0,
			1,
			2
		});
		this.CreateLine(7, new List<int>
		{
			0,
			0,
			1,
			2,
			2
		});
		this.CreateLine(8, new List<int>
		{
			2,
			2,
			1,
			0,
			0
		});
		this.CreateLine(9, new List<int>
		{
			2,
			2,
			1,
			0,
			1
		});
		this.CreateLine(10, new List<int>
		{
			0,
			1,
			2,
			3,
			2
		});
		this.CreateLine(11, new List<int>
		{
			1,
			0,
			1,
			2,
			1
		});
		this.CreateLine(12, new List<int>
		{
			2,
			3,
			2,
			1,
			2
		});
		this.CreateLine(13, new List<int>
		{
			0,
			1,
			0,
			1,
			0
		});
		this.CreateLine(14, new List<int>
		{
			2,
			3,
			2,
			3,
			2
		});
		this.CreateLine(15, new List<int>
		{
			1,
			2,
			1,
			0,
			1
		});
		this.CreateLine(16, new List<int>
		{
			2,
			1,
			2,
			3,
			2
		});
		this.CreateLine(17, new List<int>
		{
			0,
			1,
			1,
			1,
			0
		});
		this.CreateLine(18, new List<int>
		{
			2,
			1,
			1,
			1,
			2
		});
		this.CreateLine(19, new List<int>
		{
			1,
			1,
			2,
			3,
			2
		});
		this.CreateLine(20, new List<int>
		{
			2,
			2,
			1,
			0,
			1
		});
		this.CreateLine(21, new List<int>
		{
			1,
			1,
			0,
			1,
			1
		});
		this.CreateLine(22, new List<int>
		{
			2,
			2,
			3,
			2,
			2
		});
		this.CreateLine(23, new List<int>
		{
			1,
			3,
			0,
			3,
			1
		});
		this.CreateLine(24, new List<int>
		{
			1,
			0,
			3,
			0,
			1
		});
	}

	private void LoadLines6X4()
	{
		// All 50 slots, indices 0 to 49, are filled below.
		this.lines = new Vector2[50][];
		this.CreateLine(0, new List<int>
		{
			1,
			1,
			1,
			1,
			1,
			1
		});
		this.CreateLine(1, new List<int>
		{
			2,
			2,
			2,
			2,
			2,
			2
		});
		this.CreateLine(2, new List<int>
		{
			0,
			0,
			0,
			0,
			0,
			0
		});
		this.CreateLine(3, new List<int>
		{
			3,
			3,
			3,
			3,
			3,
			3
		});
		this.CreateLine(4, new List<int>
		{
			0,
			1,
			2,
			2,
			1,
			0
		});
		this.CreateLine(5, new List<int>
		{
			3,
			2,
			1,
			1,
			2,
			3
		});
		this.CreateLine(6, new List<int>
		{
			1,
			2,
			3,
			3,
			2,
			1
		});
		this.CreateLine(7, new List<int>
		{
			2,
			1,
			0,
			0,
			1,
			2
		});
		this.CreateLine(8, new List<int>
		{
			0,
			1,
			0,
			0,
			1,
			0
		});
		this.CreateLine(9, new List<int>
		{
			3,
			2,
			3,
			3,
			2,
			3
		});
		this.CreateLine(10, new List<int>
		{
			1,
			0,
			1,
			1,
			0,
			1
		});
		this.CreateLine(11, new List<int>
		{
			2,
			3,
			2,
			2,
			3,
			2
		});
		this.CreateLine(12, new List<int>
		{
			1,
			2,
			1,
			1,
			2,
			1
		});
		this.CreateLine(13, new List<int>
		{
			2,
			1,
			2,
			2,
			1,
			2
		});
		this.CreateLine(14, new List<int>
		{
			0,
			0,
			1,
			1,
			0,
			0
		});
		this.CreateLine(15, new List<int>
		{
			3,
			3,
			2,
			2,
			3,
			3
		});
		this.CreateLine(16, new List<int>
		{
			1,
			1,
			2,
			2,
			1,
			1
		});
		this.CreateLine(17, new List<int>
		{
			2,
			2,
			1,
			1,
			2,
			2
		});
		this.CreateLine(18, new List<int>
		{
			2,
			2,
			3,
			3,
			2,
			2
		});
		this.CreateLine(19, new List<int>
		{
			1,
			1,
			0,
			0,
			1,
			1
		});
		this.CreateLine(20, new List<int>
		{
			1,
			2,
			2,
			2,
			2,
			1
		});
		this.CreateLine(21, new List<int>
		{
			2,
			1,
			1,
			1,
			1,
			2
		});
		this.CreateLine(22, new List<int>
		{
			1,
			0,
			0,
			0,
			0,
			1
		});
		this.CreateLine(23, new List<int>
		{
			2,
			3,
			3,
			3,
			3,
			2
		});
		this.CreateLine(24, new List<int>
		{
			3,
			2,
			2,
			2,
			2,
			3
		});
		this.CreateLine(25, new List<int>
		{
			0,
			1,
			1,
			1,
			1,
			0
		});
		this.CreateLine(26, new List<int>
		{
			2,
			0,
			0,
			0,
			0,
			2
		});
		this.CreateLine(27, new List<int>
		{
			1,
			3,
			3,
			3,
			3,
			1
		});
		this.CreateLine(28, new List<int>
		{
			3,
			1,
			1,
			1,
			1,
			3
		});
		this.CreateLine(29, new List<int>
		{
			0,
			2,
			2,
			2,
			2,
			0
		});
		this.CreateLine(30, new List<int>
		{
			2,
			2,
			0,
			0,
			2,
			2
		});
		this.CreateLine(31, new List<int>
		{
			1,
			1,
			3,
			3,
			1,
			1
		});
		this.CreateLine(32, new List<int>
		{
			0,
			0,
			2,
			2,
			0,
			0
		});
		this.CreateLine(33, new List<int>
		{
			3,
			3,
			1,
			1,
			3,
			3
		});
		this.CreateLine(34, new List<int>
		{
			3,
			3,
			0,
			0,
			3,
			3
		});
		this.CreateLine(35, new List<int>
		{
			0,
			0,
			3,
			3,
			0,
			0
		});
		this.CreateLine(36, new List<int>
		{
			3,
			2,
			1,
			0,
			0,
			0
		});
		this.CreateLine(37, new List<int>
		{
			0,
			1,
			2,
			3,
			3,
			3
		});
		this.CreateLine(38, new List<int>
		{
			0,
			0,
			0,
			1,
			2,
			3
		});
		this.CreateLine(39, new List<int>
		{
			3,
			3,
			3,
			2,
			1,
			0
		});
		this.CreateLine(40, new List<int>
		{
			2,
			1,
			0,
			0,
			0,
			0
		});
		this.CreateLine(41, new List<int>
		{
			1,
			2,
			3,
			3,
			3,
			3
		});
		this.CreateLine(42, new List<int>
		{
			0,
			0,
			0,
			0,
			1,
			2
		});
		this.CreateLine(43, new List<int>
		{
			3,
			3,
			3,
			3,
			2,
			1
		});
		this.CreateLine(44, new List<int>
		{
			3,
			2,
			1,
			1,
			1,
			1
		});
		this.CreateLine(45, new List<int>
		{
			0,
			1,
			2,
			2,
			2,
			2
		});
		this.CreateLine(46, new List<int>
		{
			1,
			1,
			1,
			1,
			2,
			3
		});
		this.CreateLine(47, new List<int>
		{
			2,
			2,
			2,
			2,
			1,
			0
		});
		this.CreateLine(48, new List<int>
		{
			1,
			3,
			0,
			0,
			3,
			1
		});
		this.CreateLine(49, new List<int>
		{
			2,
			0,
			3,
			3,
			0,
			2
		});
	}

	private void LoadLines6X5()
	{
		// All 50 slots, indices 0 to 49, are filled below.
		this.lines = new Vector2[50][];
		this.CreateLine(0, new List<int>
		{
			1,
			1,
			1,
			1,
			1
		});
		this.CreateLine(1, new List<int>
		{
			2,
			2,
			2,
			2,
			2
		});
		this.CreateLine(2, new List<int>
		{
			0,
			0,
			0,
			0,
			0
		});
		this.CreateLine(3, new List<int>
		{
			3,
			3,
			3,
			3,
			3
		});
		this.CreateLine(4, new List<int>
		{
			1,
			2,
			3,
			2,
			1
		});
		this.CreateLine(5, new List<int>
		{
			2,
			1,
			0,
			1,
			2
		});
		this.CreateLine(6, new List<int>
		{
			0,
			0,
			1,
			2,
			3
		});
		this.CreateLine(7, new List<int>
		{
			3,
			3,
			2,
			1,
			0
		});
		this.CreateLine(8, new List<int>
		{
			1,
			0,
			0,
			0,
			1
		});
		this.CreateLine(9, new List<int>
		{
			2,
			3,
			3,
			3,
			2
		});
		this.CreateLine(10, new List<int>
		{
			0,
			1,
			2,
			3,
			3
		});
		this.CreateLine(11, new List<int>
		{
			3,
			2,
			1,
			0,
			0
		});
		this.CreateLine(12, new List<int>
		{
			3,
			3,
			4,
			4,
			5
		});
		this.CreateLine(13, new List<int>
		{
			2,
			3,
			2,
			1,
			3
		});
		this.CreateLine(14, new List<int>
		{
			0,
			1,
			0,
			1,
			0
		});
		this.CreateLine(15, new List<int>
		{
			3,
			2,
			3,
			2,
			3
		});
		this.CreateLine(16, new List<int>
		{
			1,
			2,
			1,
			0,
			1
		});
		this.CreateLine(17, new List<int>
		{
			4,
			4,
			5,
			4,
			4
		});
		this.CreateLine(18, new List<int>
		{
			0,
			1,
			1,
			1,
			0
		});
		this.CreateLine(19, new List<int>
		{
			3,
			2,
			2,
			2,
			3
		});
		this.CreateLine(20, new List<int>
		{
			1,
			1,
			2,
			3,
			3
		});
		this.CreateLine(21, new List<int>
		{
			2,
			2,
			1,
			0,
			0
		});
		this.CreateLine(22, new List<int>
		{
			1,
			1,
			0,
			1,
			1
		});
		this.CreateLine(23, new List<int>
		{
			2,
			2,
			3,
			2,
			2
		});
		this.CreateLine(24, new List<int>
		{
			1,
			2,
			2,
			2,
			3
		});
		this.CreateLine(25, new List<int>
		{
			4,
			4,
			4,
			4,
			4
		});
		this.CreateLine(26, new List<int>
		{
			2,
			3,
			4,
			3,
			2
		});
		this.CreateLine(27, new List<int>
		{
			1,
			1,
			2,
			3,
			4
		});
		this.CreateLine(28, new List<int>
		{
			4,
			4,
			3,
			2,
			1
		});
		this.CreateLine(29, new List<int>
		{
			3,
			4,
			4,
			4,
			3
		});
		this.CreateLine(30, new List<int>
		{
			1,
			2,
			3,
			4,
			4
		});
		this.CreateLine(31, new List<int>
		{
			4,
			3,
			2,
			1,
			1
		});
		this.CreateLine(32, new List<int>
		{
			3,
			4,
			3,
			2,
			4
		});
		this.CreateLine(33, new List<int>
		{
			4,
			3,
			4,
			3,
			4
		});
		this.CreateLine(34, new List<int>
		{
			3,
			4,
			4,
			4,
			5
		});
		this.CreateLine(35, new List<int>
		{
			4,
			3,
			3,
			3,
			4
		});
		this.CreateLine(36, new List<int>
		{
			2,
			2,
			3,
			4,
			4
		});
		this.CreateLine(37, new List<int>
		{
			3,
			3,
			4,
			3,
			3
		});
		this.CreateLine(38, new List<int>
		{
			2,
			3,
			3,
			3,
			4
		});
		this.CreateLine(39, new List<int>
		{
			5,
			5,
			5,
			5,
			5
		});
		this.CreateLine(40, new List<int>
		{
			3,
			4,
			5,
			4,
			3
		});
		this.CreateLine(41, new List<int>
		{
			2,
			2,
			3,
			4,
			5
		});
		this.CreateLine(42, new List<int>
		{
			5,
			5,
			4,
			3,
			2
		});
		this.CreateLine(43, new List<int>
		{
			4,
			5,
			5,
			5,
			4
		});
		this.CreateLine(44, new List<int>
		{
			2,
			3,
			4,
			5,
			5
		});
		this.CreateLine(45, new List<int>
		{
			5,
			4,
			3,
			2,
			2
		});
		this.CreateLine(46, new List<int>
		{
			4,
			5,
			4,
			3,
			5
		});
		this.CreateLine(47, new List<int>
		{
			5,
			4,
			5,
			4,
			5
		});
		this.CreateLine(48, new List<int>
		{
			4,
			3,
			4,
			5,
			4
		});
		this.CreateLine(49, new List<int>
		{
			5,
			4,
			4,
			4,
			5
		});
	}

	/// <summary>
	/// Converts a row layout into the points of one line: each list position becomes x and its
	/// value becomes y, both as floats. The calling loader must already have allocated lines, and
	/// lineIndex must be below its length or an IndexOutOfRangeException is thrown. Calling again
	/// with the same index replaces that line. An empty list gives a zero-length line, and values
	/// are not checked against any row count.
	/// </summary>
	private void CreateLine(int lineIndex, List<int> lineLayout)
	{
		// A new array is made per call and sized by the layout, so lines within one table may
		// differ in length.
		this.lines[lineIndex] = new Vector2[lineLayout.Count];
		for (int i = 0; i < lineLayout.Count; i++)
		{
			// For example, the layout {2,0,1} gives (0,2), (1,0), (2,1).
			this.lines[lineIndex][i] = new Vector2((float)i, (float)lineLayout[i]);
		}
	}

	/// <summary>
	/// Maps 0-255 components to the 0-1 floats Color uses by dividing by 255, with alpha fixed at
	/// 1; for example, 50 becomes about 0.196. Inputs outside 0-255 are not clamped here and give
	/// components below 0 or above 1.
	/// </summary>
	private Color CreateColor(int colR, int colG, int colB)
	{
		// Color is a struct, so the initializer starts from all-zero components and then sets all
		// four.
		return new Color
		{
			r = (float)colR / 255f,
			g = (float)colG / 255f,
			b = (float)colB / 255f,
			a = 1f
		};
	}
}

/*
 * One cell visited by a wild-path walk: its two grid indexes packed into a Vector2, and whether
 * the cell becomes wild.
 */
using UnityEngine;

namespace MelriRia
{
    public class WildPathDataPack
    {
        public Vector2 columnAndRow;
        public bool shouldTransformToWild;
        public WildPathDataPack(Vector2 columnAndRow, bool shouldTransformWild)
        {
            this.columnAndRow = columnAndRow;
            shouldTransformToWild = shouldTransformWild;
        }
    }
}

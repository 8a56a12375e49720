/*
 * Builds a list of BonusResultEntry from an integer bonus score.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public interface IResultGeneretorComponent
    {
        List<BonusResultEntry> generate(int bonusScore);
    }
}

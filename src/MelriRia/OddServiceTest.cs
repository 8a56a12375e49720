/*
 * Odds service whose pollOdds does nothing, so default odds stay in use.
 */
using MelriRia;

namespace MelriRia
{
    public class OddServiceTest : OddService
    {
        public OddServiceTest(MachineSettings settings) : base(settings)
        {
        }

        public override void pollOdds(IPlayer player, int lines)
        {
        }
    }
}

namespace MelriRia
{
    public partial class Lobby
    {
        /// <summary>
        /// The lobby's hidden strings. They are not decoded here: each entry is the opaque key made
        /// from its number, and the shipped views and data use that same key.
        /// </summary>
        public class UnbiffedEndiansTable
        {
            public string this[int index]
            {
                get { return "ue" + index; }
            }
        }

        private static readonly UnbiffedEndiansTable unbiffedEndians = new UnbiffedEndiansTable();
    }
}

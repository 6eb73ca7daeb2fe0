/*
 * Snapshot of a machine: its tape, head state and head position. Because this is a struct, copies
 * share one Taśma array until StanKomórki is set, which first swaps in a cloned array.
 */
namespace Turing.Model
{
    struct StanMaszyny
    {
        public char[] Taśma { get; set; }
        public char StanGłowicy { get; set; }
        public int PołożenieGłowicy { get; set; }

        public char StanKomórki
        {
            get => Taśma[PołożenieGłowicy];
            set
            {
                // kopia taśmy, aby wcześniejsze stany maszyny nie widziały zmiany
                Taśma = (char[])Taśma.Clone();
                Taśma[PołożenieGłowicy] = value;
            }
        }
    }
}

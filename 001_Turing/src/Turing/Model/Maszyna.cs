/*
 * Simulates a small Turing machine whose tape, head and rule list are fixed in fields.
 * WykonajProgram validates the rules and the head, reports the initial state, then loops. Each
 * pass finds the first rule matching the state and the symbol under the head, applies it and
 * reports the new state. The run stops when no rule matches or a move would leave the tape. Those
 * exceptions are turned into warnings through dodajOstrzeżenie, which raises DodaneOstrzeżenie.
 */
using System;
using System.Collections.Generic;
namespace Turing.Model
{
    class NieZnalezionoInstrukcjiException : TuringException { }

    class WyjściePozaTaśmęException : TuringException { }

    class ProgramNieJestPoprawnyException : TuringException { }

    class StanGłowicyNieJestPoprawnyException : TuringException { }

    class Maszyna
    {
        public List<string> Ostrzeżenia { get; private set; } = new List<string>();

        private void dodajOstrzeżenie(string ostrzeżenie)
        {
            Ostrzeżenia.Add(ostrzeżenie);
            onDodaneOstrzeżenie();
        }

        /// <summary>
        /// The head starts at index 0 in state q. Traced: q reading A writes B and stays in q,
        /// giving BAAB. Then q reading B moves right into state s.
        /// </summary>
        private List<char> taśma = new List<char> { 'A', 'A', 'A', 'B' };
        private char stanGłowicy = 'q';
        private int pozycjaGłowicy = 0;
        /// <summary>
        /// Each tuple is (state, symbol read, action, next state). An action of 'L' or 'R' moves
        /// the head without writing; any other action is written to the tape. Because L and R are
        /// uppercase, they pass validation like ordinary symbols.
        /// </summary>
        private List<(char stan, char symbol, char zamień, char nowyStan)> program = new List<(char, char, char, char)> {
            ('q', 'A', 'B', 'q' ),
            ('q', 'B', 'R', 's' ),
            ('s', 'A', 'W', 'a' ),
            ('a', 'A', 'L', 'q' ),
            ('a', 'W', 'L', 'q' ),
            ('s', 'W', 'L', 'q' )
        };

        /// <summary>
        /// States must be lowercase and symbols uppercase. char.IsLower and IsUpper also accept
        /// non-ASCII letters.
        /// </summary>
        static private bool sprawdźPoprawnośćInstrukcji((char stan, char symbol, char zamień, char nowyStan) instrukcja)
        {
            if (!char.IsLower(instrukcja.stan))
                return false;
            if (!char.IsUpper(instrukcja.symbol))
                return false;
            if(!char.IsUpper(instrukcja.zamień))
                return false;
            if (!char.IsLower(instrukcja.nowyStan))
                return false;
            return true;
        }

        /// <summary>
        /// An empty list passes; the first lookup then finds nothing and the run ends with a
        /// warning.
        /// </summary>
        static private bool sprawdźPoprawnośćProgramu(List<(char stan, char symbol, char zamień, char nowyStan)> program)
        {
            for(int i = 0; i < program.Count; i++)
            {
                if (!sprawdźPoprawnośćInstrukcji(program[i]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Checked only before the run; during steps, wykonajInstrukcję keeps the position in
        /// range.
        /// </summary>
        private bool sprawdźPoprawnośćGłowicy()
        {
            if (!char.IsLower(stanGłowicy))
                return false;
            if (pozycjaGłowicy < 0 || pozycjaGłowicy >= taśma.Count)
                return false;
            return true;
        }

        /// <summary>
        /// The first match in list order wins, so later duplicates are never used. Having no match
        /// is how a run normally ends.
        /// </summary>
        private (char stan, char symbol, char zamień, char nowyStan) znajdźOdpowiedniąInstrukcję()
        {
            foreach (var element in program)
            {
                if (element.stan == stanGłowicy && element.symbol == taśma[pozycjaGłowicy])
                {
                    return element;
                }
            }
            throw new NieZnalezionoInstrukcjiException();
        }

        private void wykonajInstrukcję((char stan, char symbol, char zamień, char nowyStan) instrukcja)
        {
            switch (instrukcja.zamień)
            {
                case 'L':
                    // The bounds are checked before moving, so when this throws, neither the
                    // position nor the state changes. For example, an L at index 0 throws.
                    if (pozycjaGłowicy - 1 < 0)
                        throw new WyjściePozaTaśmęException();
                    pozycjaGłowicy--;
                    break;
                case 'R':
                    if (pozycjaGłowicy + 1 > taśma.Count - 1)
                        throw new WyjściePozaTaśmęException();
                    pozycjaGłowicy++;
                    break;
                default:
                    // Writing replaces the symbol in place; the tape never grows.
                    taśma[pozycjaGłowicy] = instrukcja.zamień;
                    break;
            }
            stanGłowicy = instrukcja.nowyStan;
        }

        public void WykonajProgram()
        {
            if (!sprawdźPoprawnośćProgramu(program))
            {
                throw new ProgramNieJestPoprawnyException();
            }
            if (!sprawdźPoprawnośćGłowicy())
            {
                throw new StanGłowicyNieJestPoprawnyException();
            }
            bool hasNext = true;
            onStateChanged();
            do
            {
                // Only the two specific exceptions clear this; other errors are recorded as
                // warnings and the loop continues.
                hasNext = true;
                try
                {
                    var instrukcja = znajdźOdpowiedniąInstrukcję();
                    wykonajInstrukcję(instrukcja);
                    // The tuple's ToString gives text such as "(q, A, B, q)".
                    onStateChanged(instrukcja.ToString());
                }
                catch (NieZnalezionoInstrukcjiException)
                {
                    dodajOstrzeżenie("Nie znaleziono instrukcji. Koniec programu");
                    hasNext = false;
                }
                catch (WyjściePozaTaśmęException)
                {
                    dodajOstrzeżenie("Wyjście poza taśmę. Instrukcja nie została wykonana");
                    hasNext = false;
                }
                catch (TuringException)
                {
                    dodajOstrzeżenie("Inny błąd związany z działaniem maszyny Turingi");
                }
                catch (Exception e)
                {
                    dodajOstrzeżenie("Inny błąd: " + e.Message);
                }
            } while (hasNext);
        }

        public event EventHandler<StateChangedEventArgs>? StateChanged;
        public class StateChangedEventArgs : EventArgs
        {
            /// <summary>
            /// Filled with the machine's ToString at the time of the event.
            /// </summary>
            public string? OpisStanu = null;
            public string? OstatniaInstrukcja;
        }
        private void onStateChanged(string? ostatniaInstrukcja = null)
        {
            if (StateChanged != null)
            {
                StateChanged(this, new StateChangedEventArgs { OpisStanu = ToString(), OstatniaInstrukcja = ostatniaInstrukcja });
            }
        }

        public event EventHandler DodaneOstrzeżenie;
        private void onDodaneOstrzeżenie()
        {
            if (DodaneOstrzeżenie != null)
                DodaneOstrzeżenie(this, EventArgs.Empty);
        }

        /// <summary>
        /// The state letter is inserted just before the symbol under the head. For example, tape
        /// AAAB with the head at 1 in state s gives "AsAAB".
        /// </summary>
        public override string ToString()
        {
            return new string(taśma.ToArray()).Insert(pozycjaGłowicy, stanGłowicy.ToString());
        }
    }
}

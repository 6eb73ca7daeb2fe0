/*
 * Simulates a small Turing-style machine made of a character tape, a lowercase head state and a
 * head position, driven by a list of (state, read, write, jump) rules. WykonajProgram first checks
 * every rule and the head, then repeatedly takes the rule matching the current state and the
 * symbol under the head, applies it and prints the tape. The write field also encodes moves: L and
 * R shift the head, and any other letter is written in place. The loop stops when no rule matches
 * or a move would leave the tape.
 */
using System;
using System.Collections.Generic;

namespace Turing
{
    class Maszyna
    {
        private void wyświetlStan()
        {
            // Inserts the state letter just before the cell under the head, so tape AAAB with
            // state q at position 0 prints qAAAB.
            string napis = new string(taśma.ToArray()).Insert(pozycjaGłowicy, stanGłowicy.ToString());
            Console.WriteLine(napis);
        }

        /// <summary>
        /// A rule passes only with a lowercase state and jump and uppercase read and write symbols;
        /// because L and R are uppercase, move rules pass too.
        /// </summary>
        private static bool sprawdźPoprawnośćInstrukcji((char StanGłowicy, char Odczyt, char Zapis, char Skok) instrukcja)
        {
            if (!char.IsLower(instrukcja.StanGłowicy)) { return false; }
            else if (!char.IsUpper(instrukcja.Odczyt)) { return false; }
            else if (!char.IsUpper(instrukcja.Zapis)) { return false; }
            else if (!char.IsLower(instrukcja.Skok)) { return false; }
            else { return true; }
        }

        private static bool sprawdźPoprawnośćProgramu(List<(char StanGłowicy, char Odczyt, char Zapis, char Skok)> program)
        {
            for (int i = 0; i < program.Count; i++)
            {
                if (!sprawdźPoprawnośćInstrukcji(program[i]))
                {
                    return false;
                }
            }

            return true;
        }

        private bool sprawdźPoprawnośćGłowicy()
        {
            if (!(char.IsLower(this.stanGłowicy))) { return false; }
            else if (this.pozycjaGłowicy < 0 || !(this.pozycjaGłowicy < this.taśma.Count)) { return false; }
            else { return true; }
        }

        private (char StanGłowicy, char Odczyt, char Zapis, char Skok) znajdźOdpowiedniąInstrukcję()
        {
            // Rules are scanned in list order and the first match wins, so of two rules for the
            // same state and symbol only the earlier one is ever used.
            foreach ((char StanGłowicy, char Odczyt, char Zapis, char Skok) instrukcja in this.program)
            {
                if (instrukcja.StanGłowicy == this.stanGłowicy && instrukcja.Odczyt == this.taśma[this.pozycjaGłowicy])
                {
                    return instrukcja;
                }
            }

            throw new NieZnalezionoInstrukcjiException(); //Automatyczne zatrzymanie programu        
        }

        private void wykonajInstrukcję((char StanGłowicy, char Odczyt, char Zapis, char Skok) instrukcja)
        {
            // A write value of L or R is taken as a move, so those two letters can never be
            // written onto the tape.
            switch (instrukcja.Zapis)
            {
                case 'L':
                    if (this.pozycjaGłowicy - 1 < 0) { throw new WyjściePozaTaśmęException(); }
                    else
                    {
                        this.pozycjaGłowicy--;
                    }
                    break;
                case 'R':
                    if (this.pozycjaGłowicy + 1 > this.taśma.Count - 1) { throw new WyjściePozaTaśmęException(); } //Pozostaje -1 ponieważ może wynikać z wywołania indeksu poza taśmą
                    else
                    {
                        this.pozycjaGłowicy++;
                    }
                    break;
                default:
                    this.taśma[this.pozycjaGłowicy] = instrukcja.Zapis;
                    break;
            }

            // The state changes only after the move or write succeeded, so a throw above leaves
            // the old state in place.
            this.stanGłowicy = instrukcja.Skok;
        }

        public void WykonajProgram()
        {
            if (!sprawdźPoprawnośćProgramu(program)) //sprawdzenie poprawności wprowadzonej instrukcji
            {
                Console.WriteLine("Program nie jest poprawny");
            }

            else if (!(this.sprawdźPoprawnośćGłowicy())) //sprawdzanie poprawności stanu maszyny
            {
                Console.WriteLine("Stan maszyny nie jest poprawny");
            }

            else
            {
                // Only the no-rule and off-tape exceptions clear this flag; the other caught
                // errors let the loop try the next step.
                bool CzyDzialaPetla = true;
                this.wyświetlStan();

                do
                {
                    try
                    {
                        (char StanGłowicy, char Odczyt, char Zapis, char Skok) i = this.znajdźOdpowiedniąInstrukcję();
                        Console.WriteLine("Wykonuję instrukcję: " + i);
                        wykonajInstrukcję(i);
                        this.wyświetlStan();
                    }
                    catch (NieZnalezionoInstrukcjiException) { Console.Error.WriteLine("Nie znaleziono instrukcji. Koniec programu"); CzyDzialaPetla = false; }
                    catch (WyjściePozaTaśmęException) { Console.Error.WriteLine("Wyjście poza taśmę. Instrukcja nie została wykonana"); CzyDzialaPetla = false; }
                    catch (TuringException) { Console.Error.WriteLine("Inny błąd związany z działaniem maszyny Turingi"); }
                    catch (Exception e) { Console.Error.WriteLine("Inny błąd: " + e.Message); }
                } while (CzyDzialaPetla);
                Console.WriteLine("\n\nOK.");
            }
        }

        List<char> taśma = new List<char>() { 'A', 'A', 'A', 'B' };

        char stanGłowicy = 'q';

        int pozycjaGłowicy = 0;

        /// <summary>
        /// With the starting tape the first steps are: q on A writes B giving BAAB, then q on B
        /// moves right into state s, then s on A writes W giving BWAB in state a.
        /// </summary>
        List<(char StanGłowicy, char Odczyt, char Zapis, char Skok)> program = new List<(char StanGłowicy, char Odczyt, char Zapis, char Skok)>
        {
            ('q', 'A', 'B', 'q'),
            ('q', 'B', 'R', 's'),
            ('s', 'A', 'W', 'a'),
            ('a', 'A', 'L', 'q'),
            ('a', 'W', 'L', 'q'),
            ('s', 'W', 'L', 'q'),
        };
    }
}

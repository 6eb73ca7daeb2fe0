/*
 * Builds a Turing machine program from text rules and runs it step by step. The constructor parses
 * each line and refuses a second rule with the same head state and cell symbol, so at most one
 * rule matches any state. Wykonaj looks up the rule for the current state, applies it, reports the
 * step to a callback and pauses, ending when any step throws, for example when no rule matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Turing.Model
{
    class ProgramTuring
    {
        public LiniaProgramu[] LinieProgramu;

        public ProgramTuring(string[] linie)
        {
            List<LiniaProgramu> liniePrg = new List<LiniaProgramu>();
            foreach (string linia in linie)
            {
                LiniaProgramu liniaProgramu = LiniaProgramu.ParsujLinię(linia);
                if ( liniePrg.Any(l=>l.CzyZgodna(liniaProgramu)))
                {
                    throw new Exception("Powtórzona linia");
                }
                liniePrg.Add(liniaProgramu);
            }
            LinieProgramu = liniePrg.ToArray();
        }

        public override string ToString()
        {
            string ans = "Program:\n";
            foreach (var linia in LinieProgramu)
                ans += linia + "\n";

            return ans;
        }

        public LiniaProgramu ZnajdźLinię(char bieżącyStanGłowicy, char bieżącyStanKomórki)
        {
            // First throws when no rule matches, and Wykonaj uses that exception to halt the
            // machine.
            return LinieProgramu.First(l => l.CzyZgodna(bieżącyStanGłowicy, bieżącyStanKomórki));
        }

        public static StanMaszyny[] Wykonaj(StanMaszyny początkowyStanMaszyny, ProgramTuring program, Action<StanMaszyny, StanMaszyny> callback)
        {
            var lista = new List<StanMaszyny>();
            lista.Add(początkowyStanMaszyny);
            StanMaszyny bieżącyStanMaszyny = początkowyStanMaszyny;
            while (true)
            {
                try
                {
                    StanMaszyny oldMaszyna = bieżącyStanMaszyny;
                    var liniaProgramu = program.ZnajdźLinię(bieżącyStanMaszyny.StanGłowicy, bieżącyStanMaszyny.StanKomórki);
                    bieżącyStanMaszyny.StanGłowicy = liniaProgramu.KońcowyStanGłowicy;
                    // R or L moves the head one position without writing; any other result is
                    // written to the current cell. For rule "a1Rb" at position 3, the head state
                    // becomes b and the position 4.
                    if (liniaProgramu.KońcowyStanKomórki == 'R')
                        bieżącyStanMaszyny.PołożenieGłowicy++;
                    else if (liniaProgramu.KońcowyStanKomórki == 'L')
                        bieżącyStanMaszyny.PołożenieGłowicy--;
                    else
                        bieżącyStanMaszyny.StanKomórki = liniaProgramu.KońcowyStanKomórki;



                    callback(oldMaszyna, bieżącyStanMaszyny);

                    Thread.Sleep(1000);
                }
                catch
                {
                    // Any exception, including one from the callback, ends the run, and that step
                    // is not appended to the returned list.
                    break;
                }

                lista.Add(bieżącyStanMaszyny);
            }
            return lista.ToArray();
        }
    }
}

/*
 * Represents one rule of a Turing machine program as four characters: the head state and cell
 * symbol it applies to, then the cell result and the next head state. ParsujLinię splits a string
 * into these parts, the constructor checks them, and CzyZgodna matches a rule against a current
 * state or against another rule.
 */
using System;

namespace Turing.Model
{
    class LiniaProgramu
    {
        private readonly char początkowyStanGłowicy;
        private readonly char końcowyStanGłowicy;
        private readonly char początkowyStanKomórki;
        private readonly char końcowyStanKomórki;

        /// <summary>
        /// The cell result is either a symbol to write or R/L, which Wykonaj treats as a head move
        /// instead of a write.
        /// </summary>
        public char KońcowyStanGłowicy { get => końcowyStanGłowicy; }
        public char KońcowyStanKomórki { get => końcowyStanKomórki; }


        public override string ToString()
        {
            return $"{początkowyStanGłowicy}{początkowyStanKomórki}{końcowyStanKomórki}{końcowyStanGłowicy}";
        }

        /// <summary>
        /// Only the two starting values are compared, so "a1Rb" and "a1Xc" match each other and the
        /// pair ('a','1').
        /// </summary>
        public bool CzyZgodna(char stanGłowicy, char stanKomórki) => stanGłowicy == początkowyStanGłowicy && stanKomórki == początkowyStanKomórki;
        public bool CzyZgodna(LiniaProgramu innaLiniaProgramu) => innaLiniaProgramu.początkowyStanGłowicy == początkowyStanGłowicy && innaLiniaProgramu.początkowyStanKomórki == początkowyStanKomórki;

        public override int GetHashCode()
        {
            return początkowyStanGłowicy ^ początkowyStanKomórki ^ końcowyStanKomórki ^ końcowyStanGłowicy;
        }

        public LiniaProgramu(char początkowyStanGłowicy, char początkowyStanKomórki, char końcowyStanKomórki, char końcowyStanGłowicy)
        {
            if (!char.IsLower(początkowyStanGłowicy))
                throw new Exception("Stan głowicy powinien być zapisany małą literą");
            if (char.IsLower(początkowyStanKomórki))
                throw new Exception("Stan komórki powinien być zapisany małą literą");
            // R and L mean head moves in the result position, so they are refused as symbols to
            // read.
            if (początkowyStanKomórki == 'R' || początkowyStanKomórki == 'L')
                throw new Exception("Początkowy stan komórki nie może być R lub L");
            if (char.IsLower(końcowyStanKomórki))
                throw new Exception("Stan komórki powinien być zapisany małą literą");
            if (!char.IsLower(końcowyStanGłowicy))
                throw new Exception("Stan głowicy powinien być zapisany małą literą");
            this.początkowyStanGłowicy = początkowyStanGłowicy;
            this.początkowyStanKomórki = początkowyStanKomórki;
            this.końcowyStanKomórki = końcowyStanKomórki;
            this.końcowyStanGłowicy = końcowyStanGłowicy;
        }

        public static LiniaProgramu ParsujLinię(string linia)
        {
            // Checked before indexing, so a short line fails with this message instead of an index
            // error.
            if (linia.Length != 4)
                throw new Exception("Linia programu musi mieć 4 znaki");

            return new LiniaProgramu(linia[0], linia[1], linia[2], linia[3]);
        }
    }
}

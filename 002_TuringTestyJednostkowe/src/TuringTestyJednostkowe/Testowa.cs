/*
 * Checks the conversion between a machine description string and a (tape, state symbol, head
 * position) tuple in both directions, using the sample "AqAAABAA". One test parses, one builds,
 * and the third chains both to confirm the round trip returns the input.
 */
#pragma warning disable 1591

namespace TuringTestyJednostkowe
{
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    [TestClass]
    public class UnitTest1
    {
        [TestMethod]
        public void TestAnalizyŁańcychaOpisującegoStanMaszyny()
        {
            string opisMaszyny = "AqAAABAA";
            var stanMaszyny = Turing.Program.analizujOpisStanuMaszyny(opisMaszyny);
            char wskazywanyZnak = 'q';
            int wskazywany = 1;
            string taśma = "AAAABAA";
            // The expected values mean the state letter sits at index 1 of the string, is removed
            // from the tape, and that index becomes the head position.
            Assert.AreEqual(wskazywanyZnak, stanMaszyny.Item2);
            Assert.AreEqual(wskazywany, stanMaszyny.Item3);
            Assert.AreEqual(taśma, new string(stanMaszyny.Item1));

        }

        [TestMethod]
        public void TestTworzeniaŁańcychaOpisującegoStanMaszyny()
        {
            var wskazywanyZnak = 'q';
            int wskazywany = 1;
            var taśma = "AAAABAA".ToCharArray();
            // Building reverses parsing: 'q' goes into "AAAABAA" before position 1, giving
            // "AqAAABAA".
            var stanMaszyny = (taśma, wskazywanyZnak, wskazywany);
            string ciąg = Turing.Program.pobierzŁańcuchOznaczającyStanMaszyny(stanMaszyny);
            var oczekiwanyCiąg = "AqAAABAA";
            Assert.AreEqual(oczekiwanyCiąg, ciąg);

        }

        [TestMethod]
        public void TestAnalizyIPobieraniaŁańcychaOpisującegoStanMaszyny()
        {
            string opisMaszyny = "AqAAABAA";
            var stanMaszyny = Turing.Program.analizujOpisStanuMaszyny(opisMaszyny);
            string ciąg = Turing.Program.pobierzŁańcuchOznaczającyStanMaszyny(stanMaszyny);
            Assert.AreEqual(opisMaszyny, ciąg);
        }
    }
}
#pragma warning restore 1591

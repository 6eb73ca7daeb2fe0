/*
 * Tests for the Turing program: three start built programs through dotnet and compare their
 * console output. The others call ProgramTuring, LiniaProgramu and analizujOpisStanuMaszyny
 * directly to check the run history and the rejection of bad program lines and state descriptions.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Turing.Model;

namespace TuringTestyJednostkowe
{
    [TestClass]
    public class TestyMaszyny
    {
        // uruchamia zbudowany program tak jak użytkownik: dotnet <program>.dll <argumenty>
        private static Process uruchom(string dll, params string[] argumenty)
        {
            var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
            // ArgumentList passes each argument separately, so temporary file paths need no manual
            // quoting.
            info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, dll));
            foreach (var argument in argumenty)
                info.ArgumentList.Add(argument);
            return Process.Start(info)!;
        }

        private static string zapiszProgram(string treść)
        {
            // Each call writes a fresh temporary file holding the program text.
            string plik = Path.GetTempFileName();
            File.WriteAllText(plik, treść);
            return plik;
        }

        [TestMethod]
        public void TestProgramuTuringWypisującegoKolejneStany()
        {
            using var proces = uruchom("Turing.dll", zapiszProgram("qABq\nqBRq\n"), "qAAC");
            string wyjście = proces.StandardOutput.ReadToEnd();
            proces.WaitForExit();
            // The trace: A under the head is rewritten to B, then B moves the head right, and this
            // repeats until the head reaches C, which has no matching line, so output ends.
            Assert.AreEqual("Program:\nqABq\nqBRq\n\nqAAC\nqBAC\nBqAC\nBqBC\nBBqC\n", wyjście);
        }

        [TestMethod]
        public void TestProgramuTuringZBłędnąLiniąProgramu()
        {
            using var proces = uruchom("Turing.dll", zapiszProgram("qAB\n"), "qAAC");
            string wyjście = proces.StandardOutput.ReadToEnd();
            string błędy = proces.StandardError.ReadToEnd();
            proces.WaitForExit();
            // The bad line fails while the program is being built, before anything is printed, so
            // only the error stream has text.
            Assert.AreEqual("", wyjście);
            StringAssert.Contains(błędy, "Linia programu musi mieć 4 znaki");
        }

        [TestMethod]
        public void TestProgramuALVAVIK()
        {
            using var proces = uruchom("ALVAVIK.dll");
            string[] oczekiwane = {
                "Maszyna Turinga", "qAAAB", "qBAAB", "Wykonano instrukcję: (q, A, B, q)", "BsAAB", "Wykonano instrukcję: (q, B, R, s)",
                "BaWAB", "Wykonano instrukcję: (s, A, W, a)", "qBWAB", "Wykonano instrukcję: (a, W, L, q)"
            };
            // Only the first ten lines are read, and finally kills the process even when an
            // assertion fails.
            try
            {
                foreach (var linia in oczekiwane)
                    Assert.AreEqual(linia, proces.StandardOutput.ReadLine());
            }
            finally
            {
                proces.Kill();
            }
        }

        [TestMethod]
        public void TestHistoriiWykonaniaProgramu()
        {
            var program = new ProgramTuring(new[] { "qABq", "qBRq" });
            var początkowy = new StanMaszyny { Taśma = "A".ToCharArray(), StanGłowicy = 'q', PołożenieGłowicy = 0 };
            var historia = ProgramTuring.Wykonaj(początkowy, program, (stary, nowy) => { });
            // Three snapshots: the start, after writing B and after moving right. Index 0 still
            // shows A because setting a cell clones the tape.
            Assert.AreEqual(3, historia.Length);
            Assert.AreEqual("A", new string(historia[0].Taśma));
            Assert.AreEqual("B", new string(historia[1].Taśma));
            Assert.AreEqual(1, historia[2].PołożenieGłowicy);
        }

        [TestMethod]
        public void TestOdrzucaniaBłędnychLiniiProgramu()
        {
            // Rejected lines: wrong length, uppercase where a state belongs, lowercase where a
            // symbol belongs, and R or L as the read symbol.
            foreach (var linia in new[] { "qAB", "qABqq", "QABq", "qaBq", "qAbq", "qABQ", "qRBq", "qLBq" })
                Assert.ThrowsException<Exception>(() => LiniaProgramu.ParsujLinię(linia), linia);
            // The two lines share state q and symbol A, so the second is refused with the message
            // Powtórzona linia.
            var wyjątek = Assert.ThrowsException<Exception>(() => new ProgramTuring(new[] { "qABq", "qACs" }));
            Assert.AreEqual("Powtórzona linia", wyjątek.Message);
        }

        [TestMethod]
        public void TestOdrzucaniaBłędnychOpisówStanu()
        {
            // A description with no lowercase letter and one with two lowercase letters both
            // throw.
            Assert.ThrowsException<Exception>(() => Turing.Program.analizujOpisStanuMaszyny("AAC"));
            Assert.ThrowsException<Exception>(() => Turing.Program.analizujOpisStanuMaszyny("qAsC"));
        }
    }
}

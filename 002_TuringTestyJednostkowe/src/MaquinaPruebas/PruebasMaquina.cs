/*
 * Unit tests for Maquina covering its default table, file round trip, the Std and Fmt table views
 * and edits, and the machine number. They also cover running the add-one machine, the tape
 * conversions and the drawing of the head cell. Each test builds its own machine on a small
 * bitmap, so no state is shared between tests.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Turing;

namespace MaquinaPruebas
{
    [TestClass]
    public class PruebasMaquina
    {
        private const string NUM_SUMA_UNO = "101011010111101010"; // 177642 en binario

        /// <summary>
        /// CreateNew resets to the one-state default that PruebaFichero checks: table (0, 0, D)|(0,
        /// 0, S) and the single name Ini.
        /// </summary>
        private static Maquina CreaMaquina()
        {
            var g = Graphics.FromImage(new Bitmap(80, 16));
            var maq = new Maquina(g);
            maq.CreateNew();
            return maq;
        }

        // la máquina que suma uno en unario: su número es 177642
        private static Maquina CreaSumaUno()
        {
            var maq = CreaMaquina();
            Assert.IsTrue(maq.Num2Tabla("177642"));
            return maq;
        }

        /// <summary>
        /// Flattens the table row by row, entries in column order, joined by |, so two tables
        /// compare as one string.
        /// </summary>
        private static string Tabla(Maquina maq) => string.Join("|", maq.tabla.SelectMany(f => f));

        [TestMethod]
        public void PruebaFichero()
        {
            var maq = CreaMaquina();
            Assert.AreEqual("(0, 0, D)|(0, 0, S)", Tabla(maq));
            CollectionAssert.AreEqual(new[] { "Ini" }, maq.nom_est);

            maq = CreaSumaUno();
            // Renaming state 1 before saving checks that names, not only the table, survive the
            // file round trip.
            maq.nom_est[1] = "Suma";
            var fich = Path.GetTempFileName();
            maq.SalvarAFichero(fich);
            var leida = CreaMaquina();
            leida.LeeDeFichero(fich);
            Assert.AreEqual(Tabla(maq), Tabla(leida));
            CollectionAssert.AreEqual(maq.nom_est, leida.nom_est);
        }

        [TestMethod]
        public void PruebaVistasYEdicionesDeLaTabla()
        {
            var maq = CreaSumaUno();
            maq.nom_est[1] = "Suma";
            CollectionAssert.AreEqual(new[] { ("0", "0 0 D", "1 1 D"), ("1", "0 1 S", "1 1 D") }, maq.NomEstadosStd().ToArray());
            // Fmt text depends on the row as well as the entry: (1, 1, D) shows as Suma> in row 0
            // but as O> in row 1.
            CollectionAssert.AreEqual(new[] { ("0", "O>", "Suma>"), ("Suma", "*S", "O>") }, maq.NomEstadosFmt().ToArray());

            // The column argument is one-based: column 1 of state 0 lands in tabla[0][0].
            Assert.IsTrue(maq.ParseEstadoStd(0, 1, "1 1 I"));
            Assert.AreEqual((1, 1, 'I'), maq.tabla[0][0]);
            // Rejected: a missing field, state 2 in a two-state machine, symbol 2, and the unknown
            // move X; none of these change the table.
            foreach (var txt in new[] { "1 I", "2 1 D", "1 2 D", "1 1 X" })
                Assert.IsFalse(maq.ParseEstadoStd(0, 1, txt), txt);

            Assert.IsTrue(maq.ParseEstadoFmt(1, 2, "O*<"));
            Assert.AreEqual((1, 0, 'I'), maq.tabla[1][1]);
            Assert.IsTrue(maq.ParseEstadoFmt(1, 1, "Suma>"));
            Assert.AreEqual((1, 0, 'D'), maq.tabla[1][0]);
            // An unknown move sign and an unknown state name are both refused.
            foreach (var txt in new[] { "Suma?", "Nada>" })
                Assert.IsFalse(maq.ParseEstadoFmt(1, 1, txt), txt);
        }

        [TestMethod]
        public void PruebaNumeroDeLaMaquina()
        {
            var maq = CreaSumaUno();
            Assert.AreEqual("(0, 0, D)|(1, 1, D)|(0, 1, S)|(1, 1, D)", Tabla(maq));
            // Encoding the decoded table gives back the number that Num2Tabla was given.
            Assert.AreEqual(177642, (int)maq.Tabla2Num());
            Assert.IsFalse(maq.Num2Tabla("31"));  // 11111: ningún movimiento
            Assert.IsFalse(maq.Num2Tabla("4"));   // salta al estado 1 de una máquina de un estado
        }

        [TestMethod]
        public void PruebaEjecucion()
        {
            var maq = CreaSumaUno();
            maq.Unario2Cinta("3");
            // The machine halts within the 100-step budget, so Ejecutar returns false; a later
            // call also returns false and iter stays at 5.
            Assert.IsFalse(maq.Ejecutar(100));
            Assert.AreEqual("4", maq.Cinta2Unario());
            Assert.AreEqual(5, maq.iter);
            Assert.IsFalse(maq.Ejecutar(1));
            Assert.AreEqual(5, maq.iter);
        }

        [TestMethod]
        public void PruebaCintas()
        {
            var maq = CreaMaquina();
            maq.Unario2Cinta("2,3 1");
            // Each number becomes a run of ones, with runs split by a single 0, one 0 before and
            // 000 after: "2,3 1" gives 0 11 0 111 0 1 000. Comma and space both separate.
            Assert.AreEqual("011011101000", string.Concat(maq.cinta));
            maq.pos = maq.cinta.Count;
            // Read back with the head past the last cell, the numbers are joined by commas
            // whatever separators were used to write them.
            Assert.AreEqual("2,3,1", maq.Cinta2Unario());
            maq.Unario2Cinta("2, 3");
            Assert.AreEqual("0110111000", string.Concat(maq.cinta));

            maq.General2Cinta("6,9;2,");
            Assert.AreEqual("10100" + "110" + "100010" + "1110" + "100" + "110" + "00", string.Concat(maq.cinta));
            maq.pos = maq.cinta.LastIndexOf(1);
            // With the head on the last 1 cell, the general text comes back exactly, separators
            // and trailing comma included.
            Assert.AreEqual("6,9;2,", maq.Cinta2General());
            maq.General2Cinta("0");     // cinta sin ninguna celda 1
            Assert.AreEqual("0", maq.Cinta2General());

            maq.UniversalU2Cinta("177642 3");
            // Both universal tapes start with the machine number's binary digits and the same
            // 110111110 block, followed by the encoded input.
            Assert.AreEqual(NUM_SUMA_UNO + "110111110" + "1110" + "00", string.Concat(maq.cinta));
            maq.UniversalG2Cinta("177642 6,9");
            Assert.AreEqual(NUM_SUMA_UNO + "110111110" + "10100" + "110" + "100010" + "00", string.Concat(maq.cinta));
        }

        [TestMethod]
        public void PruebaDibujo()
        {
            var bmp = new Bitmap(80, 16);
            using (var g = Graphics.FromImage(bmp))
            {
                var maq = new Maquina(g);
                maq.Unario2Cinta("1");
                maq.pos = 1;
                maq.Zoom(g, 1);
                maq.Dibujar(g, bmp.Width, bmp.Height);
            }
            // Pixel x 8 is yellow while x 0 and x 16 are white, which places the head cell
            // (position 1) at zoom 1 between those columns.
            Assert.AreEqual(Color.White.ToArgb(), bmp.GetPixel(0, 0).ToArgb());
            Assert.AreEqual(Color.Yellow.ToArgb(), bmp.GetPixel(8, 0).ToArgb());
            Assert.AreEqual(Color.White.ToArgb(), bmp.GetPixel(16, 0).ToArgb());
        }
    }
}

/*
 * Simulates a Turing machine over the symbols 0 and 1 on a tape that grows as needed, and draws
 * the tape in a WinForms Graphics. Maquina keeps the transition table (one row per state, with an
 * entry for reading 0 and one for reading 1), state names, the tape, the head, the current state
 * and a step count. LeeDeFichero, CreateNew or Num2Tabla must fill the table before it is listed,
 * edited or run. The *2Cinta methods encode input onto the tape and reset head, state and count.
 * Ejecutar then advances the machine, and Cinta2Unario/Cinta2General decode the tape. Tabla2Num
 * and Num2Tabla map the table to and from one integer, while CreaImagenes and Zoom build the cell
 * bitmaps that Dibujar tiles.
 */
using System;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

using Image = System.Drawing.Image;
using Point = System.Drawing.Point;

namespace Turing
{
    public static class Extensions
    {
        /// <summary>
        /// Keys are uppercase because BigInteger.ToString("X") emits uppercase hex digits.
        /// </summary>
        private static Dictionary<char, string> hex2bin =
            new Dictionary<char, string>() {
                {'0', "0000"}, {'1', "0001"}, {'2', "0010"}, {'3', "0011"}, {'4', "0100"}, {'5', "0101"}, {'6', "0110"}, {'7', "0111"},
                {'8', "1000"},{'9', "1001"}, {'A', "1010"}, {'B', "1011"}, {'C', "1100"}, {'D', "1101"}, {'E', "1110"}, {'F', "1111"}
            };
        /// <summary>
        /// Binary digits of num with leading zeros removed; 255 gives "0FF", then "000011111111",
        /// then "11111111", and zero gives "0".
        /// </summary>
        public static string ToBin(this BigInteger num)
        {
            // preserva los 0s !!!
            var sbin = string.Concat(num.ToString("X").SelectMany(c => hex2bin[c]));
            // ToString("X") can prepend a 0 digit when the top bit is set, so everything before
            // the first '1' is dropped.
            var ini  = sbin.IndexOf('1');
            if (ini >= 0) return sbin.Substring(ini);
            return "0";
        }
    }

    public class Maquina
    {
        /// <summary>
        /// Side in pixels of an unzoomed cell bitmap.
        /// </summary>
        private static int TAM_IMG = 8;
        
        // tabla transiciones -> unario/general
        public List<(int est, int esc, char mov)[]> tabla; // (i/d, int estado -1 -> stop, 0/1 escribir, D, I o S)
        
        // cinta -> unario/general
        public List<int> cinta;
        public int pos; //cabeza lectura/escritura

        public int est; // estado actual
        /// <summary>
        /// Steps taken by Ejecutar; the loaders and the *2Cinta methods set it back to 0.
        /// </summary>
        public int iter;

        /// <summary>
        /// Display names indexed like tabla; NomEstadosFmt and ParseEstadoFmt refer to destination
        /// states by these names.
        /// </summary>
        public List<string> nom_est;

        /// <summary>
        /// Ejecutar increments it each time it inserts a cell on the left, and Dibujar uses it to
        /// offset where drawing starts.
        /// </summary>
        private int pini; // Posición inicial de la banda (para estimar el tamaño de la banda)
        /// <summary>
        /// Zoomed cell images: index 0/1 for the symbol, plus 2 when the head is on that cell.
        /// </summary>
        private System.Drawing.Bitmap[] imgs;
        private System.Drawing.Bitmap[] imgs_orig;

        /// <summary>
        /// Tape code for each input character, filled by General2Cinta and inverted by
        /// Cinta2General: '0' is [0], '1' is [1,0], and any other character is two or more ones
        /// then a 0.
        /// </summary>
        public Dictionary<char, int[]> dic = new Dictionary<char, int[]>();

        /// <summary>
        /// The tape starts as two blank cells; tabla stays null until a loader runs.
        /// </summary>
        public Maquina(Graphics g)
        {
            // banda
            cinta = new List<int>();
            cinta.AddRange(new int[] { 0, 0 });
            pos = 0;
            est = 0;
            iter = 0;
            pini = 0;
            // imagenes
            CreaImagenes(g);
        }

        /// <summary>
        /// One row per state with each entry shown as "dest write move", e.g. "3 1 D".
        /// </summary>
        public IEnumerable<(string snom, string c0, string c1)> NomEstadosStd()
        {
            for (int s = 0; s < tabla.Count; s++)
            {
                var fila = tabla[s];
                yield return (
                    s.ToString(),
                    $"{fila[0].est} {fila[0].esc} {fila[0].mov}",
                    $"{fila[1].est} {fila[1].esc} {fila[1].mov}"
                );
            }
        }

        /// <summary>
        /// Move letter to arrow for display; FECSI is the inverse used when parsing.
        /// </summary>
        private static Dictionary<char, char> FECS = new Dictionary<char, char>() { { 'D', '>' }, { 'I', '<' }, { 'S', 'S' } };
        private static Dictionary<char, char> FECSI = FECS.ToDictionary(vp => vp.Value, vp => vp.Key);
        /// <summary>
        /// Compact listing: destination name, or "O" when the entry loops to its own state, then
        /// "*" when the written symbol differs from the one read, then the arrow; a halt to another
        /// state omits the name. For example, state 2 reading 1 with (2,0,'D') shows "O*&gt;".
        /// </summary>
        public IEnumerable<(string snom, string c0, string c1)> NomEstadosFmt()
        {
            // nom_est may be shorter than tabla, so a row without a name falls back to its index.
            int n = nom_est.Count;
            var scol = new string[2];
            for (int s = 0; s < tabla.Count; s++)
            {
                var snom = s < n ? nom_est[s] : s.ToString();
                for (int ic = 0; ic < 2; ic++)
                {
                    var ins = tabla[s][ic];
                    if (ins.est == s)
                        scol[ic] = $"{BUCS[ic]}{(ins.esc == ic? "" : "*")}{FECS[ins.mov]}";
                    else
                    if (ins.mov != 'S')
                        scol[ic] = $"{nom_est[ins.est]}{(ins.esc == ic? "" : "*")}{FECS[ins.mov]}";
                    else
                        scol[ic] = $"{(ins.esc == ic? "" : "*")}{FECS[ins.mov]}";
                }
                yield return (snom, scol[0], scol[1]);
            }
        }

        /// <summary>
        /// Column 0 renames the state; columns 1 and 2 set the entry for reading 0 or 1. The text
        /// is read by position: last char is the move, the char three from the end is the written
        /// digit, and everything before the last four chars is the destination. For example, "12 1
        /// D" has n=6, mov 'D', txt[3]='1' and destination "12".
        /// </summary>
        public bool ParseEstadoStd(int fil, int col, string txt)
        {
            if (txt == null || txt.Length == 0) return false;

            if (col == 0)
            {
                nom_est[fil] = txt;
                return true;
            }
            var n = txt.Length;
            if (n < 5) return false;
            char mov = char.ToUpper(txt[n - 1]);
            switch (mov)
            {
            case 'D':
            case 'I':
            case 'S':
                int esc = txt[n-3]-'0';
                if (esc < 0 || esc > 1) return false;
                if (!int.TryParse(txt.Substring(0, n - 4), out int est_dest)) return false;
                if (est_dest < 0 || est_dest >= tabla.Count) return false;
                tabla[fil][col-1] = (est_dest, esc, mov);
                return true;
            default:
                return false;
            }
        }

        /// <summary>
        /// Parses the compact form of NomEstadosFmt. "*" means the other symbol is written, so
        /// column 2 (reading 1) with "*" writes 0. For example, in row 3, "O*&lt;" gives (3,
        /// 1-(col-1), 'I').
        /// </summary>
        public bool ParseEstadoFmt(int fil, int col, string txt)
        {
            if (txt == null || txt.Length == 0) return false;

            if (col == 0)
            {
                nom_est[fil] = txt;
                return true;
            }
            var n = txt.Length;
            if (n == 0) return false;
            char mov = char.ToUpper(txt[n - 1]);
            if (!FECSI.ContainsKey(mov)) return false;
            mov = FECSI[mov];
            int ic, idest;
            if (txt.Contains('*'))
            {
                ic    = 1 - (col-1);
                // The name is the text before "*" and the arrow, or before the arrow alone below.
                idest = txt[0] == 'O'? fil : nom_est.IndexOf(txt.Substring(0, n - 2));
            }
            else
            {
                ic    = (col-1);
                idest = txt[0] == 'O'? fil : nom_est.IndexOf(txt.Substring(0, n - 1));
            }
            // A halt whose name does not resolve, such as a bare "S", goes to state 0.
            if (idest < 0 && mov == 'S') idest = 0;
            if (idest < 0) return false;
            tabla[fil][col-1] = (idest, ic, mov);
            return true;
        }

        /// <summary>
        /// File cell format: decimal destination, one written digit, move letter; "121D" gives (12,
        /// 1, 'D').
        /// </summary>
        private (int est, int esc, char mov) txt2ins(string txt)
        {
            var n = txt.Length;
            return (int.Parse(txt.Substring(0, n - 2)), txt[n-2]-'0', txt[n-1]);
        }

        /// <summary>
        /// The file holds lines "e0|e1" up to an empty line or one starting with "-"; lines after
        /// the first "-" are state names, and missing names become indices. The tape and head are
        /// left as they are.
        /// </summary>
        public void LeeDeFichero(string nomfich)
        {
            tabla = File.ReadAllLines(nomfich).TakeWhile(lin => lin.Length > 0 && !lin.StartsWith("-")).Select(lin => (from txt in lin.Split('|') select txt2ins(txt)).ToArray()).ToList();
            nom_est = (from lin in File.ReadAllLines(nomfich).SkipWhile(lin => !lin.StartsWith("-")).Skip(1) select lin).ToList();
            for (int i = nom_est.Count;i < tabla.Count; i++) nom_est.Add($"{i}");
            est = 0;
            iter = 0;
        }

        /// <summary>
        /// One state named "Ini": reading 0 writes 0, moves right and stays in state 0; reading 1
        /// writes 0 and halts.
        /// </summary>
        public void CreateNew()
        {
            if (tabla == null)
            {
                tabla = new List<(int est, int esc, char mov)[]>();
                nom_est = new List<string>();
            }
            else
            {
                tabla.Clear();
                nom_est.Clear();
            }

            tabla.Add(new (int, int, char)[] { (0, 0, 'D'), (0, 0, 'S') });
            nom_est.Add("Ini");
            est = 0;
            iter = 0;
        }

        /// <summary>
        /// Writes the layout that LeeDeFichero reads back.
        /// </summary>
        public void SalvarAFichero(string nomfich)
        {
            File.WriteAllLines(nomfich, tabla.Select(f => $"{f[0].est}{f[0].esc}{f[0].mov}|{f[1].est}{f[1].esc}{f[1].mov}").Append("-").Concat(nom_est));
        }

        /// <summary>
        /// Self-loop marker for both columns, matched by the 'O' test in ParseEstadoFmt.
        /// </summary>
        private static string[] BUCS = new string[] { "O", "O" };

        /// <summary>
        /// Each number n becomes n ones and a 0, after a leading 0 when clearing; "2,3" gives 0 1 1
        /// 0 1 1 1 0, then two blanks. With clear false it appends to what is already on the tape.
        /// The head returns to cell 0.
        /// </summary>
        public void Unario2Cinta(string txt, bool clear = true)
        {
            if (clear)
            {
                cinta.Clear();
                cinta.Add(0);
            }
            foreach (var n in (from s in txt.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries) select int.Parse(s)))
            {
                for (int i = 0; i < n; i++) cinta.Add(1);
                cinta.Add(0);
            }
            cinta.Add(0);
            cinta.Add(0);
            pos = 0;
            est = 0;
            iter = 0;
            pini = 0;
        }

        /// <summary>
        /// Runs of digits are read as decimal numbers and written bit by bit (0 as "0", 1 as "10").
        /// Every other character, spaces included, gets the next unused code of k ones and a 0,
        /// with k starting at 2 in order of first appearance. "5;" gives 10 0 10 then 110.
        /// </summary>
        public void General2Cinta(string txt, bool clear = true)
        {
            if (clear)
            {
                cinta.Clear();
            }
            // crea dic
            dic.Clear();
            dic['0'] = new int[1];
            dic['1'] = new int[2];
            dic['1'][0] = 1;
            int ndic = dic.Values.Max(v => v.Length) ;
            // ya se puede crear la banda
            string bignum = "";
            foreach (var c in txt)
            {
                if (char.IsDigit(c)) bignum += c;
                else
                {
                    if (bignum != "")
                    {
                        var sbin = BigInteger.Parse(bignum).ToBin();
                        foreach (var c2 in sbin) cinta.AddRange(dic[c2]);
                        bignum = "";
                    }
                    if (!dic.ContainsKey(c))
                        dic[c] = Enumerable.Repeat(1, ndic++).Append(0).ToArray();
                    cinta.AddRange(dic[c]);
                }
            }
            if (bignum != "")
            {
                var sbin = BigInteger.Parse(bignum).ToBin();
                foreach (var c2 in sbin) cinta.AddRange(dic[c2]);
            }
            cinta.Add(0);
            cinta.Add(0);
            pos = 0;
            est = 0;
            iter = 0;
            pini = 0;
        }

        /// <summary>
        /// Writes the machine number in binary, then a fixed separator bit pattern, then the
        /// remaining tokens in unary without the leading 0.
        /// </summary>
        public void UniversalU2Cinta(string txt)
        {
            // txt ~ nmaq x,a,b,anm
            var txt_U = txt.Split(new char[] { ' ', ',' });
            var snum = BigInteger.Parse(txt_U[0]).ToBin();
            // ya se puede crear la cinta
            cinta.Clear();
            cinta.AddRange((from ch in snum + "110111110" select ch - '0'));
            Unario2Cinta(string.Join(" ", txt_U.Skip(1)), false);
        }

        /// <summary>
        /// Like UniversalU2Cinta, but the data after the separator uses the General2Cinta coding.
        /// </summary>
        public void UniversalG2Cinta(string txt)
        {
            // txt ~ nmaq x,a,b,anm
            var txt_U = txt.Split(new char[] { ' ', ',' });
            var snum = BigInteger.Parse(txt_U[0]).ToBin();
            // ya se puede crear la cinta
            cinta.Clear();
            cinta.AddRange((from ch in snum + "110111110" select ch - '0'));
            General2Cinta(string.Join(" ", txt_U.Skip(1)), false);
        }

        /// <summary>
        /// Lengths of the runs of ones left of the head, comma separated; tape 0 1 1 0 1 0 with pos
        /// 5 gives "2,1".
        /// </summary>
        public string Cinta2Unario()
        {
            var l = new List<int>();
            int n = 0;
            for (int i = 0; i < pos; i++)
            {
                if (cinta[i] == 1) n++; else if (n > 0) { l.Add(n); n = 0; }
            }
            if (n > 0) l.Add(n);
            return string.Join(",", from k in l select k.ToString());
        }

        /// <summary>
        /// Inverts General2Cinta starting at the first 1: a run of 0 or 1 ones ended by a 0 is a
        /// bit of the current number, and a longer run closes that number and emits the character
        /// whose code has that many ones. For example, 10 0 10 110 reads bits 1,0,1 and gives "5"
        /// followed by that character. It reads cells up to and including pos.
        /// </summary>
        public string Cinta2General()
        {
            var d = dic.ToDictionary(kv => kv.Value.Length-1, kv => kv.Key);   // d[n] ~ "01100..n..011"
            string txt = "";
            int n = 0;
            BigInteger bignum = 0;
            bool haynum = false;
            int i = Math.Max(cinta.IndexOf(1), 0) - 1;
            while (i < pos)
            {
                i++;
                if (cinta[i] == 1) n++;
                else
                {
                    if (n < 2)
                    {
                        haynum = true;
                        bignum <<= 1;
                        bignum += n;
                    }
                    else
                    {
                        if (haynum) { txt += bignum.ToString(); bignum = 0; haynum = false; }
                        txt += d[n].ToString();
                    }
                    n = 0;
                }
            }
            // A final run not closed by a 0 is still counted.
            if (haynum && n < 2) { bignum <<= 1; bignum += n; }
            if (haynum) txt += bignum.ToString();
            if (n >= 2) txt += d[n].ToString();
            return txt;
        }

        #region Tabla
        // bin(0) = 0
        // bin(1) = 10
        // bin(D) = 110
        // bin(I) = 1110
        // bin(S) = 11110

        private static Dictionary<char, string> TRAD_TAB = new Dictionary<char, string>() {{'0', "0"}, {'1', "10"}, {'D', "110"}, {'I', "1110"}, {'S', "11110"}};

        /// <summary>
        /// Bit string of one entry: destination bits, each mapped through TRAD_TAB (left out for
        /// state 0), then the written symbol, then the move code. (2,1,'D') gives "100" + "10" +
        /// "110".
        /// </summary>
        private string ins2str((int est, int esc, char mov) ins)
        {
            string s = TRAD_TAB[ins.mov];
                   s = TRAD_TAB[(char)('0' + ins.esc)] + s;

            if (ins.est == 0) return s;
            else return string.Concat(Convert.ToString(ins.est, 2).Select((char d) => TRAD_TAB[d])) + s;
        }

        /// <summary>
        /// Joins every entry except state 0 reading 0, row by row, as one binary number. Every move
        /// code ends in "110", so the shift by 3 drops that tail of the last entry.
        /// </summary>
        public BigInteger Tabla2Num()
        {
            var str = string.Concat(tabla.
                          SelectMany(est => est.
                              Select(ins => ins)).
                                      Skip(1).
                                          Select((ins) => ins2str(ins)));
            BigInteger num = 0;
            foreach (var c in str) { num <<= 1; if (c == '1') num += 1; }
            return num>>3;
        }

        private (int est, int esc, char mov) vec2ins(int[] dat, int i0, int i1)
        {
            var n = i1 - i0 + 1;
            if (n == 1) return (0, 0, "DIS"[dat[i1] - 2]);
            if (n == 2) return (0, dat[i1 - 1], "DIS"[dat[i1] - 2]);
            int est = 0;
            for (int i = i0; i < i1 - 1; i++) est = 2 * est + dat[i];
            return (est, dat[i1 - 1], "DIS"[dat[i1] - 2]);
        }

        /// <summary>
        /// Reverses Tabla2Num: the leading "110" stands for the omitted first entry and the
        /// trailing "11" restores the dropped tail. "6" gives runs [2,2,2], which is three
        /// (0,0,'D') entries plus a padding halt, two rows in all. Returns false and leaves the
        /// table untouched on bad input.
        /// </summary>
        public bool Num2Tabla(string snum)
        {
            var dat = ("110" + BigInteger.Parse(snum).ToBin() + "11").Split('0').Select((c) => c.Length).ToArray();
            int n = dat.Length;
            // Runs over 4 match no move, and the last run must end an entry.
            if (dat.Max() > 4 || dat[n - 1] < 2) return false;

            var ltab = new List<(int est, int esc, char mov)>();
            int ini = 0;
            for (int i = 0; i < n; i++)
            {
                if (dat[i] > 1)
                {
                    ltab.Add(vec2ins(dat, ini, i));
                    ini = i + 1;
                }
            }
            // An odd count leaves a row with one entry, so a halt fills it.
            if (ltab.Count % 2 != 0) ltab.Add((0, 0, 'S'));

            n = ltab.Count / 2;
            if (ltab.Any((x) => x.est >= n)) return false;

            tabla.Clear();
            nom_est.Clear();
            for(int j = 0;j < ltab.Count; j+=2) 
            {
                tabla.Add(new (int est, int esc, char mov)[]{ltab[j], ltab[j+1]});
                nom_est.Add($"{j/2}");
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Runs up to n steps and returns false once halted, or at once if already halted. Each
        /// step writes, moves left on 'I' and right otherwise (even on 'S'), grows the tape at
        /// either edge, and then marks 'S' as halted with est -1.
        /// </summary>
        public bool Ejecutar(int n)
        {
            if (est == -1) return false;
            for(int i = 0;i < n; i++) 
            {
                iter++;
                var o = tabla[est][cinta[pos]];
                est = o.est;
                cinta[pos] = o.esc;
                pos += (o.mov == 'I'? -1 : 1);
                if (pos < 0) {
                    // Growing on the left shifts every cell, so the head stays at 0 and pini
                    // records the shift.
                    cinta.Insert(0, 0);
                    pos=0;
                    pini++;
                }
                if (pos >= cinta.Count) 
                {
                    cinta.Add(0);
                    cinta.Add(0);
                }
                if (o.mov == 'S')
                {
                    est = -1;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Tiles cells in rows that wrap before the right edge and stops once past ly. The local
        /// pos is cells per row, so with sz 8, lx 100 and pini 5 it is 12, and drawing starts at x
        /// = 8*7 = 56.
        /// </summary>
        public void Dibujar(Graphics g, int lx, int ly)
        {
            int sz  = TAM_IMG * zoom;
            int pos = lx / sz;
            int x   = sz * ((pos - pini % pos) % pos); // posición de dibujo
            int px  = 0;                          // posición actual en la cinta
            int y   = 0;
            foreach (var c in cinta)
            {
                g.DrawImage(imgs[c + (px == this.pos ? 2 : 0)], x, y);
                x += sz;
                if (x >= lx - sz)
                {
                    x = 0; y += sz;
                    if (y > ly) return;
                }
                px++;
            }
        }

        private int zoom = 1;

        /// <summary>
        /// Rebuilds the four images scaled by nearest neighbour so cells stay sharp, disposing any
        /// earlier ones.
        /// </summary>
        public void Zoom(Graphics g, int zoom)
        {
            this.zoom = zoom;            
            int sz = zoom * TAM_IMG;
            for (int i = 0; i < 4; i++)
            {
                if (imgs[i] != null) imgs[i].Dispose();
                imgs[i] = new Bitmap(sz, sz, g);
                using (Graphics Gr = Graphics.FromImage(imgs[i]))
                {
                    Gr.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.None;
                    Gr.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                    Gr.DrawImage(imgs_orig[i], new System.Drawing.Rectangle(0, 0, sz, sz), new System.Drawing.Rectangle(0, 0, TAM_IMG, TAM_IMG), GraphicsUnit.Pixel);
                }
            }
        }

        /// <summary>
        /// Draws the four base cells (white or yellow background with a dot for 0 and a filled
        /// square for 1), then lets Zoom build imgs from them.
        /// </summary>
        private void CreaImagenes(Graphics g)
        {
            imgs_orig = new Bitmap[4];
            // celda 0
            imgs_orig[0] = new Bitmap(TAM_IMG, TAM_IMG, g);
            using (Graphics Gr = Graphics.FromImage(imgs_orig[0]))
            {
                Gr.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.None;
                Gr.Clear(Color.White);
                Gr.FillRectangle(Brushes.Silver, TAM_IMG / 2 - 1, TAM_IMG / 2 - 1, 2, 2);
            }
            // celda 1
            imgs_orig[1] = new Bitmap(TAM_IMG, TAM_IMG, g);
            using (Graphics Gr = Graphics.FromImage(imgs_orig[1]))
            {
                Gr.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.None;
                Gr.Clear(Color.White);
                Gr.FillRectangle(Brushes.Blue, 1, 1, TAM_IMG - 2, TAM_IMG - 2);
            }
            // celda 0 con cabeza
            imgs_orig[2] = new Bitmap(TAM_IMG, TAM_IMG, g);
            using (Graphics Gr = Graphics.FromImage(imgs_orig[2]))
            {
                Gr.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.None;
                Gr.Clear(Color.Yellow);
                Gr.FillRectangle(Brushes.DarkRed, TAM_IMG / 2 - 1, TAM_IMG / 2 - 1, 2, 2);
            }
            // celda 1 con cabeza
            imgs_orig[3] = new Bitmap(TAM_IMG, TAM_IMG, g);
            using (Graphics Gr = Graphics.FromImage(imgs_orig[3]))
            {
                Gr.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.None;
                Gr.Clear(Color.Yellow);
                Gr.FillRectangle(Brushes.Red, 1, 1, TAM_IMG - 2, TAM_IMG - 2);
            }

            imgs = new Bitmap[4];
            Zoom(g, zoom);
        }
    }
}

/*
 * Command-line runner that loads a machine from the file named by the first argument and writes
 * the second argument to its tape as unary input. It runs the machine to a halt, then prints the
 * state table, the machine number, the unary result and the step count. It also draws the tape
 * onto the same bitmap whose Graphics the machine was built with and saves it as cinta.png.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using Turing;

namespace MaquinaEjemplo
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("Uso: MaquinaEjemplo <fichero de la máquina> <entrada en unario, p. ej. 3>");
                return;
            }
            using (var bmp = new Bitmap(512, 128))
            using (var g = Graphics.FromImage(bmp))
            {
                var maq = new Maquina(g);
                maq.LeeDeFichero(args[0]);
                maq.Unario2Cinta(args[1]);
                // Stepping one at a time stops as soon as Ejecutar returns false; nothing here
                // caps the step count, so a machine that never halts keeps this loop running.
                while (maq.Ejecutar(1)) { }

                foreach (var (snom, c0, c1) in maq.NomEstadosFmt())
                    Console.WriteLine($"{snom}\t{c0}\t{c1}");
                Console.WriteLine($"Número de la máquina: {maq.Tabla2Num()}");
                Console.WriteLine($"Resultado: {maq.Cinta2Unario()}");
                Console.WriteLine($"Pasos: {maq.iter}");

                // dibuja la cinta, con la cabeza en amarillo
                g.Clear(Color.White);
                maq.Zoom(g, 4);
                maq.Dibujar(g, bmp.Width, bmp.Height);
                bmp.Save("cinta.png", ImageFormat.Png);
                Console.WriteLine("Cinta guardada en cinta.png");
            }
        }
    }
}

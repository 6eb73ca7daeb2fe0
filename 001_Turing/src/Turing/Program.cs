/*
 * Command-line runner that reads program lines from the file named by the first argument. It
 * parses the second argument as a tape in which one lowercase letter gives both the head state and
 * its position. It prints the program and the start description, then runs the program with
 * ProgramTuring.Wykonaj, printing every later state through the callback. Any exception ends the
 * run with only its message on standard error.
 */
using System;
using System.IO;
using System.Linq;
using Turing.Model;

namespace Turing
{
    class Program
    {
        public static (char[] taśma, char stanGłowicy, int położenieGłowicy) analizujOpisStanuMaszyny(string opis)
        {
            int liczbaStanów = opis.Count(char.IsLower);
            if (liczbaStanów == 0)
                throw new Exception("Opis stanu maszyny nie zawiera stanu głowicy (małej litery)");
            if (liczbaStanów > 1)
                throw new Exception("Opis stanu maszyny może zawierać tylko jeden stan głowicy (małą literę)");
            int położenieGłowicy = opis.IndexOf(opis.First(char.IsLower));
            // The letter's index becomes the head position over the tape with the letter removed,
            // e.g. "BqAC" gives tape BAC, state q, position 1, so the head is on A.
            return (opis.Remove(położenieGłowicy, 1).ToCharArray(), opis[położenieGłowicy], położenieGłowicy);
        }

        public static string pobierzŁańcuchOznaczającyStanMaszyny((char[] taśma, char stanGłowicy, int położenieGłowicy) stanMaszyny)
        {
            // Inverse of analizujOpisStanuMaszyny: putting the state letter back at the head
            // position rebuilds strings such as BqAC.
            return new string(stanMaszyny.taśma).Insert(stanMaszyny.położenieGłowicy, stanMaszyny.stanGłowicy.ToString());
        }

        static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("Użycie: Turing <plik z programem> <opis stanu maszyny, np. qAAC>");
                return;
            }
            try
            {
                ProgramTuring program = new ProgramTuring(File.ReadAllLines(args[0]));
                var opis = analizujOpisStanuMaszyny(args[1]);
                StanMaszyny stanMaszyny = new StanMaszyny { Taśma = opis.taśma, StanGłowicy = opis.stanGłowicy, PołożenieGłowicy = opis.położenieGłowicy };
                Console.WriteLine(program);
                Console.WriteLine(pobierzŁańcuchOznaczającyStanMaszyny(opis));
                // Only the new snapshot is printed, since the start description was already
                // written just above.
                ProgramTuring.Wykonaj(stanMaszyny, program, (stary, nowy) =>
                    Console.WriteLine(pobierzŁańcuchOznaczającyStanMaszyny((nowy.Taśma, nowy.StanGłowicy, nowy.PołożenieGłowicy))));
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Błąd: " + ex.Message);
            }
        }
    }
}

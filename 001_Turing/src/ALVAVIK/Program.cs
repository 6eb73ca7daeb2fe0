/*
 * Runs the machine's built-in program from the console, printing the tape after every step and
 * each warning as it is recorded. Both handlers are attached before WykonajProgram starts, so the
 * initial state is printed too. Only the validation checks made before the first step surface here
 * as exceptions. Errors raised during steps are turned into warnings instead. "OK." is printed on
 * every path.
 */
using System;
using System.Linq;
using Turing.Model;
namespace ALVAVIK
{
    class Program
    {
        static void wyświetlStan(object sender, Turing.Model.Maszyna.StateChangedEventArgs e)
        {
            Console.WriteLine(e.OpisStanu);
            if (e.OstatniaInstrukcja != null)
                Console.WriteLine("Wykonano instrukcję: " + e.OstatniaInstrukcja);
        }
        static void wyświetlOstatnieOstrzeżenie(object sender, EventArgs e)
        {
            // Last() is valid here because the event is raised right after the warning is
            // appended. The cast assumes the sender is a Maszyna.
            string ostatnieOstrzeżenie = (sender as Maszyna).Ostrzeżenia.Last();
            Console.WriteLine("Ostrzeżenie: " + ostatnieOstrzeżenie);
        }
        static void Main(string[] args)
        {
            try
            {
                Console.WriteLine("Maszyna Turinga");
                Maszyna maszyna = new Maszyna();
                maszyna.StateChanged += wyświetlStan;
                maszyna.DodaneOstrzeżenie += wyświetlOstatnieOstrzeżenie;
                maszyna.WykonajProgram();
            }
            catch (ProgramNieJestPoprawnyException)
            {
                // This and the next handler are reached only from the checks made before the first
                // step.
                Console.WriteLine("Program nie jest poprawny");
            }
            catch (StanGłowicyNieJestPoprawnyException)
            {
                Console.WriteLine("Stan maszyny nie jest poprawny");
            }
            catch (TuringException)
            {
                Console.Error.WriteLine("Inny błąd związany z działaniem maszyny Turingi");
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Inny błąd: " + ex.Message);
            }
            Console.WriteLine("OK.");
        }
    }
}

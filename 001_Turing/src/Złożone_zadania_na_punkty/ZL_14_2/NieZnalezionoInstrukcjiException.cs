/*
 * Raised when no rule matches the current state and symbol, ending the run.
 */
namespace Turing;
class NieZnalezionoInstrukcjiException : TuringException
{
    public NieZnalezionoInstrukcjiException() : base() { }
}

/*
 * Raised when an L or R move would take the head off the tape.
 */
namespace Turing;
class WyjściePozaTaśmęException : TuringException
{
    public WyjściePozaTaśmęException() : base() { }
}

/*
 * Exception type that adds nothing to Exception.
 */
using System;

namespace Turing.Model
{
    class TuringException : Exception { }
}

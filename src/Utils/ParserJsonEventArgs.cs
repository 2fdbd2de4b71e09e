/*
 * EventArgs that carries one ParserJson to handlers, set once in the constructor.
 */
using System;
namespace FenneMex.Utils
{
    public class ParserJsonEventArgs : EventArgs
    {
        public ParserJson ParserJson { get; }

        public ParserJsonEventArgs(ParserJson parserJson)
        {
            this.ParserJson = parserJson;
        }
    }

}

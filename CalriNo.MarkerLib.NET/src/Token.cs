/*
 * Pairs a token kind with an untyped value; each getter casts the value to the type the caller
 * expects, so asking for the wrong kind throws InvalidCastException.
 */
using System;
using System.Collections.Generic;

namespace CalriNo.MarkerLib.NET
{

    class Token
    {
        private readonly TokenType type;
        private readonly System.Object value;


        public Token(TokenType type, System.Object value)
        {
            this.type = type;
            this.value = value;
        }

        public TokenType getTokenType()
        {
            return type;
        }

        public System.Object getValue()
        {
            return value;
        }

        public string getString()
        {
            return (string)value;
        }

        public int getInt()
        {
            return (int)value;
        }

        /// <summary>
        /// Returns Float values directly and falls back to unboxing an int, so an Int token of 3
        /// reads as 3.0.
        /// </summary>
        public float getFloat()
        {
            try
            {
                return (float)value;
            }
            catch (System.Exception)
            {
                return (int)value;
            }

        }

        public Token[] getArray()
        {
            return (Token[])value;
        }

        public Dictionary<string, Token> getDictionary()
        {
            return (Dictionary<string, Token>)value;
        }

    }
}

/*
 * Internal enum of token kinds, whose members take implicit values 0 (Name) through 10 (Comment)
 * in declaration order.
 */
using System;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// tokentypes
    /// </summary>
    internal enum TokenType 
    { 
        Name, 
        Int, 
        Float, 
        String, 
        Reference, 
        Array, 
        Dictionary, 
        Operator, 
        Close, 
        DSC_Comment, 
        Comment 
    };
}

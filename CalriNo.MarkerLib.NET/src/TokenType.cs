/*
 * Token kinds for a tokenizer; PSReference and PdfReference are aliases sharing Reference's value.
 */
namespace CalriNo.MarkerLib.NET
{
	internal enum TokenType : int
	{
		Name = 0,
		Int = 1,
		Float = 2,
		String = 3,
		Reference = 4,
		Array = 5,
		Dictionary = 6,
		Operator = 7,
		Close = 8,
		DSC_Comment = 9,
		Comment = 10,
		PSReference = Reference, PdfReference = Reference,
	}
}

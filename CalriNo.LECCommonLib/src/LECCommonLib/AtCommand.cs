/*
 * Builds a controller command as an opcode plus a list of 16-bit words, and turns it into the byte
 * layout that is sent. Each constructor fills Parameters in order: 32-bit arguments become two
 * words, low word first, and byte pairs are packed into one word. The string-array constructor
 * picks an encoding for each text argument from the opcode and the argument's position. The list
 * constructor adds a distance after each point of a draw list. ToBytes writes the opcode and then
 * each word into a buffer of CommandSize bytes, and the static tables give the expected and
 * minimum argument counts per opcode.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;
using CalriNo.LECDefinitions;

namespace CalriNo.LECCommonLib
{
	/// <summary>
	/// Summary description for AtCommand.
	/// </summary>
	[ComVisible( false )]
	public class AtCommand
	{
		/// <summary>
		/// The parameterless constructor leaves this default opcode in place until Opcode is set.
		/// </summary>
		private LECOpcodes		m_enumOpcode = LECOpcodes.JumpAbs;
		/// <summary>
		/// Every element must be a boxed Int16, because ToBytes unboxes each entry as Int16 and
		/// throws InvalidCastException for any other type.
		/// </summary>
		private ArrayList		m_lstParameters = new ArrayList( );

		//--------------------------------------------------------------------------------
		public AtCommand( )
		{
		}

		//--------------------------------------------------------------------------------
		public AtCommand( LECOpcodes pusOpcode )
		{
			this.Opcode = pusOpcode;
		}

		//--------------------------------------------------------------------------------
		public AtCommand( LECOpcodes pusOpcode, Int16 psParam1 )
		{
			this.Opcode = pusOpcode;
			this.Parameters.Add( psParam1 );
		}

		//--------------------------------------------------------------------------------
		public AtCommand( LECOpcodes pusOpcode, int piParam1 )
		{
			this.Opcode = pusOpcode;
			// Splits the int into two words, low first, keeping the bit pattern. For example,
			// 0x12345678 becomes 0x5678 and then 0x1234, and -1 becomes two words of 0xFFFF (-1).
			Int16 sValue = (Int16)( piParam1 & 0xFFFF );
			this.Parameters.Add( sValue );
			sValue = (Int16)( ( piParam1 & 0xffff0000 ) >> 16 );
			this.Parameters.Add( sValue );
		}

		//--------------------------------------------------------------------------------
		public AtCommand( LECOpcodes pusOpcode, Int16 psParam1, Int16 psParam2 )
		{
			this.Opcode = pusOpcode;
			this.Parameters.Add( psParam1 );
			this.Parameters.Add( psParam2 );
		}

		//--------------------------------------------------------------------------------
		public AtCommand( LECOpcodes pusOpcode, Int16 psParam1, int piParam2 )
		{
			this.Opcode = pusOpcode;
			this.Parameters.Add( psParam1 );
			Int16 sValue = (Int16)( piParam2 & 0xFFFF );
			this.Parameters.Add( sValue );
			sValue = (Int16)( ( piParam2 & 0xffff0000 ) >> 16 );
			this.Parameters.Add( sValue );
		}

		//--------------------------------------------------------------------------------
		public AtCommand( LECOpcodes pusOpcode, Int16 psParam1, Int16 psParam2, Int16 psParam3 )
		{
			this.Opcode = pusOpcode;
			this.Parameters.Add( psParam1 );
			this.Parameters.Add( psParam2 );
			this.Parameters.Add( psParam3 );
		}

		//--------------------------------------------------------------------------------
		public AtCommand( LECOpcodes pusOpcode, Int16 psParam1, Int16 psParam2, int piParam3 )
		{
			this.Opcode = pusOpcode;
			this.Parameters.Add( psParam1 );
			this.Parameters.Add( psParam2 );
			Int16 sValue = (Int16)( piParam3 & 0xFFFF );
			this.Parameters.Add( sValue );
			sValue = (Int16)( ( piParam3 & 0xffff0000 ) >> 16 );
			this.Parameters.Add( sValue );
		}

		//--------------------------------------------------------------------------------
		public AtCommand( LECOpcodes pusOpcode, Int16 psParam1, Int16 psParam2, int piParam3, int piParam4  )
		{
			this.Opcode = pusOpcode;
			this.Parameters.Add( psParam1 );
			this.Parameters.Add( psParam2 );
			Int16 sValue = (Int16)( piParam3 & 0xFFFF );
			this.Parameters.Add( sValue );
			sValue = (Int16)( ( piParam3 & 0xffff0000 ) >> 16 );
			this.Parameters.Add( sValue );
			sValue = (Int16)( piParam4 & 0xFFFF );
			this.Parameters.Add( sValue );
			sValue = (Int16)( ( piParam4 & 0xffff0000 ) >> 16 );
			this.Parameters.Add( sValue );
		}

		//--------------------------------------------------------------------------------
		public AtCommand( LECOpcodes pusOpcode, Int16 psParam1, Int16 psParam2, Int16 psParam3, int piParam4, int piParam5 )
		{
			this.Opcode = pusOpcode;
			this.Parameters.Add( psParam1 );
			this.Parameters.Add( psParam2 );
			this.Parameters.Add( psParam3 );
			Int16 sValue = (Int16)( piParam4 & 0xFFFF );
			this.Parameters.Add( sValue );
			sValue = (Int16)( ( piParam4 & 0xffff0000 ) >> 16 );
			this.Parameters.Add( sValue );
			sValue = (Int16)( piParam5 & 0xFFFF );
			this.Parameters.Add( sValue );
			sValue = (Int16)( ( piParam5 & 0xffff0000 ) >> 16 );
			this.Parameters.Add( sValue );
		}

		//--------------------------------------------------------------------------------
		public AtCommand( LECOpcodes pusOpcode, Int16 psParam1, int piParam2, int piParam3
									   )
		{
			this.Opcode = pusOpcode;
			this.Parameters.Add( psParam1 );
			Int16 sValue = (Int16)( piParam2 & 0xFFFF );
			this.Parameters.Add( sValue );
			sValue = (Int16)( ( piParam2 & 0xffff0000 ) >> 16 );
			this.Parameters.Add( sValue );
			sValue = (Int16)( piParam3 & 0xFFFF );
			this.Parameters.Add( sValue );
			sValue = (Int16)( ( piParam3 & 0xffff0000 ) >> 16 );
			this.Parameters.Add( sValue );
		}

		//--------------------------------------------------------------------------------
		public AtCommand( LECOpcodes pusOpcode, Int16 psParam1, UInt32 piParam2 )
		{
			this.Opcode = pusOpcode;
			this.Parameters.Add( psParam1 );
			Int16 sValue = (Int16)( piParam2 & 0xFFFF );
			this.Parameters.Add( sValue );
			sValue = (Int16)( ( piParam2 & 0xffff0000 ) >> 16 );
			this.Parameters.Add( sValue );
		}

		//--------------------------------------------------------------------------------
		public AtCommand( LECOpcodes pusOpcode, Int16 psParam1, UInt32 piParam2, UInt32 piParam3 )
		{
			this.Opcode = pusOpcode;
			this.Parameters.Add( psParam1 );
			Int16 sValue = (Int16)( piParam2 & 0xFFFF );
			this.Parameters.Add( sValue );
			sValue = (Int16)( ( piParam2 & 0xffff0000 ) >> 16 );
			this.Parameters.Add( sValue );
			sValue = (Int16)( piParam3 & 0xFFFF );
			this.Parameters.Add( sValue );
			sValue = (Int16)( ( piParam3 & 0xffff0000 ) >> 16 );
			this.Parameters.Add( sValue );
		}

		//--------------------------------------------------------------------------------
		public AtCommand( LECOpcodes pusOpcode, Int16 psParam1, Int16 psParam2, Int16 psParam3, Int16 psParam4 )
		{
			this.Opcode = pusOpcode;
			this.Parameters.Add( psParam1 );
			this.Parameters.Add( psParam2 );
			this.Parameters.Add( psParam3 );
			this.Parameters.Add( psParam4 );
		}

		//--------------------------------------------------------------------------------
		public AtCommand( LECOpcodes pusOpcode, Int16 psParam1, Int16 psParam2, Int16 psParam3, Int16 psParam4,
						  Int16 psParam5 )
		{
			this.Opcode = pusOpcode;
			this.Parameters.Add( psParam1 );
			this.Parameters.Add( psParam2 );
			this.Parameters.Add( psParam3 );
			this.Parameters.Add( psParam4 );
			this.Parameters.Add( psParam5 );
		}

		//--------------------------------------------------------------------------------
		public AtCommand( LECOpcodes pusOpcode, Int16 psParam1, Int16 psParam2, Int16 psParam3, int piParam4 )
		{
			this.Opcode = pusOpcode;
			this.Parameters.Add( psParam1 );
			this.Parameters.Add( psParam2 );
			this.Parameters.Add( psParam3 );
			Int16 sValue = (Int16)( piParam4 & 0xffff );
			this.Parameters.Add( sValue );
			sValue = (Int16)( ( piParam4 & 0xffff0000 ) >> 16 );
			this.Parameters.Add( sValue );
		}

		//--------------------------------------------------------------------------------
		public AtCommand( LECOpcodes pusOpcode, byte pbParam1, byte pbParam2, int piParam3, int piParam4 )
		{
			this.Opcode = pusOpcode;
			// Packs the first byte into the high half and the second into the low half, so 0x12
			// and 0x34 give 0x1234. For 0x80 and 0x01 the result is -32768 + 1, which is the bit
			// pattern 0x8001.
			Int16 sValue = (Int16)( pbParam1 << 8 );
			sValue += pbParam2;
			this.Parameters.Add( sValue );
			sValue = (Int16)( piParam3 & 0xffff );
			this.Parameters.Add( sValue );
			sValue = (Int16)( ( piParam3 & 0xffff0000 ) >> 16 );
			this.Parameters.Add( sValue );
			sValue = (Int16)( piParam4 & 0xffff );
			this.Parameters.Add( sValue );
			sValue = (Int16)( ( piParam4 & 0xffff0000 ) >> 16 );
			this.Parameters.Add( sValue );
		}

		//--------------------------------------------------------------------------------
		public AtCommand( LECOpcodes pusOpcode, String[ ] plstParams )
		{
			this.Opcode = pusOpcode;

			// These hold the first half of a WaitForIO toggle pair between loop passes, because
			// two text arguments become a single word.
			bool			bWaitStart = false;
			Byte			bLowPortionWait = 0;

			// This counts the source strings, not the words produced. The type tests below depend
			// on it, so each string's position decides its encoding.
			int				iParamCount = 0;
			foreach( String sParam in plstParams )
			{
				// Calculate what type of data the parameter is..
				bool	bIsUint64 = ( pusOpcode == LECOpcodes.SetLaserModeConfig );
				bIsUint64 |= ( pusOpcode == LECOpcodes.SetGalvoDACConfig );
				bIsUint64 |= ( pusOpcode == LECOpcodes.SetServoConfig );
				bool 	bIsFixedPoint = ( pusOpcode == LECOpcodes.SetMotfCalFactor );
				bool 	bIsFloat = ( pusOpcode == LECOpcodes.SetTransform );
				// These strings are parsed as unsigned 32-bit values and always produce two words.
				// For example, SetLaserPulse at positions 1 and 2, or WaitForIO at positions 2 and
				// 3.
				bool	bIsUint16 = ( ( pusOpcode == LECOpcodes.LaserOn ) || ( pusOpcode == LECOpcodes.LongDelay ) || ( pusOpcode == LECOpcodes.SetLaserPowerChangeDelay ) ||
																			 ( ( pusOpcode == LECOpcodes.ApplicationEvent ) && ( iParamCount == 1 ) ) || ( ( pusOpcode == LECOpcodes.SetLaserPulse ) && ( ( iParamCount == 1 ) ||  ( iParamCount == 2 ) ) ) ||
																			 ( ( pusOpcode == LECOpcodes.SetLaserStandby ) && ( ( iParamCount == 1 ) ||  ( iParamCount == 2 ) ) ) || ( ( pusOpcode == LECOpcodes.WaitForIO ) && ( ( iParamCount == 2 ) || ( iParamCount == 3 ) ) ) );
				// WaitForMotfCount at any position, and SetCorrectionTable only at position 1,
				// become two words, low first.
				bool	bIsUint32 = ( ( pusOpcode == LECOpcodes.WaitForMotfCount ) || ( ( pusOpcode == LECOpcodes.SetCorrectionTable ) && ( iParamCount == 1 ) ) );
				bool	bIsInt16 = ( false );
				// Marks signed single-word arguments only at certain positions. For example,
				// JumpAbs and MarkAbs at positions 0 to 2, ApplicationEvent and SetLaserFPK only
				// at position 0, and SetOffset at every position.
				switch( pusOpcode )
				{
				case LECOpcodes.JumpAbs:
				case LECOpcodes.MarkAbs:
				case LECOpcodes.SetOffset:
				case LECOpcodes.SetPMFieldOffset:
				case LECOpcodes.SetLaserOnDelay:
				case LECOpcodes.ApplicationEvent:
				case LECOpcodes.SetLaserFPK:
				case LECOpcodes.MotfResetJump:
					if	( ( ( ( pusOpcode == LECOpcodes.JumpAbs     ) ||
							  ( pusOpcode == LECOpcodes.MarkAbs      ) ) &&
							( ( iParamCount == 0 ) || ( iParamCount == 1 ) || ( iParamCount == 2 ) ) ) ||
						  ( ( pusOpcode == LECOpcodes.SetOffset ) ) ||
						  ( ( pusOpcode == LECOpcodes.SetPMFieldOffset ) ) ||
						  ( ( pusOpcode == LECOpcodes.SetLaserOnDelay ) ) ||
						  ( ( pusOpcode == LECOpcodes.ApplicationEvent ) && ( iParamCount == 0 ) ) ||
						  ( ( pusOpcode == LECOpcodes.SetLaserFPK ) && ( iParamCount == 0 ) ) ||
						  ( ( pusOpcode == LECOpcodes.MotfResetJump ) && ( ( iParamCount == 0 ) || ( iParamCount == 1 ) || ( iParamCount == 2 ) ) ) )
						bIsInt16 = true;
					break;
				}
				// The first two WaitForIO strings are the toggle pair. Positions 2 and 3 then fall
				// to the 16-bit branch above.
				bool	bIsToggleParameter = ( ( pusOpcode == LECOpcodes.WaitForIO ) && ( ( iParamCount == 0 ) || ( iParamCount == 1 ) ) );

				// Add the parameter..
				if( bIsUint64 )
				{
					// Each hex string becomes one word. For example, "1A2B" gives 0x1A2B, and
					// "FFFF" gives -1.
					Int16	shValue = Convert.ToInt16( sParam, 16 );
					Parameters.Add( shValue );
				}
				else if( bIsToggleParameter )
				{
					// The first string is kept as the low byte and the second supplies the high
					// byte. For example, "3" then "5" give (5 << 8) + 3 = 0x0503, added as one
					// word.
					if( bWaitStart == false )
					{
						bWaitStart = true;
						bLowPortionWait = Convert.ToByte( sParam );
					}
					else
					{
						bWaitStart = false;
						Int16		shParam = Convert.ToByte( sParam );
						shParam = (Int16)( ( shParam << 8 ) + bLowPortionWait );
						Parameters.Add( shParam );
					}
				}
				else if( bIsFloat )
				{
					// Before the first float, a zero word is added. Each float then becomes two
					// words, built from the bytes BitConverter returns. On a little-endian machine
					// 1.0f (bits 0x3F800000) gives 0x0000 and then 0x3F80.
					float fParam = Convert.ToSingle( sParam );
					Int16 sValue = 0;
					if( iParamCount == 0 )
						Parameters.Add( sValue ); // reserved

					byte[ ] bDecoded = BitConverter.GetBytes( fParam );
					sValue  = (Int16)( bDecoded[ 0 ] + ( bDecoded[ 1 ] << 8 ) );
					Parameters.Add( sValue );
					sValue  = (Int16)( bDecoded[ 2 ] + ( bDecoded[ 3 ] << 8 ) );
					Parameters.Add( sValue );
				}
				else if( bIsFixedPoint )
				{
					// 16.16 fixed point..
					int iFixed = (int)( Convert.ToDouble( sParam ) * 65536d );
					// The (int) cast truncates the scaled value toward zero. For example, "1.5"
					// times 65536 gives 98304 = 0x00018000, so the low word is 0x8000 (-32768) and
					// the high word is 0x0001.
					Int16 lsShort = (Int16)( iFixed & 0xffff );
					Parameters.Add( lsShort );
					lsShort = (Int16)( ( iFixed & 0xffff0000 ) >> 16 );
					Parameters.Add( lsShort );
				}
				else if( bIsUint32 )
				{
					// The text is parsed as a signed int and split low word first. Text that does
					// not fit an int throws OverflowException.
					int Param = Convert.ToInt32( sParam );
					Int16 lsShort = (Int16)( Param & 0xffff );
					Parameters.Add( lsShort );
					lsShort = (Int16)( ( Param & 0xffff0000 ) >> 16 );
					Parameters.Add( lsShort );
				}
				else if( bIsUint16 )
				{
					// Although the flag says 16-bit, the value is parsed as UInt32 and always
					// gives two words. For example, "70000" (0x11170) gives 0x1170 and then
					// 0x0001.
					UInt32 uiParam = Convert.ToUInt32( sParam );
					Int16 lsShort = (Int16)( uiParam & 0xffff );
					Parameters.Add( lsShort );
					lsShort = (Int16)( ( uiParam & 0xffff0000 ) >> 16 );
					Parameters.Add( lsShort );
				}
				else if( bIsInt16 )
				{
					Int16 Param = Convert.ToInt16( sParam );
					if( pusOpcode == LECOpcodes.SetActiveCorrectionTable )
					{
						if( Param <= 1 )
							Param = 0;
						else if( Param <= 4 )
							Param--;
					}
					Parameters.Add( Param );
				}
				else
				{
					// "true" and "false" in any letter case give 1 and 0. Other text must parse as
					// 0 to 65535 and is stored as the same bit pattern, so "65535" becomes -1.
					Int16 Param = 0;
					if( sParam.ToLower() == "true" )
						Param = ( 1 );
					else if( sParam.ToLower() == "false" )
						Param = ( 0 );
					else
						Param = (Int16)Convert.ToUInt16( sParam );
					// For SetActiveCorrectionTable, values up to 1 become 0, and 2 to 4 are
					// lowered by one (so 3 becomes 2). Larger values pass through unchanged.
					if( pusOpcode == LECOpcodes.SetActiveCorrectionTable )
					{
						if( Param <= 1 )
							Param = 0;
						else if( Param <= 4 )
							Param--;
					}
					Parameters.Add( Param );
				}

				// The count goes up for every string, including each half of a toggle pair, so the
				// positions match the caller's argument order.
				iParamCount++;
			}
		}

		//--------------------------------------------------------------------------------
		public AtCommand( LECOpcodes pusOpcode, ArrayList plstParams )
		{
			this.Opcode = pusOpcode;

			// Declare util variables..
			Int16	o_shX1 = 0;
			// X1 and Y1 hold the point being read and X2 and Y2 hold the previous complete point.
			// The first word added below is the vector count, the item count divided by two, so 7
			// items give 3.
			Int16	o_shX2 = 0;

			Int16	o_shY1 = 0;
			Int16	o_shY2 = 0;

			// Declare variables for this command..
			Parameters.Add( (Int16)( ( plstParams.Count / 2 ) & 0xFFFF ) ); // vector count

			// Now we help the special case with output drawlist. We want to be able to send
			//	it something like
			//	Desired Param:	#Vectors X(1) Y(1) X(2) Y(2) X(3) Y(3) X(4) etc.
			//	It produce:		#Vectors X(1) Y(1) D(1) X(2) Y(2) D(2) X(3) Y(3) D(3) etc.
			//		Where D(1) = 0 and D(x) = sqrt( (X(x) - X(x-1))^2 + (Y(x) - Y(x-1))^2 ) as two words
			int		iParamCount = 0;
			// Each item must be a string, because the foreach casts every element and throws
			// InvalidCastException otherwise.
			foreach( String sParam in plstParams )
			{
				// Only OutputDrawList treats odd positions (1, 3, 5…) as Y values followed by a
				// distance. For any other opcode every item is added as a plain signed word after
				// the count.
				bool	bUseRelative = ( ( pusOpcode == LECOpcodes.OutputDrawList ) && ( ( iParamCount + 1 ) % 2 == 0 ) );
				if( bUseRelative == true )
				{
					o_shY1	= Convert.ToInt16( sParam );
					Parameters.Add( o_shY1 );

					// Calculate the distance..
					Int16	shDistance = 0;
					// The first point has no predecessor, so it gets a distance of zero, written
					// as two words.
					if( iParamCount == 1 )
					{
						// This is the first one written..
						Parameters.Add( shDistance ); // Distance low
						Parameters.Add( shDistance ); // Distance high
					}
					else
					{
						// General case, move the algorithm from the FPGA back a step..
						UInt32	uiDistance = Convert.ToUInt32( Math.Round( Math.Sqrt( Math.Pow( (double)( o_shX1 - o_shX2 ), 2d ) + Math.Pow( (double)( o_shY1 - o_shY2 ), 2d ) ) ) );
						// The distance to the previous point is rounded with Math.Round's default
						// to-even rule. For example, (0,0) to (3,4) gives 5, stored as words 5 and
						// 0.
						shDistance = (Int16)( uiDistance & 0xffff );
						Parameters.Add( shDistance );
						shDistance = (Int16)( ( uiDistance & 0xffff0000 ) >> 16 );
						Parameters.Add( shDistance );
					}

					// Move back a point..
					o_shX2 = o_shX1;
					// The previous point is updated only after a Y, so the next distance always
					// uses the last complete X,Y pair.
					o_shY2 = o_shY1;
				}
				else
				{
					// The X is kept until its matching Y arrives, which then computes the
					// distance.
					o_shX1	= Convert.ToInt16( sParam );
					Parameters.Add( o_shX1 );
				}

				iParamCount++;
			}
		}

		//--------------------------------------------------------------------------------
		public AtCommand( LECOpcodes pusOpcode, short[ ] listBuffer, int numShorts )
		{
			// Copies the first numShorts entries as they are. A numShorts larger than the buffer
			// throws IndexOutOfRangeException.
			this.Opcode = pusOpcode;
			for( int i = 0; i < numShorts; i++ )
				this.Parameters.Add( listBuffer[ i ] );
		}

		//--------------------------------------------------------------------------------
		/// <summary>
		/// Public variable for the opcode
		/// </summary>
		public LECOpcodes Opcode
		{
			get { return( m_enumOpcode ); }
			set { m_enumOpcode = value; }
		}

		//--------------------------------------------------------------------------------
		/// <summary>
		/// Public access for the ArrayList containing parameters
		/// </summary>
		public System.Collections.ArrayList Parameters
		{
			// The setter replaces the whole list. Any list assigned here must hold only Int16
			// values for ToBytes to work.
			get { return( m_lstParameters ); }
			set { m_lstParameters = value; }
		}

		//--------------------------------------------------------------------------------
		/// <summary>
		/// Public access for the total command size
		/// </summary>
		public int CommandSize
		{
			get
			{
				// Draw lists and wobble commands have variable length: 2 bytes of opcode plus 2
				// per word. For example, a draw list of 2 points has 1 + 2 × 3 = 7 words, giving
				// 16 bytes. Every other opcode takes its size from fpgacontrol.PackageSize.
				if( ( Opcode == LECOpcodes.OutputDrawList ) || ( Opcode == LECOpcodes.SetWobble ) )
				{
					// Special case..
					int			iSize = 2 + ( this.Parameters.Count * 2 );
					return( iSize );
				}
				else
					return( fpgacontrol.PackageSize( Opcode ) );
			}
		}

		//--------------------------------------------------------------------------------
		/// <summary>
		/// Returns this command as an array of Bytes
		/// </summary>
		public byte[ ] ToBytes( )
		{
			// The buffer size comes from CommandSize, so the opcode plus the parameter words must
			// fit in it, or Array.Copy throws ArgumentException.
			int				iSize = CommandSize;
			byte[ ]			bCommand = new byte[ iSize ];

			// Copy the Opcode, and later the parameters, into place
			byte[ ]			bOpcode	= BitConverter.GetBytes( (Int16)m_enumOpcode );
			int				iPosition = 0;
			Array.Copy( bOpcode, 0, bCommand, iPosition, bOpcode.Length );
			iPosition += bOpcode.Length;

			// Now the parameters..
			foreach( Int16 sValue in m_lstParameters )
			{
				byte [ ] bValue = BitConverter.GetBytes( sValue );
				Array.Copy( bValue, 0, bCommand, iPosition, bValue.Length );
				iPosition += bValue.Length;
			}

			// Now the padding..
			if( iPosition < iSize )
			{
				// Any bytes the words do not fill are left as zero up to CommandSize.
				byte[ ]		bempty = new byte[iSize-iPosition];
				Array.Copy( bempty, 0, bCommand, iPosition, bempty.Length );
				iPosition += bempty.Length;
			}

			return( bCommand );
		}

		//--------------------------------------------------------------------------------
		public static uint ParameterCount( LECOpcodes penumOpcode )
		{
			// Gives the number of arguments each opcode expects, counted as the caller supplies
			// them, not as stored words. Opcodes not listed return 0.
			switch( penumOpcode )
			{
				// Opcodes with only 1 parameter
				case LECOpcodes.SetPolyDelay:
				case LECOpcodes.SetVariPolyDelayFlag:
				case LECOpcodes.SetJumpDelay:
				case LECOpcodes.SetMarkDelay:
				case LECOpcodes.SetPen:
				case LECOpcodes.JobMarker:
				case LECOpcodes.SetLaserPower:
				case LECOpcodes.SetLaserOffDelay:
				case LECOpcodes.EnableWobble:
				case LECOpcodes.SetMotfMode:
				case LECOpcodes.SetMotfDirection:
				case LECOpcodes.EnableMotf:
				case LECOpcodes.SetActiveCorrectionTable:
				case LECOpcodes.SetFIFOCounter:
				case LECOpcodes.SetLaserModeConfig:
				case LECOpcodes.SetLaserTiming:
				case LECOpcodes.SetLaserModDelay:
				case LECOpcodes.SetEnableLaser:
				case LECOpcodes.SetLaserEnableDelay:
				case LECOpcodes.SetLaserEnableTimeout:
				case LECOpcodes.SetGalvoDACConfig:
				case LECOpcodes.SetLaserPipelineDelay:
				case LECOpcodes.SetMicrovectorDelay:
				case LECOpcodes.SetServoConfig:
				case LECOpcodes.SetPMFieldOrientation:
				case LECOpcodes.TransformEnable:
				case LECOpcodes.SetLaserOnDelay:
				case LECOpcodes.LaserOn:
				case LECOpcodes.LongDelay:
				case LECOpcodes.SetLaserPowerChangeDelay:
				case LECOpcodes.SetMotfCalFactor:
				case LECOpcodes.WaitForMotfCount:
					return( 1 );

				// Opcodes with 2 parameters
				case LECOpcodes.SetVariJumpDelay:
				case LECOpcodes.SetWobble:
				case LECOpcodes.WriteAnalog:
				case LECOpcodes.WriteDigital:
				case LECOpcodes.SetMarkSpeed:
				case LECOpcodes.SetJumpSpeed:
				case LECOpcodes.SetLaserFPK:
				case LECOpcodes.ApplicationEvent:
				case LECOpcodes.SetCorrectionTable:
					return( 2 );

				// Opcodes with 3 parameters
				case LECOpcodes.SetRaster:
				case LECOpcodes.SetPMFieldOffset:
				case LECOpcodes.JumpAbs:
				case LECOpcodes.MarkAbs:
				case LECOpcodes.SetLaserPulse:
				case LECOpcodes.SetLaserStandby:
				case LECOpcodes.SetOffset:
					return( 3 );

				// Opcodes with 4 parameters
				case LECOpcodes.MotfResetJump:
				case LECOpcodes.SetRasterLine:
				case LECOpcodes.WaitForIO:
				case LECOpcodes.SetTransform:
					return( 4 );

				default:
					return( 0 );
			}
		}

		//--------------------------------------------------------------------------------
		public static uint ParameterMinCount( LECOpcodes penumOpcode )
		{
			// SetMarkSpeed and SetJumpSpeed accept 1 of their 2 arguments, and the offset and
			// absolute jump/mark opcodes accept 2 of 3. Every other opcode needs its full
			// ParameterCount.
			switch( penumOpcode )
			{
				// Special case..
				case LECOpcodes.SetMarkSpeed:
				case LECOpcodes.SetJumpSpeed:
					// Opcodes with 1 parameter MIN
					return( 1 );

				case LECOpcodes.SetOffset:
				case LECOpcodes.SetPMFieldOffset:
				case LECOpcodes.JumpAbs:
				case LECOpcodes.MarkAbs:
					// Opcodes with 2 parameters MIN
					return( 2 );

			}
			return( ParameterCount( penumOpcode ) );
		}

	}
}

/*
 * Encodes controller commands as fixed-size byte packets and converts opcode identifiers into the
 * LECOpcodes set. The identifiers can be raw application numbers, WinLaseOpcodes members or text
 * names. Each builder allocates a zero-filled array and writes the LECOpcodes value as a 16-bit
 * word at offset 0. It then copies each argument, narrowed to 16 or 32 bits, to a fixed offset;
 * bytes it does not write stay zero as padding. PackageSize returns the same lengths the builders
 * allocate, so a packet's size can be found from its opcode alone. The conversion methods share no
 * state, and each falls back to UnknownOpcode for anything it does not list.
 */
using System;
using System.Text;
using LaseOpcodes = CalriNo.LECCommonLib.WinLaseOpcodes;

namespace CalriNo.LECCommonLib
{
	/// <summary>
	/// Holds only static members and caches nothing between calls, so every builder returns a fresh
	/// array that belongs to the caller.
	/// </summary>
	public sealed class fpgacontrol
	{
		#region Class Methods

		/// <summary>
		/// Builds a 16-byte packet: opcode at 0–1, X, Y and Z as signed 16-bit values at 2, 4 and
		/// 6, ALength as unsigned 32-bit at 8–11 and ADelay as signed 16-bit at 12–13; bytes 14–15
		/// stay zero.
		/// </summary>
		public static Byte[] Jump_Abs(int AX, int AY, int AZ, int ALength, int ADelay)
		{
			// A new Byte array starts all zero, which supplies every padding byte without explicit
			// writes.
			Byte[] bytes = new Byte[16];
			Byte[] tmp;

			// BitConverter writes in the host's byte order, so on a little-endian host the low
			// byte of the opcode lands at index 0 and the high byte at index 1.
			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.JumpAbs));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			// In an unchecked context the Int16 cast keeps only the low 16 bits, so out-of-range
			// coordinates wrap instead of failing: 40000 is sent as -25536 and 70000 as 4464.
			tmp = BitConverter.GetBytes((Int16)AX);
			Array.Copy(tmp, 0, bytes, 2, tmp.Length);
			tmp = BitConverter.GetBytes((Int16)AY);
			Array.Copy(tmp, 0, bytes, 4, tmp.Length);
			tmp = BitConverter.GetBytes((Int16)AZ);
			Array.Copy(tmp, 0, bytes, 6, tmp.Length);
			// In an unchecked context the UInt32 cast keeps the bit pattern of a negative length,
			// so -1 goes out as 4294967295.
			tmp = BitConverter.GetBytes((UInt32)ALength);
			Array.Copy(tmp, 0, bytes, 8, tmp.Length);
			tmp = BitConverter.GetBytes((Int16)ADelay);
			Array.Copy(tmp, 0, bytes, 12, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Builds an 8-byte packet: AStepPeriod at 2–3 and AStepSize at 4–5, both unsigned 16-bit,
		/// with bytes 6–7 zero; a negative period wraps, so -1 is sent as 65535.
		/// </summary>
		public static Byte[] Set_Jump_Speed(int AStepPeriod, int AStepSize)
		{
			Byte[] bytes = new Byte[8];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.SetJumpSpeed));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((UInt16)AStepPeriod);
			Array.Copy(tmp, 0, bytes, 2, tmp.Length);
			tmp = BitConverter.GetBytes((UInt16)AStepSize);
			Array.Copy(tmp, 0, bytes, 4, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Lays out its fields exactly as Jump_Abs does, including the zero bytes 14–15; only the
		/// opcode word at offset 0 differs.
		/// </summary>
		public static Byte[] Mark_Abs(int AX, int AY, int AZ, int ALength, int ADelay)
		{
			Byte[] bytes = new Byte[16];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.MarkAbs));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((Int16)AX);
			Array.Copy(tmp, 0, bytes, 2, tmp.Length);
			tmp = BitConverter.GetBytes((Int16)AY);
			Array.Copy(tmp, 0, bytes, 4, tmp.Length);
			tmp = BitConverter.GetBytes((Int16)AZ);
			Array.Copy(tmp, 0, bytes, 6, tmp.Length);
			tmp = BitConverter.GetBytes((UInt32)ALength);
			Array.Copy(tmp, 0, bytes, 8, tmp.Length);
			tmp = BitConverter.GetBytes((Int16)ADelay);
			Array.Copy(tmp, 0, bytes, 12, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Uses the same 8-byte layout as Set_Jump_Speed under the SetMarkSpeed opcode: period at
		/// 2–3, step size at 4–5.
		/// </summary>
		public static Byte[] Set_Mark_Speed(int AStepPeriod, int AStepSize)
		{
			Byte[] bytes = new Byte[8];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.SetMarkSpeed));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((UInt16)AStepPeriod);
			Array.Copy(tmp, 0, bytes, 2, tmp.Length);
			tmp = BitConverter.GetBytes((UInt16)AStepSize);
			Array.Copy(tmp, 0, bytes, 4, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Builds an 8-byte packet with the duration as an unsigned 32-bit value at 4–7; bytes 2–3
		/// stay zero, as in the other builders whose only argument is 32 bits wide.
		/// </summary>
		public static Byte[] Laser_On(int ADuration)
		{
			Byte[] bytes = new Byte[8];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.LaserOn));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			// An int argument can reach the upper half of the UInt32 range only through negative
			// values, so -1 yields 4294967295.
			tmp = BitConverter.GetBytes((UInt32)ADuration);
			Array.Copy(tmp, 0, bytes, 4, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Returns a 4-byte packet that carries only the opcode, with bytes 2–3 zero.
		/// </summary>
		public static Byte[] Laser_Signal_On()
		{
			Byte[] bytes = new Byte[4];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.LaserSignalOn));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Has the same bare 4-byte form as Laser_Signal_On, with the off opcode.
		/// </summary>
		public static Byte[] Laser_Signal_Off()
		{
			Byte[] bytes = new Byte[4];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.LaserSignalOff));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Builds a 4-byte packet with the delay as unsigned 16-bit at 2–3, so values wrap modulo
		/// 65536: 70000 is sent as 4464.
		/// </summary>
		public static Byte[] Set_Laser_On_Delay(int ADuration)
		{
			Byte[] bytes = new Byte[4];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.SetLaserOnDelay));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((UInt16)ADuration);
			Array.Copy(tmp, 0, bytes, 2, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Mirrors Set_Laser_On_Delay with the off-delay opcode and the same 16-bit wrapping.
		/// </summary>
		public static Byte[] Set_Laser_Off_Delay(int ADuration)
		{
			Byte[] bytes = new Byte[4];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.SetLaserOffDelay));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((UInt16)ADuration);
			Array.Copy(tmp, 0, bytes, 2, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Builds a 4-byte packet with AValue as unsigned 16 bits at offset 2; bits above 15 are
		/// dropped.
		/// </summary>
		public static Byte[] Set_Laser_Timing(int AValue)
		{
			Byte[] bytes = new Byte[4];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.SetLaserTiming));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((UInt16)AValue);
			Array.Copy(tmp, 0, bytes, 2, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Builds a 12-byte packet: laser number as signed 16-bit at 2–3, then pulse width at 4–7
		/// and period at 8–11, both unsigned 32-bit. Nothing relates width to period; both go out
		/// as given.
		/// </summary>
		public static Byte[] Set_Laser_Pulse(int ALaserNum, int APulseWidth, int APeriod)
		{
			Byte[] bytes = new Byte[12];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.SetLaserPulse));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((Int16)ALaserNum);
			Array.Copy(tmp, 0, bytes, 2, tmp.Length);
			tmp = BitConverter.GetBytes((UInt32)APulseWidth);
			Array.Copy(tmp, 0, bytes, 4, tmp.Length);
			tmp = BitConverter.GetBytes((UInt32)APeriod);
			Array.Copy(tmp, 0, bytes, 8, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Builds a 4-byte packet with AValue as unsigned 16-bit at offset 2, so 65536 wraps to 0
		/// and 65537 to 1.
		/// </summary>
		public static Byte[] Set_Laser_Power(int AValue)
		{
			Byte[] bytes = new Byte[4];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.SetLaserPower));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((UInt16)AValue);
			Array.Copy(tmp, 0, bytes, 2, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Builds an 8-byte packet whose delay fills a 32-bit field at 4–7, so any value from 0 to
		/// Int32.MaxValue fits without the 16-bit wrap of the nearby delay setters.
		/// </summary>
		public static Byte[] Set_Laser_Power_Change_Delay(int ADelay)
		{
			Byte[] bytes = new Byte[8];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.SetLaserPowerChangeDelay));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((UInt32)ADelay);
			Array.Copy(tmp, 0, bytes, 4, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Builds an 8-byte packet: ADelay at 2–3 and ALength at 4–5 as unsigned 16-bit, in
		/// parameter order, with bytes 6–7 zero.
		/// </summary>
		public static Byte[] Set_Laser_FPK(int ADelay, int ALength)
		{
			Byte[] bytes = new Byte[8];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.SetLaserFPK));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((UInt16)ADelay);
			Array.Copy(tmp, 0, bytes, 2, tmp.Length);
			tmp = BitConverter.GetBytes((UInt16)ALength);
			Array.Copy(tmp, 0, bytes, 4, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Uses the same 12-byte layout as Set_Laser_Pulse under the SetLaserStandby opcode: laser
		/// number at 2–3, width at 4–7, period at 8–11.
		/// </summary>
		public static Byte[] Set_Laser_Standby(int ALaserNum, int APulseWidth, int APeriod)
		{
			Byte[] bytes = new Byte[12];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.SetLaserStandby));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((Int16)ALaserNum);
			Array.Copy(tmp, 0, bytes, 2, tmp.Length);
			tmp = BitConverter.GetBytes((UInt32)APulseWidth);
			Array.Copy(tmp, 0, bytes, 4, tmp.Length);
			tmp = BitConverter.GetBytes((UInt32)APeriod);
			Array.Copy(tmp, 0, bytes, 8, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Builds a 4-byte packet with ADelay as unsigned 16 bits at offset 2.
		/// </summary>
		public static Byte[] Set_Laser_Enable_Delay(int ADelay)
		{
			Byte[] bytes = new Byte[4];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.SetLaserEnableDelay));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((UInt16)ADelay);
			Array.Copy(tmp, 0, bytes, 2, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Builds a 4-byte packet with ATimeout as unsigned 16 bits at offset 2; 65536 wraps to 0.
		/// </summary>
		public static Byte[] Set_Laser_Enable_Timeout(int ATimeout)
		{
			Byte[] bytes = new Byte[4];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.SetLaserEnableTimeout));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((UInt16)ATimeout);
			Array.Copy(tmp, 0, bytes, 2, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Builds a 4-byte packet with ADelay as unsigned 16 bits at offset 2.
		/// </summary>
		public static Byte[] Set_Laser_Mod_Delay(int ADelay)
		{
			Byte[] bytes = new Byte[4];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.SetLaserModDelay));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((UInt16)ADelay);
			Array.Copy(tmp, 0, bytes, 2, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Builds a 4-byte packet holding the low 16 bits of AConfig at offset 2; any higher bits
		/// are discarded.
		/// </summary>
		public static Byte[] Set_Laser_Mode_Config(int AConfig)
		{
			Byte[] bytes = new Byte[4];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.SetLaserModeConfig));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((UInt16)AConfig);
			Array.Copy(tmp, 0, bytes, 2, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Builds a 4-byte packet with ADelay as unsigned 16 bits at offset 2.
		/// </summary>
		public static Byte[] Set_Laser_Pipeline_Delay(int ADelay)
		{
			Byte[] bytes = new Byte[4];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.SetLaserPipelineDelay));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((UInt16)ADelay);
			Array.Copy(tmp, 0, bytes, 2, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Builds a 516-byte packet: the opcode at 0–1, followed directly by exactly 257 16-bit
		/// table entries.
		/// </summary>
		public static Byte[] Set_Wobble(Int16[] wobbleArray)
		{
			// Any other length returns null instead of a packet, so callers must check the result.
			// A null array throws NullReferenceException here, because Length is read before
			// anything else.
			if (wobbleArray.Length != 257)
			{
				return null;
			}

			// The size is (257 * 2) + 2 = 516: 514 bytes of entries plus the 2-byte opcode.
			// PackageSize gives the same figure for SetWobble.
			Byte[] bytes = new Byte[(257 * 2) + 2];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.SetWobble));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			// index starts right after the opcode and advances by 2 per entry, so entry i lands at
			// 2 + 2i; the last entry, i = 256, fills bytes 514–515 exactly.
			int index = 2;

			for (int i = 0; i < 257; i++)
			{
				// The Int16-to-UInt16 cast keeps the bit pattern, so -1 is written as 0xFFFF and
				// -32768 as 0x8000.
				tmp = BitConverter.GetBytes((UInt16)wobbleArray[i]);
				Array.Copy(tmp, 0, bytes, index, tmp.Length);
				index += 2;
			}

			return bytes;
		}

		/// <summary>
		/// Builds a 4-byte packet with AState as unsigned 16-bit at offset 2; nothing restricts it
		/// to 0 or 1.
		/// </summary>
		public static Byte[] Enable_Wobble(int AState)
		{
			Byte[] bytes = new Byte[4];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.EnableWobble));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((UInt16)AState);
			Array.Copy(tmp, 0, bytes, 2, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Builds an 8-byte packet: port at 2–3 and value at 4–5, both unsigned 16-bit, with bytes
		/// 6–7 zero.
		/// </summary>
		public static Byte[] Write_Analog(int APortNum, int AValue)
		{
			Byte[] bytes = new Byte[8];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.WriteAnalog));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((UInt16)APortNum);
			Array.Copy(tmp, 0, bytes, 2, tmp.Length);
			tmp = BitConverter.GetBytes((UInt16)AValue);
			Array.Copy(tmp, 0, bytes, 4, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Uses the same 8-byte layout as Write_Analog: port at 2–3, value at 4–5.
		/// </summary>
		public static Byte[] Write_Digital(int APortNum, int AValue)
		{
			Byte[] bytes = new Byte[8];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.WriteDigital));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((UInt16)APortNum);
			Array.Copy(tmp, 0, bytes, 2, tmp.Length);
			tmp = BitConverter.GetBytes((UInt16)AValue);
			Array.Copy(tmp, 0, bytes, 4, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Builds a 12-byte packet in which port and polarity share the word at 2–3 as one byte
		/// each. The timeout at 4–7 and the debounce period at 8–11 follow, both unsigned 32-bit.
		/// </summary>
		public static Byte[] Wait_For_IO(int ALevelPolarity, int APortNum, int ATimeout, int ADebouncePeriod)
		{
			Byte[] bytes = new Byte[12];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.WaitForIO));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			// The Byte cast keeps the low 8 bits, so port 300 becomes 44, and the high byte of the
			// resulting Int16 is always zero.
			tmp = BitConverter.GetBytes((Int16)((Byte)APortNum));
			Array.Copy(tmp, 0, bytes, 2, tmp.Length);
			// This 2-byte copy starts at offset 3 and overwrites the zero high byte of the port
			// word. Its own zero high byte lands at 4, where the timeout later overwrites it. On a
			// little-endian host, port 5 with polarity 1 leaves bytes 2–3 as 05 01.
			tmp = BitConverter.GetBytes((Int16)((Byte)ALevelPolarity));
			Array.Copy(tmp, 0, bytes, 3, tmp.Length);
			// This copy must follow the polarity copy; if it ran earlier, the polarity's high byte
			// would overwrite byte 4 of the timeout.
			tmp = BitConverter.GetBytes((UInt32)ATimeout);
			Array.Copy(tmp, 0, bytes, 4, tmp.Length);
			tmp = BitConverter.GetBytes((UInt32)ADebouncePeriod);
			Array.Copy(tmp, 0, bytes, 8, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Builds a 4-byte packet with the bitmask's low 16 bits at offset 2; bits 16 and above are
		/// discarded.
		/// </summary>
		public static Byte[] Set_Galvo_DAC_Config(int AConfigBitmask)
		{
			Byte[] bytes = new Byte[4];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.SetGalvoDACConfig));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((UInt16)AConfigBitmask);
			Array.Copy(tmp, 0, bytes, 2, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Builds a 4-byte packet with the low 16 bits of the servo bitmask at offset 2.
		/// </summary>
		public static Byte[] Set_Servo_Config(int AConfigBitmask)
		{
			Byte[] bytes = new Byte[4];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.SetServoConfig));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((UInt16)AConfigBitmask);
			Array.Copy(tmp, 0, bytes, 2, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Builds an 8-byte packet: AParam1 as signed 16-bit at 2–3 and AParam2 as unsigned 32-bit
		/// at 4–7. The first parameter wraps outside -32768..32767, so 32768 is sent as -32768.
		/// </summary>
		public static Byte[] Application_Event(int AParam1, int AParam2)
		{
			Byte[] bytes = new Byte[8];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.ApplicationEvent));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((Int16)AParam1);
			Array.Copy(tmp, 0, bytes, 2, tmp.Length);
			tmp = BitConverter.GetBytes((UInt32)AParam2);
			Array.Copy(tmp, 0, bytes, 4, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Returns a bare 4-byte packet: the opcode followed by two zero bytes.
		/// </summary>
		public static Byte[] Begin_Job_Event()
		{
			Byte[] bytes = new Byte[4];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.BeginJobEvent));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Returns the same 4-byte form as Begin_Job_Event, with the end opcode.
		/// </summary>
		public static Byte[] End_Job_Event()
		{
			Byte[] bytes = new Byte[4];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.EndJobEvent));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Builds an 8-byte packet with the encoder count as unsigned 32-bit at 4–7; a negative
		/// count such as -2 is sent as 4294967294.
		/// </summary>
		public static Byte[] Wait_For_MOTF_Count(int AEncoderCounts)
		{
			Byte[] bytes = new Byte[8];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.WaitForMotfCount));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((UInt32)AEncoderCounts);
			Array.Copy(tmp, 0, bytes, 4, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Builds a 4-byte packet with AState as unsigned 16-bit at offset 2.
		/// </summary>
		public static Byte[] Enable_MOTF(int AState)
		{
			Byte[] bytes = new Byte[4];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.EnableMotf));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((UInt16)AState);
			Array.Copy(tmp, 0, bytes, 2, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Builds an 8-byte packet with ABitsPerCount at 4–7. The value is written without a cast,
		/// as a signed 32-bit int, which produces the same four bytes a UInt32 cast would.
		/// </summary>
		public static Byte[] Set_MOTF_Cal_Factor(int ABitsPerCount)
		{
			Byte[] bytes = new Byte[8];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.SetMotfCalFactor));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes(ABitsPerCount);
			Array.Copy(tmp, 0, bytes, 4, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Builds a 4-byte packet with AMode as unsigned 16 bits at offset 2.
		/// </summary>
		public static Byte[] Set_MOTF_Mode(int AMode)
		{
			Byte[] bytes = new Byte[4];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.SetMotfMode));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((UInt16)AMode);
			Array.Copy(tmp, 0, bytes, 2, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Builds a 4-byte packet with ADirection as unsigned 16 bits at offset 2, so -1 is sent as
		/// 65535.
		/// </summary>
		public static Byte[] Set_MOTF_Direction(int ADirection)
		{
			Byte[] bytes = new Byte[4];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.SetMotfDirection));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((UInt16)ADirection);
			Array.Copy(tmp, 0, bytes, 2, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Builds an 8-byte packet with the duration as unsigned 32-bit at 4–7, a far wider range
		/// than the 16-bit delay setters allow.
		/// </summary>
		public static Byte[] Long_Delay(int ADuration)
		{
			Byte[] bytes = new Byte[8];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.LongDelay));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((UInt32)ADuration);
			Array.Copy(tmp, 0, bytes, 4, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Builds an 8-byte packet with the percent as unsigned 32-bit at 4–7. There is no range
		/// check: 150 goes out as 150, and -5 as 4294967291.
		/// </summary>
		public static Byte[] Set_PM_Mark_Speed_Percent(int APercent)
		{
			Byte[] bytes = new Byte[8];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.SetPMMarkSpeedPercent));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((UInt32)APercent);
			Array.Copy(tmp, 0, bytes, 4, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// The laser number is the second argument but is written first, at 2–3, as unsigned
		/// 16-bit; the percent follows at 4–7.
		/// </summary>
		public static Byte[] Set_PM_Pulse_Width_Percent(int APercent, int ALaserNum)
		{
			Byte[] bytes = new Byte[8];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.SetPMPulseWidthPercent));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((UInt16)ALaserNum);
			Array.Copy(tmp, 0, bytes, 2, tmp.Length);
			tmp = BitConverter.GetBytes((UInt32)APercent);
			Array.Copy(tmp, 0, bytes, 4, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Uses the same layout as Set_PM_Pulse_Width_Percent: laser number at 2–3, percent at 4–7.
		/// </summary>
		public static Byte[] Set_PM_Pulse_Period_Percent(int APercent, int ALaserNum)
		{
			Byte[] bytes = new Byte[8];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.SetPMPulsePeriodPercent));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((UInt16)ALaserNum);
			Array.Copy(tmp, 0, bytes, 2, tmp.Length);
			tmp = BitConverter.GetBytes((UInt32)APercent);
			Array.Copy(tmp, 0, bytes, 4, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Builds an 8-byte packet with no laser number: bytes 2–3 stay zero and the percent fills
		/// 4–7.
		/// </summary>
		public static Byte[] Set_PM_Laser_Power_Percent(int APercent)
		{
			Byte[] bytes = new Byte[8];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.SetPMLaserPowerPercent));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((UInt32)APercent);
			Array.Copy(tmp, 0, bytes, 4, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Fills all 8 bytes: the opcode, then the X, Y and Z offsets as signed 16-bit values at 2,
		/// 4 and 6, with no padding left.
		/// </summary>
		public static Byte[] Set_PM_Field_Offset(int AXOffset, int AYOffset, int AZOffset)
		{
			Byte[] bytes = new Byte[8];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.SetPMFieldOffset));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((Int16)AXOffset);
			Array.Copy(tmp, 0, bytes, 2, tmp.Length);
			tmp = BitConverter.GetBytes((Int16)AYOffset);
			Array.Copy(tmp, 0, bytes, 4, tmp.Length);
			tmp = BitConverter.GetBytes((Int16)AZOffset);
			Array.Copy(tmp, 0, bytes, 6, tmp.Length);

			return bytes;
		}

		/// <summary>
		/// Builds a 4-byte packet with AOrientation as unsigned 16 bits at offset 2.
		/// </summary>
		public static Byte[] Set_PM_Field_Orientation(int AOrientation)
		{
			Byte[] bytes = new Byte[4];
			Byte[] tmp;

			tmp = BitConverter.GetBytes((UInt16)((int)LECOpcodes.SetPMFieldOrientation));
			Array.Copy(tmp, 0, bytes, 0, tmp.Length);
			tmp = BitConverter.GetBytes((UInt16)AOrientation);
			Array.Copy(tmp, 0, bytes, 2, tmp.Length);

			return bytes;
		}

		#endregion

		#region Class Support Methods

		/// <summary>
		/// Returns the packet length for an opcode. For every opcode that has a builder in this
		/// class, the value equals that builder's array length, e.g. JumpAbs 16, WaitForIO 12,
		/// SetPMFieldOrientation 4. Opcodes with no case, SkipOpcode and UnknownOpcode among them,
		/// fall through to 4.
		/// </summary>
		public static int PackageSize(LECOpcodes opcode)
		{
			switch (opcode)
			{
				// SetMarkSpeed, SetJumpSpeed, SetLaserFPK, SetPMFieldOffset and the two SetPM
				// pulse percents are built above with data starting at offset 2, not 4; what this
				// group shares is the 8-byte total.
				case LECOpcodes.LaserOn:
				case LECOpcodes.LongDelay:
				case LECOpcodes.SetMarkSpeed:
				case LECOpcodes.SetJumpSpeed:
				case LECOpcodes.ApplicationEvent:
				case LECOpcodes.SetLaserPowerChangeDelay:
				case LECOpcodes.SetMotfCalFactor:
				case LECOpcodes.WaitForMotfCount:
				case LECOpcodes.SetOffset:
				case LECOpcodes.SetLaserFPK:
				case LECOpcodes.SetCorrectionTable:
				case LECOpcodes.SetPMFieldOffset:
				case LECOpcodes.SetPMMarkSpeedPercent:
				case LECOpcodes.SetPMPulseWidthPercent:
				case LECOpcodes.SetPMPulsePeriodPercent:
				case LECOpcodes.SetPMLaserPowerPercent:
				case LECOpcodes.SetRaster:
					return 8; //2 bytes for the opcode, 2 more for padding, 4 for the parameter list

				case LECOpcodes.WriteAnalog:
				case LECOpcodes.WriteDigital:
					return 8; //2 bytes for the opcode, 2 more for padding, and two bytes for the two arguments

				// Set_Laser_Pulse and Set_Laser_Standby put a 16-bit laser number at 2–3, and
				// Wait_For_IO puts two one-byte fields there; all three end with two 32-bit fields
				// at 4–11.
				case LECOpcodes.SetLaserPulse:
				case LECOpcodes.SetLaserStandby:
				case LECOpcodes.WaitForIO:
				case LECOpcodes.MotfResetJump:
				case LECOpcodes.SetRasterLine:
					return 12; //2 bytes for the opcode, 2 more for padding, and two 4-byte parameters

				// Both builders write 14 of these 16 bytes; the last two are zero.
				case LECOpcodes.MarkAbs:
				case LECOpcodes.JumpAbs:
					return 16; //2 bytes for the opcode, 2 more for padding, up to three parameter lists

				// The wobble table: the opcode and 257 two-byte entries, as Set_Wobble builds it.
				case LECOpcodes.SetWobble:
					return (257 * 2) + 2;

				// SetTransform is the only opcode given 20 bytes in this switch.
				case LECOpcodes.SetTransform:
					return 20;
			}

			// Any opcode without a case above gets 4, so a packet longer than that is sized
			// correctly only when its opcode is listed.
			return 4; //2 bytes for the opcode, 2 more for padding
		}

		/// <summary>
		/// Maps a raw application opcode number to its LECOpcodes counterpart. Several drawing
		/// variants collapse into one command, and structural markers become SkipOpcode. Any
		/// unlisted number returns UnknownOpcode. LaseOpcodes is an alias of WinLaseOpcodes, so
		/// both groups of cases compare against the same enum.
		/// </summary>
		public static LECOpcodes ToOpcode(int piOpcodeValue)
		{
			switch (piOpcodeValue)
			{
				case (int)LaseOpcodes.Jump_Abs:
					return LECOpcodes.JumpAbs;
				case (int)LaseOpcodes.Laser_On:
					return LECOpcodes.LaserOn;
				case (int)LaseOpcodes.Long_Delay:
					return LECOpcodes.LongDelay;
				case (int)LaseOpcodes.Mark_Abs:
					return LECOpcodes.MarkAbs;
				// The three polyline forms all map to MarkAbs, so the distinction between them
				// does not survive this mapping.
				case (int)LaseOpcodes.Pola_Abs:
					return LECOpcodes.MarkAbs;
				case (int)LaseOpcodes.Polb_Abs:
					return LECOpcodes.MarkAbs;
				case (int)LaseOpcodes.Polc_Abs:
					return LECOpcodes.MarkAbs;
				case (int)LaseOpcodes.Set_Pen:
					return LECOpcodes.SetPen;
				// End_List maps to SkipOpcode just like No_Op, so the result alone does not tell a
				// caller that the list has ended.
				case (int)LaseOpcodes.End_List:
					return LECOpcodes.SkipOpcode;
				case (int)LaseOpcodes.No_Op:
					return LECOpcodes.SkipOpcode;
				case (int)LaseOpcodes.Set_Mark_Speed:
					return LECOpcodes.SetMarkSpeed;
				case (int)LaseOpcodes.Write_Analog:
					return LECOpcodes.WriteAnalog;
				case (int)LaseOpcodes.Write_Digital:
					return LECOpcodes.WriteDigital;
				case (int)LaseOpcodes.Wait_For_IO:
					return LECOpcodes.WaitForIO;

				//WinLase commands
				case (int)WinLaseOpcodes.Begin_Character:
					return LECOpcodes.SkipOpcode;
				case (int)WinLaseOpcodes.End_Character:
					return LECOpcodes.SkipOpcode;
				case (int)WinLaseOpcodes.Text_Radius:
					return LECOpcodes.SkipOpcode;
				case (int)WinLaseOpcodes.Text_Radius_Ascent:
					return LECOpcodes.SkipOpcode;
				case (int)WinLaseOpcodes.Text_Radius_Descent:
					return LECOpcodes.SkipOpcode;
				case (int)WinLaseOpcodes.Ascender_Begin:
					return LECOpcodes.SkipOpcode;
				case (int)WinLaseOpcodes.Ascender_End:
					return LECOpcodes.SkipOpcode;
				case (int)WinLaseOpcodes.Baseline_Begin:
					return LECOpcodes.SkipOpcode;
				case (int)WinLaseOpcodes.Baseline_End:
					return LECOpcodes.SkipOpcode;
				case (int)WinLaseOpcodes.Descender_Begin:
					return LECOpcodes.SkipOpcode;
				case (int)WinLaseOpcodes.Descender_End:
					return LECOpcodes.SkipOpcode;
				// The pixel block bounds keep their own opcodes, unlike the character, text and
				// circle bounds, which are skipped.
				case (int)WinLaseOpcodes.Begin_Pixels:
					return LECOpcodes.BeginPixels;
				case (int)WinLaseOpcodes.End_Pixels:
					return LECOpcodes.EndPixels;
				case (int)WinLaseOpcodes.Laser_Signal_On:
					return LECOpcodes.LaserSignalOn;
				case (int)WinLaseOpcodes.Laser_Signal_Off:
					return LECOpcodes.LaserSignalOff;
				// Jump_Fire becomes a plain JumpAbs; nothing in the result marks it as different
				// from Jump_Abs.
				case (int)WinLaseOpcodes.Jump_Fire:
					return LECOpcodes.JumpAbs;
				case (int)WinLaseOpcodes.Begin_Circle:
					return LECOpcodes.SkipOpcode;
				case (int)WinLaseOpcodes.End_Circle:
					return LECOpcodes.SkipOpcode;
				case (int)WinLaseOpcodes.Begin_Char_Text:
					return LECOpcodes.SkipOpcode;
				case (int)WinLaseOpcodes.End_Char_Text:
					return LECOpcodes.SkipOpcode;
				case (int)WinLaseOpcodes.Begin_Barcode_Text:
					return LECOpcodes.SkipOpcode;
				case (int)WinLaseOpcodes.End_Barcode_Text:
					return LECOpcodes.SkipOpcode;
				// The circle-jump, motor and spiral markers get distinct opcodes, whereas
				// Begin_Circle and End_Circle above are skipped.
				case (int)WinLaseOpcodes.Jump_Circle_Start:
					return LECOpcodes.JumpCircleStart;
				case (int)WinLaseOpcodes.Jump_Circle_End:
					return LECOpcodes.JumpCircleEnd;
				case (int)WinLaseOpcodes.Step_Motor:
					return LECOpcodes.StepMotor;
				case (int)WinLaseOpcodes.Jump_Spiral_End:
					return LECOpcodes.JumpSpiralEnd;

				// No case here names Set_Laser_Power, which the WinLaseOpcodes overload maps. Its
				// value is distinct from every listed case, so it lands here and returns
				// UnknownOpcode.
				default:
					return LECOpcodes.UnknownOpcode;
			}
		}

		/// <summary>
		/// Checks an integer against a fixed list of LECOpcodes values and returns the matching
		/// member unchanged, or UnknownOpcode. Several opcodes have no case here: the four
		/// SetPM...Percent opcodes built above, and SkipOpcode, BeginPixels, EndPixels and the
		/// circle, spiral and motor opcodes that ToOpcode produces.
		/// </summary>
		public static LECOpcodes ToServerOpcode(int piOpcodeValue)
		{
			switch (piOpcodeValue)
			{
				case (int)LECOpcodes.RegisterData:
					return LECOpcodes.RegisterData;
				case (int)LECOpcodes.LaserOn:
					return LECOpcodes.LaserOn;
				case (int)LECOpcodes.LongDelay:
					return LECOpcodes.LongDelay;
				case (int)LECOpcodes.WriteAnalog:
					return LECOpcodes.WriteAnalog;
				case (int)LECOpcodes.WriteDigital:
					return LECOpcodes.WriteDigital;
				case (int)LECOpcodes.LaserSignalOn:
					return LECOpcodes.LaserSignalOn;
				case (int)LECOpcodes.LaserSignalOff:
					return LECOpcodes.LaserSignalOff;
				case (int)LECOpcodes.ApplicationEvent:
					return LECOpcodes.ApplicationEvent;
				case (int)LECOpcodes.JobMarker:
					return LECOpcodes.JobMarker;
				case (int)LECOpcodes.BeginJobEvent:
					return LECOpcodes.BeginJobEvent;
				case (int)LECOpcodes.EndJobEvent:
					return LECOpcodes.EndJobEvent;
				case (int)LECOpcodes.SetMarkSpeed:
					return LECOpcodes.SetMarkSpeed;
				case (int)LECOpcodes.SetJumpSpeed:
					return LECOpcodes.SetJumpSpeed;
				case (int)LECOpcodes.SetLaserPower:
					return LECOpcodes.SetLaserPower;
				case (int)LECOpcodes.SetLaserOffDelay:
					return LECOpcodes.SetLaserOffDelay;
				case (int)LECOpcodes.SetLaserOnDelay:
					return LECOpcodes.SetLaserOnDelay;
				case (int)LECOpcodes.SetWobble:
					return LECOpcodes.SetWobble;
				case (int)LECOpcodes.EnableWobble:
					return LECOpcodes.EnableWobble;
				case (int)LECOpcodes.SetOffset:
					return LECOpcodes.SetOffset;
				case (int)LECOpcodes.SetTransform:
					return LECOpcodes.SetTransform;
				case (int)LECOpcodes.TransformEnable:
					return LECOpcodes.TransformEnable;
				case (int)LECOpcodes.SetRaster:
					return LECOpcodes.SetRaster;
				case (int)LECOpcodes.SetRasterLine:
					return LECOpcodes.SetRasterLine;
				case (int)LECOpcodes.SetResetJump:
					return LECOpcodes.SetResetJump;
				case (int)LECOpcodes.SetLaserPowerChangeDelay:
					return LECOpcodes.SetLaserPowerChangeDelay;
				case (int)LECOpcodes.SetMotfMode:
					return LECOpcodes.SetMotfMode;
				case (int)LECOpcodes.SetMotfCalFactor:
					return LECOpcodes.SetMotfCalFactor;
				case (int)LECOpcodes.SetMotfDirection:
					return LECOpcodes.SetMotfDirection;
				case (int)LECOpcodes.EnableMotf:
					return LECOpcodes.EnableMotf;
				case (int)LECOpcodes.WaitForMotfCount:
					return LECOpcodes.WaitForMotfCount;
				case (int)LECOpcodes.MotfResetJump:
					return LECOpcodes.MotfResetJump;
				case (int)LECOpcodes.SetCorrectionTable:
					return LECOpcodes.SetCorrectionTable;
				case (int)LECOpcodes.SetActiveCorrectionTable:
					return LECOpcodes.SetActiveCorrectionTable;
				case (int)LECOpcodes.SetFIFOCounter:
					return LECOpcodes.SetFIFOCounter;
				case (int)LECOpcodes.SetLaserModeConfig:
					return LECOpcodes.SetLaserModeConfig;
				case (int)LECOpcodes.SetLaserTiming:
					return LECOpcodes.SetLaserTiming;
				case (int)LECOpcodes.SetLaserPulse:
					return LECOpcodes.SetLaserPulse;
				case (int)LECOpcodes.SetLaserStandby:
					return LECOpcodes.SetLaserStandby;
				case (int)LECOpcodes.SetLaserFPK:
					return LECOpcodes.SetLaserFPK;
				case (int)LECOpcodes.SetLaserModDelay:
					return LECOpcodes.SetLaserModDelay;
				case (int)LECOpcodes.SetEnableLaser:
					return LECOpcodes.SetEnableLaser;
				case (int)LECOpcodes.SetLaserEnableDelay:
					return LECOpcodes.SetLaserEnableDelay;
				case (int)LECOpcodes.SetLaserEnableTimeout:
					return LECOpcodes.SetLaserEnableTimeout;
				case (int)LECOpcodes.SetGalvoDACConfig:
					return LECOpcodes.SetGalvoDACConfig;
				case (int)LECOpcodes.SetLaserPipelineDelay:
					return LECOpcodes.SetLaserPipelineDelay;
				case (int)LECOpcodes.SetMicrovectorDelay:
					return LECOpcodes.SetMicrovectorDelay;
				case (int)LECOpcodes.SetServoConfig:
					return LECOpcodes.SetServoConfig;
				case (int)LECOpcodes.SetPolyDelay:
					return LECOpcodes.SetPolyDelay;
				case (int)LECOpcodes.SetVariPolyDelayFlag:
					return LECOpcodes.SetVariPolyDelayFlag;
				case (int)LECOpcodes.SetJumpDelay:
					return LECOpcodes.SetJumpDelay;
				case (int)LECOpcodes.SetVariJumpDelay:
					return LECOpcodes.SetVariJumpDelay;
				case (int)LECOpcodes.SetMarkDelay:
					return LECOpcodes.SetMarkDelay;
				case (int)LECOpcodes.SetPen:
					return LECOpcodes.SetPen;
				case (int)LECOpcodes.OutputDrawList:
					return LECOpcodes.OutputDrawList;

				case (int)LECOpcodes.SetPMFieldOrientation:
					return LECOpcodes.SetPMFieldOrientation;
				case (int)LECOpcodes.SetPMFieldOffset:
					return LECOpcodes.SetPMFieldOffset;

				case (int)LECOpcodes.JumpAbs:
					return LECOpcodes.JumpAbs;
				case (int)LECOpcodes.MarkAbs:
					return LECOpcodes.MarkAbs;
				case (int)LECOpcodes.WaitForIO:
					return LECOpcodes.WaitForIO;
			}

			// Reached for any value without a case above, negative numbers included.
			return LECOpcodes.UnknownOpcode;
		}

		/// <summary>
		/// Matches the exact, case-sensitive text name. A null string matches no case and, like
		/// "jumpabs" or any unlisted name, returns UnknownOpcode. Several names differ from the
		/// member they yield: "BeginJob" gives BeginJobEvent, "Draw" gives OutputDrawList, and
		/// "SetLaserPowerDelay" gives SetLaserPowerChangeDelay.
		/// </summary>
		public static LECOpcodes ToOpcode(string pstrOpcodeValue)
		{
			switch (pstrOpcodeValue)
			{
				case "JumpAbs":
					return LECOpcodes.JumpAbs;
				// "JumpFire" and the three polyline names fold into JumpAbs and MarkAbs, as they
				// do in the numeric overload.
				case "JumpFire":
					return LECOpcodes.JumpAbs;
				case "LaserOn":
					return LECOpcodes.LaserOn;
				case "LongDelay":
					return LECOpcodes.LongDelay;
				case "MarkAbs":
					return LECOpcodes.MarkAbs;
				case "PolaAbs":
					return LECOpcodes.MarkAbs;
				case "PolbAbs":
					return LECOpcodes.MarkAbs;
				case "PolcAbs":
					return LECOpcodes.MarkAbs;
				case "WriteAnalog":
					return LECOpcodes.WriteAnalog;
				case "WriteDigital":
					return LECOpcodes.WriteDigital;
				case "LaserSignalOn":
					return LECOpcodes.LaserSignalOn;
				case "LaserSignalOff":
					return LECOpcodes.LaserSignalOff;
				case "ApplicationEvent":
					return LECOpcodes.ApplicationEvent;
				case "WaitForIO":
					return LECOpcodes.WaitForIO;
				case "BeginJob":
					return LECOpcodes.BeginJobEvent;
				case "EndJob":
					return LECOpcodes.EndJobEvent;
				case "JobMarker":
					return LECOpcodes.JobMarker;
				// "MotfEnable" and, further down, "WobbleEnable" put the verb last, while the
				// members they yield, EnableMotf and EnableWobble, put it first.
				case "MotfEnable":
					return LECOpcodes.EnableMotf;
				case "MotfWaitForCount":
					return LECOpcodes.WaitForMotfCount;
				case "MotfResetJump":
					return LECOpcodes.MotfResetJump;
				case "Draw":
					return LECOpcodes.OutputDrawList;
				case "SetMarkSpeed":
					return LECOpcodes.SetMarkSpeed;
				case "SetJumpSpeed":
					return LECOpcodes.SetJumpSpeed;
				case "SetLaserPower":
					return LECOpcodes.SetLaserPower;
				case "SetLaserOffDelay":
					return LECOpcodes.SetLaserOffDelay;
				case "SetLaserOnDelay":
					return LECOpcodes.SetLaserOnDelay;
				case "SetWobble":
					return LECOpcodes.SetWobble;
				case "WobbleEnable":
					return LECOpcodes.EnableWobble;
				case "SetOffset":
					return LECOpcodes.SetOffset;
				case "SetTransform":
					return LECOpcodes.SetTransform;
				case "TransformEnable":
					return LECOpcodes.TransformEnable;
				case "SetRaster":
					return LECOpcodes.SetRaster;
				case "SetRasterLine":
					return LECOpcodes.SetRasterLine;
				case "SetResetJump":
					return LECOpcodes.SetResetJump;
				case "SetLaserPowerDelay":
					return LECOpcodes.SetLaserPowerChangeDelay;
				case "SetMotfCalFactor":
					return LECOpcodes.SetMotfCalFactor;
				case "SetMotfDirection":
					return LECOpcodes.SetMotfDirection;
				case "SetMotfMode":
					return LECOpcodes.SetMotfMode;

				case "SetCorrectionTable":
					return LECOpcodes.SetCorrectionTable;
				case "SetActiveCorrectionTable":
					return LECOpcodes.SetActiveCorrectionTable;

				// This text name maps to SetFIFOCounter, whose member name shares no word with it.
				case "SetJobDataCntr":
					return LECOpcodes.SetFIFOCounter;
				case "SetLaserModeConfig":
					return LECOpcodes.SetLaserModeConfig;
				case "SetLaserTiming":
					return LECOpcodes.SetLaserTiming;
				case "SetLaserPulse":
					return LECOpcodes.SetLaserPulse;
				case "SetLaserStandby":
					return LECOpcodes.SetLaserStandby;
				case "SetLaserFPK":
					return LECOpcodes.SetLaserFPK;
				case "SetLaserModDelay":
					return LECOpcodes.SetLaserModDelay;
				case "SetEnableLaser":
					return LECOpcodes.SetEnableLaser;
				case "SetLaserEnableDelay":
					return LECOpcodes.SetLaserEnableDelay;
				case "SetLaserEnableTimeout":
					return LECOpcodes.SetLaserEnableTimeout;
				case "SetGalvoDACConfig":
					return LECOpcodes.SetGalvoDACConfig;
				case "SetLaserPipelineDelay":
					return LECOpcodes.SetLaserPipelineDelay;
				case "SetMicrovectorDelay":
					return LECOpcodes.SetMicrovectorDelay;
				case "SetPolyDelay":
					return LECOpcodes.SetPolyDelay;
				case "SetVariPolyDelayFlag":
					return LECOpcodes.SetVariPolyDelayFlag;
				case "SetJumpDelay":
					return LECOpcodes.SetJumpDelay;
				case "SetVariJumpDelay":
					return LECOpcodes.SetVariJumpDelay;
				case "SetMarkDelay":
					return LECOpcodes.SetMarkDelay;
				case "SetServoConfig":
					return LECOpcodes.SetServoConfig;
				// The two field setters are named without the PM prefix their opcodes carry.
				case "SetFieldOrientation":
					return LECOpcodes.SetPMFieldOrientation;
				case "SetFieldOffset":
					return LECOpcodes.SetPMFieldOffset;
			}

			return LECOpcodes.UnknownOpcode;
		}

		/// <summary>
		/// This enum-typed counterpart of ToOpcode(int) uses the same mappings and adds
		/// Set_Laser_Power to SetLaserPower. Any member without a case, or an out-of-range integer
		/// cast to the enum, returns UnknownOpcode.
		/// </summary>
		public static LECOpcodes ToOpcode(WinLaseOpcodes poAppOps)
		{
			switch (poAppOps)
			{
				case WinLaseOpcodes.Jump_Abs:
					return LECOpcodes.JumpAbs;
				case WinLaseOpcodes.Laser_On:
					return LECOpcodes.LaserOn;
				case WinLaseOpcodes.Long_Delay:
					return LECOpcodes.LongDelay;
				case WinLaseOpcodes.Mark_Abs:
					return LECOpcodes.MarkAbs;
				case WinLaseOpcodes.Pola_Abs:
					return LECOpcodes.MarkAbs;
				case WinLaseOpcodes.Polb_Abs:
					return LECOpcodes.MarkAbs;
				case WinLaseOpcodes.Polc_Abs:
					return LECOpcodes.MarkAbs;
				case WinLaseOpcodes.Set_Pen:
					return LECOpcodes.SetPen;
				case WinLaseOpcodes.End_List:
					return LECOpcodes.SkipOpcode;
				case WinLaseOpcodes.No_Op:
					return LECOpcodes.SkipOpcode;
				case WinLaseOpcodes.Set_Mark_Speed:
					return LECOpcodes.SetMarkSpeed;
				case WinLaseOpcodes.Write_Analog:
					return LECOpcodes.WriteAnalog;
				case WinLaseOpcodes.Write_Digital:
					return LECOpcodes.WriteDigital;
				case WinLaseOpcodes.Wait_For_IO:
					return LECOpcodes.WaitForIO;
				case WinLaseOpcodes.Begin_Character:
					return LECOpcodes.SkipOpcode;
				case WinLaseOpcodes.End_Character:
					return LECOpcodes.SkipOpcode;
				case WinLaseOpcodes.Text_Radius:
					return LECOpcodes.SkipOpcode;
				case WinLaseOpcodes.Text_Radius_Ascent:
					return LECOpcodes.SkipOpcode;
				case WinLaseOpcodes.Text_Radius_Descent:
					return LECOpcodes.SkipOpcode;
				case WinLaseOpcodes.Ascender_Begin:
					return LECOpcodes.SkipOpcode;
				case WinLaseOpcodes.Ascender_End:
					return LECOpcodes.SkipOpcode;
				case WinLaseOpcodes.Baseline_Begin:
					return LECOpcodes.SkipOpcode;
				case WinLaseOpcodes.Baseline_End:
					return LECOpcodes.SkipOpcode;
				case WinLaseOpcodes.Descender_Begin:
					return LECOpcodes.SkipOpcode;
				case WinLaseOpcodes.Descender_End:
					return LECOpcodes.SkipOpcode;
				case WinLaseOpcodes.Begin_Pixels:
					return LECOpcodes.BeginPixels;
				case WinLaseOpcodes.End_Pixels:
					return LECOpcodes.EndPixels;
				case WinLaseOpcodes.Laser_Signal_On:
					return LECOpcodes.LaserSignalOn;
				case WinLaseOpcodes.Laser_Signal_Off:
					return LECOpcodes.LaserSignalOff;
				case WinLaseOpcodes.Jump_Fire:
					return LECOpcodes.JumpAbs;
				case WinLaseOpcodes.Begin_Circle:
					return LECOpcodes.SkipOpcode;
				case WinLaseOpcodes.End_Circle:
					return LECOpcodes.SkipOpcode;
				case WinLaseOpcodes.Begin_Char_Text:
					return LECOpcodes.SkipOpcode;
				case WinLaseOpcodes.End_Char_Text:
					return LECOpcodes.SkipOpcode;
				case WinLaseOpcodes.Begin_Barcode_Text:
					return LECOpcodes.SkipOpcode;
				case WinLaseOpcodes.End_Barcode_Text:
					return LECOpcodes.SkipOpcode;
				case WinLaseOpcodes.Jump_Circle_Start:
					return LECOpcodes.JumpCircleStart;
				case WinLaseOpcodes.Jump_Circle_End:
					return LECOpcodes.JumpCircleEnd;
				case WinLaseOpcodes.Step_Motor:
					return LECOpcodes.StepMotor;
				case WinLaseOpcodes.Jump_Spiral_End:
					return LECOpcodes.JumpSpiralEnd;
				case WinLaseOpcodes.Set_Laser_Power:
					return LECOpcodes.SetLaserPower;
				default:
					return LECOpcodes.UnknownOpcode;
			}
		}
		#endregion
	}
}

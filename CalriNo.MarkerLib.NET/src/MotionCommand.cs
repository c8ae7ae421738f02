/*
 * Holds one linear motion move, on a single axis or the default two-axis method, with its
 * velocities and ramps, and turns it into a byte buffer. ToBytes calls ObjToBytes twice: once with
 * a null buffer to measure the length, then with an array of that size to fill it. ObjToBytes
 * reserves an object header and a jump-table entry per property, PropertiesToBytes writes each
 * field through objutils.GetPropertyHeaders, and the counted properties must equal NumProperties.
 */
using System;
using System.Text;

using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;


namespace CalriNo.MarkerLib.NET
{
    //Motion commands are an internal part of the MotionConfig class
    //the MotionConfig class is the user interface for setting motion configurations, 
    //not this class
	internal sealed class MotionCommand
	{
		MoveMethod moveMethod = MoveMethod.TWO_AXIS;
		MotionSequence moveSequence = MotionSequence.XFirst;
		double x;
		double y;
		double initialVelocity;
		double slewVelocity;
		double accelRamp;
		double decelRamp;
		int motorSettlingDelay;

		internal MotionCommand(SingleAxisMoveMethod singleAxisMoveMethod,
 								MotionSequence sequence,
 								double moveLinear,
		                        double initialVelocity,
		                        double slewVelocity,
		                        double accelRamp,
								double decelRamp)
		{
			// Any SingleAxisMoveMethod not listed here keeps the default TWO_AXIS method.
			switch (singleAxisMoveMethod)
			{
				case SingleAxisMoveMethod.SINGLE_AXIS_X:
					moveMethod = MoveMethod.SINGLE_AXIS_X;
					break;
				case SingleAxisMoveMethod.SINGLE_AXIS_Y:
					moveMethod = MoveMethod.SINGLE_AXIS_Y;
					break;
				case SingleAxisMoveMethod.SINGLE_AXIS_Z:
					moveMethod = MoveMethod.SINGLE_AXIS_Z;
					break;
				case SingleAxisMoveMethod.SINGLE_AXIS_R:
					moveMethod = MoveMethod.SINGLE_AXIS_R;
					break;
				case SingleAxisMoveMethod.SINGLE_AXIS_T:
					moveMethod = MoveMethod.SINGLE_AXIS_T;
					break;
				default:
					moveMethod = MoveMethod.TWO_AXIS;
					break;
			}

			moveSequence = sequence;
			// The move distance goes on one axis only, e.g. XFirst with moveLinear 5 gives x = 5,
			// y = 0. A sequence other than XFirst or YFirst leaves both at 0.
			switch (moveSequence)		// X or Y move
			{
				case MotionSequence.XFirst:
					x = moveLinear;
					y = 0;
					break;
				case MotionSequence.YFirst:
					x = 0;
					y = moveLinear;
					break;
			}
			this.initialVelocity = initialVelocity;
			this.slewVelocity = slewVelocity;
			this.accelRamp = accelRamp;
			this.decelRamp = decelRamp;
			// Commands built by this constructor always carry a zero settling delay, but the field
			// is still serialized.
			motorSettlingDelay = 0;
		}
		internal Byte[] ToBytes()
		{
			// The first pass passes a null buffer so ObjToBytes only measures; the second fills
			// the array sized from that result.
			byte[] byteArray = null;
			int iLength = 0;
			iLength = ObjToBytes(ref byteArray, 0);
			byteArray = new byte[iLength];
			iLength = ObjToBytes(ref byteArray, 0);
			return byteArray;
		}
		/// <summary>
		/// Must count exactly the fields PropertiesToBytes writes (nine here); adding a serialized
		/// field means updating both, or ObjToBytes throws.
		/// </summary>
		private int NumProperties(int count)
		{
			count++;		// MoveMethod
			count++;		// MoveSequence
			count++;		// X
			count++;		// Y
			count++;		// InitialVelocity
			count++;		// SlewVelocity
			count++;		// AccelRamp
			count++;		// DecelRamp
			count++;		// MotorSettlingDelay
			return count;
		}
		private int ObjToBytes(ref byte[] byteArray, int bufferOffset)
		{
			int startpos = bufferOffset;
			int iPos = bufferOffset;

			// Layout from bufferOffset: object header, then the jump table, then property data
			// starting at iPos.
			iPos += LECObjectHeader.SizeOf();
			int iPropertiesStart = iPos;

			int NumberOfProperties = NumProperties(0);
			iPos += (NumberOfProperties * JumpTable.SizeOf());

			int requiredProperties = 0;
			int endpos = PropertiesToBytes(ref byteArray, "", 0, ref iPropertiesStart, ref iPos, ref requiredProperties);

			// A mismatch means the jump table space reserved above does not fit what was written,
			// so serialization stops with an exception.
			if (NumberOfProperties != requiredProperties)
			{
				LECLibrary.Instance.LogAlways("MotionCommand.ObjToBytes - Property Count mismatch!");
				throw new Exception("Runtime error: Property Count mismatch!");
			}

			// Only the filling pass writes the header; the measuring pass has no buffer.
			if (byteArray != null)
			{
				LECObjectHeader objectHeader = new LECObjectHeader(this.GetType().FullName, (ushort)requiredProperties, iPropertiesStart);
				System.Buffer.BlockCopy(objectHeader.ToBytes(), 0, byteArray, bufferOffset, LECObjectHeader.SizeOf());
			}

			// Returns the bytes used from bufferOffset, which ToBytes uses as the array length.
			return endpos - startpos;
		}
		private int PropertiesToBytes(ref byte[] byteArray, string structName, int arrayRank, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
		{
			byte[] bytes = null;

			// Enums are written as 4-byte ints and doubles as 8 bytes, in BitConverter's machine
			// byte order; write order follows the calls below.
			bytes = BitConverter.GetBytes((int)moveMethod);
			objutils.GetPropertyHeaders(ref byteArray, structName, "MoveMethod", ref bytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytes = BitConverter.GetBytes((int)moveSequence);
			objutils.GetPropertyHeaders(ref byteArray, structName, "MoveSequence", ref bytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytes = BitConverter.GetBytes(x);
			objutils.GetPropertyHeaders(ref byteArray, structName, "X", ref bytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytes = BitConverter.GetBytes(y);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Y", ref bytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytes = BitConverter.GetBytes(initialVelocity);
			objutils.GetPropertyHeaders(ref byteArray, structName, "InitialVelocity", ref bytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytes = BitConverter.GetBytes(slewVelocity);
			objutils.GetPropertyHeaders(ref byteArray, structName, "SlewVelocity", ref bytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytes = BitConverter.GetBytes(accelRamp);
			objutils.GetPropertyHeaders(ref byteArray, structName, "AccelRamp", ref bytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytes = BitConverter.GetBytes(decelRamp);
			objutils.GetPropertyHeaders(ref byteArray, structName, "DecelRamp", ref bytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytes = BitConverter.GetBytes(motorSettlingDelay);
			objutils.GetPropertyHeaders(ref byteArray, structName, "MotorSettlingDelay", ref bytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

			return propertiesStart;
		}
	}
}

/*
 * Packs a job marker into one 16-bit value. Bit 15 selects ObjectPercent when set and CyclePercent
 * when clear, bits 8–14 hold a percent from 0 to 127, and bits 0–7 hold an object id from 0 to
 * 255. Each setter clears only its own bits, so the fields can be set in any order.
 */
using System;

namespace CalriNo.LECCommonLib
{
	public class JobMarker
	{
		public const ushort IdMask		= 0x8000;
		public const ushort PercentMask	= 0x7F00;
		public const ushort ObjectMask	= 0x00ff;

		private ushort m_sValue;
		public ushort Value
		{
			get { return m_sValue; }
		}
		public JobMarker()
		{
		}
		public JobMarker(ushort psValue)
		{
			m_sValue = psValue;
		}
		public JobMarker(MarkerType peMarkType, ushort pusPercent, ushort pusObjectId)
		{
			Id		= peMarkType;
			Percent	= pusPercent;
			Object	= pusObjectId;
		}
		public MarkerType Id
		{	
			get
			{ 
				int	lnId = (m_sValue & JobMarker.IdMask) >> 15;
				if (lnId == 1)
				{
					return MarkerType.ObjectPercent;
				}
				else
				{
					return MarkerType.CyclePercent;
				}
			}
			set
			{
				m_sValue = (ushort)((m_sValue & ~JobMarker.IdMask) | (((int)value << 15)  & JobMarker.IdMask));
			}
		}
		public ushort Percent
		{	
			get
			{ 
				// For example, 0x8A05 decodes as Id ObjectPercent, Percent 10 and Object 5.
				return (ushort)((m_sValue & JobMarker.PercentMask) >> 8);
			}
			set
			{
				// Percents above 127 lose their high bit, so 200 (0xC8) is stored as 72 (0x48).
				m_sValue = (ushort)((m_sValue & ~JobMarker.PercentMask) | ((value << 8)  & JobMarker.PercentMask));
			}
		}
		public ushort Object
		{	
			get
			{ 
				return (ushort)(m_sValue & JobMarker.ObjectMask);
			}
			set
			{
				m_sValue = (ushort)((m_sValue & ~JobMarker.ObjectMask) | (value & JobMarker.ObjectMask));
			}
		}
	}
}

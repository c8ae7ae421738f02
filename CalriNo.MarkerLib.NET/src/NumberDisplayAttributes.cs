/*
 * Exposes one shared instance through which display units, the fixed-point flag and per-unit
 * significant-digit counts are read and written. The static constructor creates the only instance
 * and the private constructor blocks others. The class keeps no state of its own: every property
 * goes straight to the application settings, so a change is visible at once to all readers of
 * those settings. Each significant-digit setter clamps its value to the range 0 to 5.
 */
using System;
using CalriNo.LECDefinitions;
using System.Runtime.CompilerServices; // for MethodImpl

namespace CalriNo.MarkerLib.NET
{
    // Singleton design pattern

    public sealed class NumberDisplayAttributes
    {
        /// <summary>
        /// Created once by the static constructor, which the runtime runs before the first use of
        /// the class, so Instance never returns null.
        /// </summary>
        private static readonly NumberDisplayAttributes instanceMgr;
        
        static NumberDisplayAttributes()
        {
            instanceMgr = new NumberDisplayAttributes();
        }

        private NumberDisplayAttributes()
        {
        }

        public static NumberDisplayAttributes Instance
        {
            get
            {
                return instanceMgr;
            }
        }

        /// <summary>
        /// Reads and writes the settings value on each access, with no local copy to keep in sync.
        /// </summary>
        public DisplayUnits CurrentDimensionUnits
        {
            get
            {
                return Properties.Settings.Default.CurrentUnits;
            }
            set
            {
                Properties.Settings.Default.CurrentUnits = value;
            }
        }

        public bool DimensionFixedPoint
        {
            get
            {
                return Properties.Settings.Default.MarkFieldFixedPoint;
            }
            set
            {
                Properties.Settings.Default.MarkFieldFixedPoint = value;
            }
        }

        public int MILSignificantDigits
        {
            get
            {
                return Properties.Settings.Default.MILSignificantDigits;
            }
            set
            {
                // The value is first raised to at least 0 and then capped at 5. For example, 7 is
                // stored as 5, -2 as 0 and 3 unchanged. MM, CM and IN use the same two steps.
                Properties.Settings.Default.MILSignificantDigits = Math.Max(0, value);
                Properties.Settings.Default.MILSignificantDigits = Math.Min(5, Properties.Settings.Default.MILSignificantDigits);
            }
        }

        public int MMSignificantDigits
        {
            get
            {
                return Properties.Settings.Default.MMSignificantDigits;
            }
            set
            {
                Properties.Settings.Default.MMSignificantDigits = Math.Max(0, value);
                Properties.Settings.Default.MMSignificantDigits = Math.Min(5, Properties.Settings.Default.MMSignificantDigits);
            }
        }

        public int CMSignificantDigits
        {
            get
            {
                return Properties.Settings.Default.CMSignificantDigits;
            }
            set
            {
                Properties.Settings.Default.CMSignificantDigits = Math.Max(0, value);
                Properties.Settings.Default.CMSignificantDigits = Math.Min(5, Properties.Settings.Default.CMSignificantDigits);
            }
        }

        public int INSignificantDigits
        {
            get
            {
                return Properties.Settings.Default.INSignificantDigits;
            }
            set
            {
                Properties.Settings.Default.INSignificantDigits = Math.Max(0, value);
                Properties.Settings.Default.INSignificantDigits = Math.Min(5, Properties.Settings.Default.INSignificantDigits);
            }
        }
    }
}

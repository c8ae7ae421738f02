/*
 * Totals the estimated delay, jump and mark times and counts for the object. It runs each enabled
 * pass's display list through objutils.GetExecuteTime and scales the results by that pass's
 * repetitions.
 */
using System.Drawing.Imaging;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using MarkLib;
using M3D;
using System.Drawing.Drawing2D;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	public partial class LECMark
	{
		#region Execution Time

		internal override bool ShouldShowExecuteTimes()
		{
			return LECLibrary.Instance.MarkExecutionTimesVisible;
		}

		/// <summary>
		/// The totals are reset first, so calling this again recomputes them rather than adding to
		/// them.
		/// </summary>
		internal override void GetExecuteTime()
		{
			// Compute execution time for each outline pass
			double delay = 0.0;
			double jump = 0.0;
			double mark = 0.0;
			int delayCount = 0;
			int jumpCount = 0;
			int markCount = 0;
			delayTime = 0;
			jumpTime = 0;
			markTime = 0;
			// base. is needed here because local counters with the same names hide the inherited
			// ones.
			base.delayCount = 0;
			base.jumpCount = 0;
			base.markCount = 0;

			// Outline
			if (outlinePassCollection.Count > 0 && MarkOutline)
			{
				foreach (OutlinePass pass in outlinePassCollection)
				{
					objutils.GetExecuteTime(OutlineDisplayList, pass.MarkingParameters,
						  UsePens, ref delay, ref delayCount, ref jump, ref jumpCount, ref mark, ref markCount);
					// Each pass adds its figures multiplied by Repetitions; a pass counting 10
					// marks with 3 repetitions adds 30 to MarkCount.
					DelayCount += (delayCount * pass.Repetitions);
					JumpCount += (jumpCount * pass.Repetitions);
					MarkCount += (markCount * pass.Repetitions);
					delayTime += (delay * pass.Repetitions);
					jumpTime += (jump * pass.Repetitions);
					markTime += (mark * pass.Repetitions);
				}
			}

			// Fill
			if (fillPassCollection.Count > 0 && MarkFill)
			{
				foreach (FillPass pass in fillPassCollection)
				{
					// Fill passes are timed against the fill display list, always with pens off.
					objutils.GetExecuteTime(FillDisplayList, pass.MarkingParameters, false, ref delay,
						ref delayCount, ref jump, ref jumpCount, ref mark, ref markCount);
					DelayCount += (delayCount * pass.Repetitions);
					JumpCount += (jumpCount * pass.Repetitions);
					MarkCount += (markCount * pass.Repetitions);
					delayTime += (delay * pass.Repetitions);
					jumpTime += (jump * pass.Repetitions);
					markTime += (mark * pass.Repetitions);
				}
			}
		}

		#endregion
	}
}

using System;
using System.Collections.Generic;
using System.Drawing;

using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
#region Line Optimization private classes

	/// <summary>
	/// Holds one polyline (or a single dot point) with its pen slot and dot duration, used as the
	/// working unit of the vector optimizers. Equality compares the point lists only, and ignores
	/// pen and duration.
	/// </summary>
	internal class PolyLinePen
	{
		// General Polygon optimization related routines
		public static readonly string LIBRARY = "Vector Optimization";
		public static readonly string AUTHOR = " by Jordan Example";
		public static readonly string COPYRIGHT = "Copyright 2012 Jordan Example\n";
		public static readonly string VERSION = " Version 1.04.00\n";
		public static readonly string EMAIL = "eMail: jordan.example@mail.example\n";

		private List<PointF> points;
		private int pen;
		private float duration;
		// Dot marker: -1 for a dot that follows a jump, -2 for a fired dot, 0 otherwise.
		private int dotMarker;
		/// <summary>
		/// The point list is stored by reference, so merges done through one holder change the list
		/// seen by every dictionary entry that points to it.
		/// </summary>
		private PolyLinePen(List<PointF> points, int pen, float duration)
		{
			this.points = points;
			this.pen = pen;
			this.duration = duration;
		}

		public override bool Equals(object obj)
		{
			// If parameter is null return false.
			if (obj == null) return false;
			// If parameter cannot be cast to PolyLinePen return false.
			PolyLinePen plp = obj as PolyLinePen;
			if (plp == null) return false;
			// Return true if the fields match:
			return Equals(plp);
		}

		public override int GetHashCode()
		{
			// Pen and duration play no part in Equals, so equal polylines still share this hash.
			// Example: duration 10 and pen 3 give 30.
			return (int)(this.duration * this.pen);
		}

		public bool Equals(PolyLinePen plp)
		{
			// If parameter is null return false:
			if (plp == null) return false;
			// Return true if the fields match:
			if (plp.points.Count != this.points.Count) return false;
			// Points are compared in order, so the same path stored in reverse direction does not
			// count as equal.
			for (int i = 0; i < this.points.Count; i++)
				if (plp.points[i] != this.points[i]) return false;
			return true;
		}

		/// <summary>
		/// Each command takes three floats (opcode and two values). A pen select uses only the
		/// first value and pads the second with zero.
		/// </summary>
		private static void outputPen(List<float> dest, int pen)
		{
			dest.Add((float)WinLaseOpcodes.PEN);
			dest.Add((float)pen);
			dest.Add(0);
		}

		/// <summary>
		/// A single point is written as a jump or fire followed by a DOT that carries the duration.
		/// Two points become one DRAW_SINGLE. Longer lines use DRAW_FIRST, then DRAW, then
		/// DRAW_LAST. The caller must pass at least one point.
		/// </summary>
		private static void outputPoly(List<float> dest, List<PointF> poly, float duration, bool useFireForDot)
		{
			if (poly.Count == 1)
			{
				if (useFireForDot)
				{
					dest.Add((float)WinLaseOpcodes.FIRE);
				}
				else
				{
					dest.Add((float)WinLaseOpcodes.JUMP);
				}
				dest.Add(poly[0].X);
				dest.Add(poly[0].Y);
				dest.Add((float)WinLaseOpcodes.DOT);
				dest.Add(duration);
				dest.Add((float)0);
				return;
			}

			// Output the polygon
			dest.Add((float)WinLaseOpcodes.JUMP);
			dest.Add(poly[0].X);
			dest.Add(poly[0].Y);
			if (poly.Count == 2)
			{
				dest.Add((float)WinLaseOpcodes.DRAW_SINGLE);
				dest.Add(poly[1].X);
				dest.Add(poly[1].Y);
			}
			else
			{
				int index;
				for (index = 1; index < poly.Count; index++)
				{
					if (index == 1)
					{
						dest.Add((float)WinLaseOpcodes.DRAW_FIRST);
					}
					else if (index == (poly.Count-1))
					{
						dest.Add((float)WinLaseOpcodes.DRAW_LAST);
					}
					else
					{
						dest.Add((float)WinLaseOpcodes.DRAW);
					}
					dest.Add(poly[index].X);
					dest.Add(poly[index].Y);
				}
			}
		}

		/// <summary>
		/// Only commands that carry coordinates count toward the bounds. If no such command is
		/// present, the result is built from the MinValue and MaxValue seeds, giving a degenerate
		/// rectangle.
		/// </summary>
		public static RectangleF getBounds(float[] vectors)
		{
			// Collect up the overall bounding rectangle of the data
			int i = 0;
			// The loop reads whole three-float commands. A trailing partial command of one or two
			// floats is ignored.
			int len = vectors.Length - 2;
			float bottomValue = float.MinValue, topValue = float.MaxValue;
			float rightValue = float.MinValue, leftValue = float.MaxValue;
			while (i < len)
			{
				WinLaseOpcodes opcode = (WinLaseOpcodes)vectors[i++];
				float val1 = vectors[i++];
				float val2 = vectors[i++];
				switch (opcode)
				{
					case WinLaseOpcodes.JUMP:
					case WinLaseOpcodes.DRAW_SINGLE:
					case WinLaseOpcodes.DRAW_FIRST:
					case WinLaseOpcodes.DRAW:
					case WinLaseOpcodes.DRAW_LAST:
					case WinLaseOpcodes.FIRE:
						break;
					default:
						continue;
				}
				if (val1 > rightValue) rightValue = val1;
				if (val1 < leftValue) leftValue = val1;
				if (val2 > bottomValue) bottomValue = val2;
				if (val2 < topValue) topValue = val2;
			}
			// The Y argument is the largest Y, not the smallest. Callers rely only on Left, Width
			// and Height.
			return new RectangleF(leftValue, bottomValue, (rightValue - leftValue), (bottomValue - topValue));
		}

		private static bool IsRealPoly(List<PointF> points)
		{
			// Here we search the single follow-the-touch optimized polygon for
			// any point that differs from the first one.
			int numPts = points.Count;
			// The list must not be empty. Every point is compared against the first point, so only
			// one that differs from it makes this a real polygon.
			PointF prevPt = points[0];
			for (int i = 1; i < numPts; ++i)
			{
				if (points[i] != prevPt)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Joins polylines that share an exact endpoint, pen by pen, and writes out closed loops as
		/// soon as they form. After the scan it links leftover open ends that lie within the gap
		/// distance, and may close them.
		/// </summary>
		public static float[] ReconnectPolys(float[] vectors, float gap_dist_percent, bool close_open_polys)
		{
			// First, we need to find the "gap distance" to use. This will be
			// a percentage of the one of the overall bounding box dimensions
			// (which ever is larger) that we were given.
			// So, first get the bounds of the vectors...
			RectangleF bounds = getBounds(vectors);
			float gap_dist;

			// We will determine the gap distance that is a percentage of the
			// larger of the two dimensions of the bounding rectangle.
			gap_dist = bounds.Width;
			if (bounds.Height > gap_dist)
				gap_dist = bounds.Height;

			// Example: with bounds of 200 by 50 and a gap_dist_percent of 2, the gap distance is 4
			// units.
			gap_dist = (gap_dist * gap_dist_percent) / 100.0f;

			List<float> newVectors = new List<float>();

			Dictionary<PointF,PolyLinePen>[] optimizer;
			// Allocate dictionaries for all 9 pens...
			optimizer = new Dictionary<PointF,PolyLinePen>[9];
			// Pens 0 to 8 each get their own endpoint table, so lines drawn with different pens
			// are never joined.
			for (int n = 0; n < 9; ++n)
				optimizer[n] = new Dictionary<PointF,PolyLinePen>();

			// Now, we need to construct polygon pieces and load them into their pen slot
			int i = 0, len = vectors.Length - 2;
			int currentPen = 0;
			int lastPen = 0;
			List<PointF> poly = null;
			int num_direct_merge = 0;
			int num_reversed_merge = 0;
			int num_unclosed_opens = 0;
			int num_merged_gaps = 0;
			int num_ignored_gaps = 0;
			int num_polygons = 0;
			while (i < len)
			{
				WinLaseOpcodes opcode = (WinLaseOpcodes)vectors[i++];
				float val1 = vectors[i++];
				float val2 = vectors[i++];
				switch (opcode)
				{
					case WinLaseOpcodes.JUMP:
						poly = new List<PointF>();
						poly.Add(new PointF(val1, val2));
						break;
					case WinLaseOpcodes.DRAW_SINGLE:
					case WinLaseOpcodes.DRAW_FIRST:
					case WinLaseOpcodes.DRAW:
					case WinLaseOpcodes.DRAW_LAST:
						// This requires a preceding JUMP. A DRAW command that arrives with no open
						// poly throws a NullReferenceException.
						poly.Add(new PointF(val1, val2));
						if ((opcode == WinLaseOpcodes.DRAW_SINGLE)||(opcode == WinLaseOpcodes.DRAW_LAST))
						{
							Dictionary<PointF,PolyLinePen> dict = optimizer[currentPen];

							bool existing_poly = true;
							// Each merge can expose a new endpoint match, so the loop repeats
							// until the poly either closes into a loop or is parked in the table.
							while (true)
							{
								PointF ctrlPoint = poly[0];		// First point in the poly. Nothing can disconnect the point!
								PointF destPoint = poly[poly.Count-1];	// Poly's endpoint
								// IsRealPoly stops a line whose points all sit on one spot from
								// being treated as a closed loop.
								if ((ctrlPoint == destPoint)&&(IsRealPoly(poly)))
								{
									// This is a closed polygon, all by itself. Just draw it out as is! (Treat as new poly) (NOT FIRE!!! because it is now a closed loop, and not just a single jump and fire dot!)
									if (lastPen != currentPen)
									{
										outputPen(newVectors, currentPen);
										lastPen = currentPen;
									}
									outputPoly(newVectors, poly, 10, false);
									poly = null;
									if (existing_poly)
										num_direct_merge++;
									else
										num_polygons++;
									break;
								}

								// Now, see if the points match another in the list
								PolyLinePen plp = null;
								// Try to fit it with simple poly merge if possible
								if (dict.ContainsKey(ctrlPoint))
								{
									plp = dict[ctrlPoint];
								}
								else if (dict.ContainsKey(destPoint))
								{
									plp = dict[destPoint];
								}
								if (plp == null)
								{
									// No; add it to the dictionary
									plp = new PolyLinePen(poly, currentPen, 10);
									poly = null;
									// A closed poly whose points all coincide is stored under one
									// key only, because adding the same key twice would throw.
									dict.Add(ctrlPoint, plp);
									if (destPoint != ctrlPoint)	// Open line polygons have different start/end points!
										dict.Add(destPoint, plp);
									break;
								}
								else
								{
									// Yes; need to resolve some merge issues
									List<PointF> points = plp.points;
									// Both ends of the old poly are unhooked before splicing, and
									// the merged result is looked up again on the next pass of the
									// loop.
									dict.Remove(points[0]);
									dict.Remove(points[points.Count-1]);
									if (points[0] == destPoint)	// New shape merges with end of existing shape
									{
										// Old shape's first point matches new shape's last point
										poly.RemoveAt(poly.Count - 1);
										poly.AddRange(points);
									}
									else if (ctrlPoint == points[points.Count-1])
									{
										// New shapes' first point matches Old shape's end
										points.RemoveAt(points.Count - 1);
										points.AddRange(poly);
										poly = points;
									}
									else if (points[0] == ctrlPoint)	// New shape merges with start of existing shape
									{
										// Old shape's first point matches new shapes first point
										poly.Reverse();
										poly.RemoveAt(poly.Count - 1);
										poly.AddRange(points);
									}
									else if (destPoint == points[points.Count-1])
									{
										// New shapes' last point matches Old shape's end
										points.RemoveAt(points.Count - 1);
										poly.Reverse();
										points.AddRange(poly);
										poly = points;
									}
									num_reversed_merge++;
									existing_poly = false;
								}
							}
						}
						break;
					// Commands without coordinates pass straight through. The only one allowed
					// while a poly is open is a DOT that directly follows a lone jump point.
					default:
						// If we have a poly in progress, but get an opcode we don't want to mess with,
						// we need to flush out the polyline buffer, and load the new opcode into the
						// command queue.
						if (poly != null)
						{
							if ((opcode == WinLaseOpcodes.DOT)&&(poly.Count == 1))
							{
								// If this is a dot
								if (lastPen != currentPen)
								{
									outputPen(newVectors, currentPen);
									lastPen = currentPen;
								}
								outputPoly(newVectors, poly, opcode == WinLaseOpcodes.DOT ? val1 : 10, false);
								poly = null;
							}
							else
								throw new System.Exception("Bad opcode sequence encountered!");
						}
						else 
						{
							newVectors.Add((float)opcode);
							newVectors.Add(val1);
							newVectors.Add(val2);
						}
						break;
					// Pen numbers outside the range 0 to 8 fall back to pen 0, which keeps the
					// table index in range.
					case WinLaseOpcodes.PEN:
						currentPen = (int)val1;
						if ((currentPen < 0)||(currentPen > 8))
							currentPen = 0;
						break;
				}
			}

			// Now, build any left-over endpoints, now that we have gotten through all
			// vectors in the data.
			float gap_dist_2 = gap_dist * gap_dist;
			for (int pn = 0; pn < optimizer.Length; ++pn)
			{
				Dictionary<PointF,PolyLinePen> dict = optimizer[pn];
				Dictionary<PointF,PolyLinePen>.ValueCollection values = dict.Values;

				if (values.Count > 0)
				{
					// We are going to output all the unconnected endpoints for this pen now
					// so we need to select this pen first
					if (lastPen != pn)
					{
						outputPen(newVectors, pn);
						lastPen = pn;
					}

					List<PolyLinePen> endpoints = new List<PolyLinePen>();

					foreach (PolyLinePen plp in values)
					{
						// Open polys are listed twice in the table, once under each end, so each
						// one is added only once here.
						if (!endpoints.Contains(plp))
						{
							endpoints.Add(plp);
						}
					}

					while (endpoints.Count > 0)
					{
						// First, we need to pull an unconnected end off
						PolyLinePen plp = endpoints[0];
						endpoints.RemoveAt(0);

						// Now, get both ends of the open-poly
						PointF pointA = plp.points[0];
						PointF pointB = plp.points[(plp.points.Count) - 1];
						for (int t = 0; t < endpoints.Count; ++t)
						{
							PolyLinePen plp2 = endpoints[t];
							PointF pointC = plp2.points[0];
							PointF pointD = plp2.points[(plp2.points.Count) - 1];

							float diff_y, diff_x;
							float distance_2;

							// First, compare the begining points...
							diff_y = pointD.Y - pointA.Y;
							diff_x = pointD.X - pointA.X;
							distance_2 = (diff_y * diff_y) + (diff_x * diff_x);
							if (distance_2 <= gap_dist_2)
							{
								// We are within tolerance on one end of the polygon (the old
								// beginning point and the new end point)
								plp2.points.AddRange(plp.points);
								plp = null;
								num_merged_gaps ++;
								break;
							}
							
							// Then, compare the closing points...
							diff_y = pointD.Y - pointB.Y;
							diff_x = pointD.X - pointB.X;
							distance_2 = (diff_y * diff_y) + (diff_x * diff_x);
							if (distance_2 <= gap_dist_2)
							{
								// We are within tolerance on one end of the polygon (the old
								// beginning point and the new end point)
								plp.points.Reverse();
								plp2.points.AddRange(plp.points);
								plp = null;
								num_merged_gaps ++;
								break;
							}

							// Compare the new beginning to the end...
							diff_y = pointC.Y - pointB.Y;
							diff_x = pointC.X - pointB.X;
							distance_2 = (diff_y * diff_y) + (diff_x * diff_x);
							if (distance_2 <= gap_dist_2)
							{
								// We are within tolerance on one end of the polygon (the old
								// beginning point and the new end point)
								plp2.points.InsertRange(0, plp.points);
								plp = null;
								num_merged_gaps ++;
								break;
							}
							
							// Then, compare the new beginning to the old beginning...
							diff_y = pointC.Y - pointA.Y;
							diff_x = pointC.X - pointA.X;
							distance_2 = (diff_y * diff_y) + (diff_x * diff_x);
							if (distance_2 <= gap_dist_2)
							{
								// We are within tolerance on one end of the polygon (the old
								// beginning point and the new end point)
								plp.points.Reverse();
								plp2.points.InsertRange(0, plp.points);
								plp = null;
								num_merged_gaps ++;
								break;
							}
						}
						if (plp != null)
						{
							// An open end that finds no partner is closed always when
							// close_open_polys is set. Otherwise it is closed only if its own two
							// ends lie within the gap distance.
							if (pointA != pointB)
							{
								if (close_open_polys)
								{
									plp.points.Add(pointA);
									num_unclosed_opens++;
								}
								else
								{
									// Compare the two points to make sure they are really close (as close
									// as we would need to close the polygon...
									float diff_y = pointB.Y - pointA.Y;
									float diff_x = pointB.X - pointA.X;
									float distance_2 = (diff_y * diff_y) + (diff_x * diff_x);
									if (distance_2 <= gap_dist_2)
									{
										// We are within tolerance on one end of the polygon (the old
										// beginning point and the new end point)
										plp.points.Add(pointA);
										num_unclosed_opens++;
									}
									else
									{
										num_ignored_gaps++;
									}
								}
							}
							outputPoly(newVectors, plp.points, 10, false);
							num_polygons ++;
						}
					}
				}
			}
			return newVectors.ToArray();
		}

		/// <summary>
		/// Removes polyline nodes whose accumulated change of direction stays within
		/// the given tolerance, so the path can be rendered smoothly with fewer nodes.
		/// </summary>
		/// <param name="vectors">Vector command stream</param>
		/// <param name="degrees_tolerance">Maximum accumulated turn, in degrees, that may be dropped</param>
		public static float[] ReduceNodes(float[] vectors, double degrees_tolerance)
		{
			// Out deal here is to remove points within the polys that aren't really
			// needed to get a smooth translation rendering from the galvos.
			List<float> newVectors = new List<float>();
			// Example: a tolerance of 2 degrees equals about 0.0349 radians.
			double radians_tolerance = ((double)degrees_tolerance * Math.PI) / 180.0;

			int i = 0;
			int n = vectors.Length - 2;
			WinLaseOpcodes code1 = WinLaseOpcodes.NULL;
			float prevVal = 0, prevVal2 = 0;
			WinLaseOpcodes code2 = WinLaseOpcodes.NULL;
			float val = 0, val2 = 0;
			int state = 0;
			double totalAngle = 0.0;
			int double_points = 0;
			int identical_points = 0;
			int skipped_points = 0;
			int node_skipped_points = 0;
			int maintained_points = 0;
			int maintained_links = 0;
			while (i < n)
			{
				WinLaseOpcodes opcode = (WinLaseOpcodes)vectors[i++];
				float val1 = vectors[i++];
				float val2_l = vectors[i++];
				switch (opcode)
				{
				case WinLaseOpcodes.JUMP:
					code1 = opcode;
					prevVal = val1;
					prevVal2 = val2_l;
					state = 1;
					totalAngle = 0.0;
					continue;
				case WinLaseOpcodes.DRAW_FIRST:
					maintained_links++;
					if (state == 1)
					{
						// If state == 1, we need to save this off and see if we can just move it...
						state = 2;
						code2 = opcode;
						val = val1;
						val2 = val2_l;
						continue;
					}
					else
						throw new System.Exception("Something went wrong!");
				case WinLaseOpcodes.DRAW:
				case WinLaseOpcodes.DRAW_LAST:
					if (state == 2)
					{
						// First, we need to determine if we are within our error tolerance. In this
						// Circumstance it is always a tiny vector, so the determination is whether
						// that vector lands on the line formed by the two end-vectors.
						// If we are within the tolerance, we can bypass the output of this vector.
						bool self = false;
					
						// NULL VECTOR GETS DISPOSED OF RIGHT AWAY! (NEW)
						float diff_x1 = val - prevVal;
						float diff_y1 = val2 - prevVal2;
						float diff_x2 = val1 - val;
						float diff_y2 = val2_l - val2;
						// A zero-length segment on either side of the middle node leaves no
						// direction to measure, so the node is always dropped.
						if (((diff_x1 == 0)&&(diff_y1 == 0))||
							((diff_x2 == 0)&&(diff_y2 == 0)))
						{
							self = true;
							double_points++;
							if ((diff_x1 == 0)&&(diff_y1 == 0))
								identical_points++;
						}
						else
						{
							// This computes the angular difference between prev and next node-pair.
							// It does it in a way that preserves sign and handles wrap-around for well
							// defined subvector normalization...
							double angle = Math.Atan2(diff_y1, diff_x1);
							double next_angle = Math.Atan2(diff_y2, diff_x2);
							double difference = next_angle - angle;
						
							// The difference is wrapped into the range -π to π, so turning across
							// the ±180° line reads as a small turn. Example: 170° minus -170°
							// counts as -20°, not 340°.
							if (difference > Math.PI)
								difference -= 2.0 * Math.PI;
							if (difference < -Math.PI)
								difference += 2.0 * Math.PI;
						
							totalAngle += difference;

							// The turn is summed across consecutive dropped nodes, so many small
							// bends cannot add up to more than the tolerance overall.
							if (Math.Abs(totalAngle) <= radians_tolerance)
							{
								// Self (the node being considered) falls within the
								// maximum deviation allowed by 'degrees_tolerance'
								// we can let the node get optimized away!
								self = true;
							}
						}

						if (self)
						{
							skipped_points ++;
							// Then, we want to construct just one vector and push it out...
							if (code1 == WinLaseOpcodes.JUMP)
							{
								// Special case for head of poly. Use data from firstNode and
								// specify last...
								if (opcode == WinLaseOpcodes.DRAW_LAST)
								{
									// Special case; Boundry condition where the line is optimized
									// into a complete node; convert to complete node, and don't give up/crap-out!
									newVectors.Add((float)code1);
									newVectors.Add(prevVal);
									newVectors.Add(prevVal2);
									// Here, make our output a single line
									opcode = WinLaseOpcodes.DRAW_SINGLE;
									state = 0;
									maintained_points++;
									break;
								}
								// Here, we want to collect the new node to
								// patch the front of the series And continue
								// collecting for the tail end...
								val = val1;
								val2 = val2_l;
								continue;
							}
							// Otherwise, treat it like any other node, and just
							// connect it up, skipping 'val', etc
							if (opcode == WinLaseOpcodes.DRAW_LAST)
							{
								// Folks, this one is easy! This is the nasty boundry condition, where we can
								// purge both lines out of the buffer!
								newVectors.Add((float)code1);
								newVectors.Add(prevVal);
								newVectors.Add(prevVal2);
								// Don't collect any more, just shift our state, and carry on!
								state = 0;
								break;
							}
							code2 = opcode;
							val = val1;
							val2 = val2_l;
							continue;
						}

						// Otherwise, don't optimize this combo of node positions!
						totalAngle = 0.0;
						
						node_skipped_points ++;

						// Now, send the three points for this node (or two points for the last node!)
						newVectors.Add((float)code1);
						newVectors.Add(prevVal);
						newVectors.Add(prevVal2);

						if (opcode == WinLaseOpcodes.DRAW_LAST)
						{
							// Special case; straggler second node! Send it back into the
							// mix, and skip the normal update code (which just loads in
							// more nodes...
							newVectors.Add((float)code2);
							newVectors.Add(val);
							newVectors.Add(val2);
							state = 0;
							break;
						}

						// If we are full up on bufferred nodes, dump one, and shuffle
						// the others up...
						code1 = code2;
						prevVal = val;
						prevVal2 = val2;

						// Value load-up for the new node
						code2 = opcode;
						val = val1;
						val2 = val2_l;
						continue;
					}
					// DRAW or DRAW_LAST without a preceding JUMP and DRAW_FIRST throws.
					throw new System.Exception("Something went wrong!");
				default:
					// If state is not 0, then drag the bufferred nodes back into the pile
					if (state > 0)
					{
						newVectors.Add((float)code1);
						newVectors.Add(prevVal);
						newVectors.Add(prevVal2);
						if (state > 1)
						{
							newVectors.Add((float)code2);
							newVectors.Add(val);
							newVectors.Add(val2);
						}
						state = 0;
					}
					break;
				}
				newVectors.Add((float)opcode);
				newVectors.Add(val1);
				newVectors.Add(val2_l);
			}
			return newVectors.ToArray();
		}

		/// <summary>
		/// Greedy nearest-neighbour ordering: starting from the given point, it repeatedly picks
		/// the path whose first point is closest to the end of the last path output. Paths are
		/// never reversed.
		/// </summary>
		public static float[] SortPolys(float[] vectors, float start_x, float start_y)
		{
			// In this function we reorder polygons to find the absolute nearest polygon to
			// the given start point every step of the way...
			// first, snap line-starts, jumps, and fires (and dots), into a list of points
			// and store them in the specified pen slot...
			//
			// Then pass back over the reordered end points, and output them
			// in nearest neighbor fashion to create a 'close coalesced' drawing...

			List<float> newVectors = new List<float>();

			// First, we need to build up a poly list...
			List<PolyLinePen> polylines = new List<PolyLinePen>();
			int i = 0, len = vectors.Length - 2;
			int currentPen = 0;
			List<PointF> workingLine = null;

			// Before the first DOT, the value is FIRE, so a DOT with no preceding JUMP is treated
			// as a fired dot.
			WinLaseOpcodes priorOpcode = WinLaseOpcodes.FIRE;

			while (i < len)
			{
				WinLaseOpcodes opcode = (WinLaseOpcodes)vectors[i++];
				float val1 = vectors[i++];
				float val2_l = vectors[i++];
				switch (opcode)
				{
				case WinLaseOpcodes.DRAW_SINGLE:
				case WinLaseOpcodes.DRAW_FIRST:
				case WinLaseOpcodes.DRAW:
				case WinLaseOpcodes.DRAW_LAST:
					workingLine.Add(new PointF(val1, val2_l));
					if ((opcode == WinLaseOpcodes.DRAW_SINGLE)||(opcode == WinLaseOpcodes.DRAW_LAST))
					{
						PolyLinePen newPoly = new PolyLinePen(workingLine, currentPen, 10);
						polylines.Add(newPoly);
						workingLine = null;
					}
					break;
				case WinLaseOpcodes.DOT:
				{
					int newPen = -1;
					if (priorOpcode == WinLaseOpcodes.FIRE)
					{
						// Treat it as end of the poly that was interrupted with the dot...
						newPen = -2;
					}
					PolyLinePen newPoly = new PolyLinePen(workingLine, currentPen, val1);
					newPoly.dotMarker = newPen;
					polylines.Add(newPoly);
					workingLine = null;
				}
					break;
				default:
					if ((opcode == WinLaseOpcodes.JUMP)||(opcode == WinLaseOpcodes.FIRE))
					{
						priorOpcode = opcode;
						// Create a new working line
						workingLine = new List<PointF>();
						// Add in the jump start as an endpoint to look for...
						workingLine.Add(new PointF(val1, val2_l));
					}
					else
					{
						newVectors.Add((float)opcode);
						newVectors.Add(val1);
						newVectors.Add(val2_l);
					}
					break;
				case WinLaseOpcodes.PEN:
					currentPen = (int)val1;
					if ((currentPen < 0)||(currentPen > 8))
						currentPen = 0;
					break;
				}
			}

			// The output restarts with pen 0 assumed, so a path on pen 0 emits no pen command
			// before it.
			currentPen = 0;
			PointF currentEnd = new PointF(start_x, start_y);
			while (polylines.Count > 0)
			{
				// Find the polyline with the point closest to the passed point...
				// Initially, set to a really long distance, so the first check always
				// puts us at the correct array element...
				float distance = float.MaxValue;
				int found = -1;
				for (int j = 0; j < polylines.Count; ++j)
				{
					// First try just comparing the end points of this line;
					// If nothing is closer than the max distances, then try more fine
					// grained distance resolution to pick between more elegant solutions...
					PointF end = polylines[j].points[0];	// Ignore "points between" that may be closer!
					float diff_x = end.X - currentEnd.X;
					float dist_X = diff_x * diff_x;
					// The X distance alone is used as a quick reject, and the full squared
					// distance is computed only when it could still win.
					if (dist_X <= distance)
					{
						float diff_y = end.Y - currentEnd.Y;
						float delta_2 = dist_X + (diff_y * diff_y);
						if (delta_2 < distance)
						{
							distance = delta_2;
							found = j;

							// A line that starts right ON the current endpoint cannot be
							// beaten by any other line, so take it at once.
							if (delta_2 == 0.0f)
								break;
						}
					}
				}

				// Pull the path part out of the polylines...
				PolyLinePen workLine = polylines[found];
				polylines.RemoveAt(found);

				currentEnd = workLine.points[workLine.points.Count-1];
				// Now output the pens and polys...
				if ((workLine.pen >= 0)&&(workLine.pen != currentPen))
				{
					currentPen = workLine.pen;
					outputPen(newVectors, currentPen);
				}
				bool fireAtFirst = true;
				if (workLine.dotMarker == -1)
				{
					fireAtFirst = false;
				}
				outputPoly(newVectors, workLine.points, workLine.duration, fireAtFirst);
			}

			// Return the reordered vectors...
			return newVectors.ToArray();
		}

		/// <summary>
		/// Builds an outline from the highest and lowest Y seen in each of numslices+1 columns
		/// across the width. The result is reduced with a 2° tolerance.
		/// </summary>
		public static float[] ShrinkWrap(float[] vectors, int numslices)
		{
			// In this function we shrink the overall polygon maxtrix to fit in
			// a rectangle, and then we scane-convert every part of the image to
			// see where it definitively lands in comparison to other parts of
			// the image...
			RectangleF bounds = getBounds(vectors);
			float left = bounds.Left;
			int xslices = numslices + 1;
			// If numslices is zero or the width is zero, this gives an infinite step or NaN and
			// the column index is undefined.
			float xstep = bounds.Width / numslices;
			float xhalfstep = xstep / 2.0f;
			float[] bottoms = new float[xslices];
			float[] tops = new float[xslices];
			for (int j = 0; j < xslices; ++j)
			{
				bottoms[j] = float.MinValue;
				tops[j] = float.MaxValue;
			}
			int i = 0, len = vectors.Length - 2;
			PointF lastPoint = PointF.Empty, point = PointF.Empty;
			while (i < len)
			{
				WinLaseOpcodes opcode = (WinLaseOpcodes)vectors[i++];
				float val1 = vectors[i++];
				float val2 = vectors[i++];
				switch (opcode)
				{
					case WinLaseOpcodes.JUMP:
						lastPoint = new PointF(val1, val2);
						break;
					case WinLaseOpcodes.DRAW_SINGLE:
					case WinLaseOpcodes.DRAW_FIRST:
					case WinLaseOpcodes.DRAW:
					case WinLaseOpcodes.DRAW_LAST:
						point = new PointF(val1, val2);

						// The half step rounds each X to the nearest column. Example: with left 0
						// and step 10, an X of 14 goes to column 1 and an X of 16 to column 2.
						int from = (int)((lastPoint.X - left + xhalfstep) / xstep);
						int to = (int)((point.X - left + xhalfstep) / xstep);
						float lastY = lastPoint.Y, y = point.Y;
						if (to < from)
						{
							int tmpi = from;
							from = to;
							to = tmpi;
							float tmpf = lastY;
							lastY = y;
							y = tmpf;
						}
						if (from < 0) from = 0;
						if (from >= xslices) from = xslices - 1;
						if (to < 0) to = 0;
						if (to >= xslices) to = xslices - 1;
						float step = 0;
						// Y is interpolated linearly across the columns the segment covers, so
						// long segments fill every column between their ends.
						if (to != from) step = (y - lastY) / (to - from);
						for (int j = from; j <= to; ++j)
						{
							if (lastY > bottoms[j]) bottoms[j] = lastY;
							if (lastY < tops[j]) tops[j] = lastY;
							lastY += step;
						}

						lastPoint = point;
						break;
				}
			}

			// Now, construct a poly from the tops and bottoms, in the order they
			// are arranged...
			List<PointF> poly = new List<PointF>();
			float x = left;
			for (int k = 0; k < xslices; ++k)
			{
				// Columns that no segment touches are skipped, so the outline bridges the gap
				// between them.
				if (bottoms[k] != float.MinValue)
					poly.Add(new PointF(x, bottoms[k]));
				x += xstep;
			}
			for (int k = xslices - 1; k >= 0; --k)
			{
				x -= xstep;
				if (tops[k] != float.MaxValue)
					poly.Add(new PointF(x, tops[k]));
			}
			// Now, tie down the end of the shape
			poly.Add(poly[0]);

			// Get the poly back onto a vector list
			List<float> newVectors = new List<float>();
			outputPoly(newVectors, poly, 10, false);

			// Now, reduce full scan node density a bit...
			return ReduceNodes(newVectors.ToArray(), 2.0);
		}

		/// <summary>
		/// Removes exact repeats within each pen, keeping the first one seen. Survivors are grouped
		/// by pen, so the original order across pens is lost.
		/// </summary>
		public static float[] DupRemove(float[] vectors)
		{
			// Here we drop every polyline that exactly repeats another polyline
			// drawn with the same pen, then output the survivors pen by pen...
			List<float> newVectors = new List<float>();

			List<PolyLinePen>[] penPolys;
			// Allocate lists for all 9 pens...
			penPolys = new List<PolyLinePen>[9];
			for (int n = 0; n < 9; ++n)
				penPolys[n] = new List<PolyLinePen>();

			int i = 0, len = vectors.Length - 2;
			int currentPen = 0;
			int lastPen = 0;
			List<PointF> poly = null;
			int num_duplicates = 0;
			while (i < len)
			{
				WinLaseOpcodes opcode = (WinLaseOpcodes)vectors[i++];
				float val1 = vectors[i++];
				float val2 = vectors[i++];
				switch (opcode)
				{
					case WinLaseOpcodes.JUMP:
						poly = new List<PointF>();
						poly.Add(new PointF(val1, val2));
						break;
					case WinLaseOpcodes.DRAW_SINGLE:
					case WinLaseOpcodes.DRAW_FIRST:
					case WinLaseOpcodes.DRAW:
					case WinLaseOpcodes.DRAW_LAST:
						poly.Add(new PointF(val1, val2));
						if ((opcode == WinLaseOpcodes.DRAW_SINGLE)||(opcode == WinLaseOpcodes.DRAW_LAST))
						{
							PolyLinePen plp = new PolyLinePen(poly, currentPen, 10);
							poly = null;
							List<PolyLinePen> penList = penPolys[currentPen];
							bool duplicate = false;
							for (int t = 0; t < penList.Count; ++t)
							{
								if (plp.Equals(penList[t]))
								{
									duplicate = true;
									break;
								}
							}
							if (!duplicate)
								penList.Add(plp);
							else
								num_duplicates++;
						}
						break;
					default:
						// Flush a pending dot, or pass the opcode straight through
						if (poly != null)
						{
							// Dots are written straight away and never take part in duplicate
							// checks.
							if ((opcode == WinLaseOpcodes.DOT)&&(poly.Count == 1))
							{
								if (lastPen != currentPen)
								{
									outputPen(newVectors, currentPen);
									lastPen = currentPen;
								}
								outputPoly(newVectors, poly, val1, false);
								poly = null;
							}
							else
								throw new System.Exception("Bad opcode sequence encountered!");
						}
						else
						{
							newVectors.Add((float)opcode);
							newVectors.Add(val1);
							newVectors.Add(val2);
						}
						break;
					case WinLaseOpcodes.PEN:
						currentPen = (int)val1;
						if ((currentPen < 0)||(currentPen > 8))
							currentPen = 0;
						break;
				}
			}

			// Now output the unique polylines, grouped by pen
			for (int pn = 0; pn < penPolys.Length; ++pn)
			{
				List<PolyLinePen> uniquePolys = penPolys[pn];
				if (uniquePolys.Count > 0)
				{
					// A pen command is always written before each non-empty group, even when that
					// pen is already active.
					outputPen(newVectors, pn);
					foreach (PolyLinePen unique in uniquePolys)
					{
						// Duplicate checks compare points in order and ignore duration and
						// direction.
						outputPoly(newVectors, unique.points, unique.duration, true);
					}
				}
			}
			return newVectors.ToArray();
		}
	}
	#endregion	// End of Line Optimization private classes
}

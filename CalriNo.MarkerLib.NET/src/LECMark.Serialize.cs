/*
 * Turns this object's settings into named property records and reads them back, sets which
 * properties the inspector shows, and draws the object's vector lists, its array copies and its
 * editable nodes. PropertiesToBytes writes one header per property, NumProperties must give the
 * same total, and PropertyFromBytes matches records back by name, or by struct name and rank for
 * collection items. Drawing takes its pens from the cache that CacheDrawingPens fills from the
 * current layer. Node editing runs in a fixed order: RenderPolySegmentList builds the vectors from
 * OutlineList, DrawSegments sets each node's screen handle rectangle, and SegmentHitTestHelper
 * then tests the mouse against those rectangles.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using System.Linq;

using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.SolbeLia;
using CalriNo.LocalizedStrings;
using MarkLib;

namespace CalriNo.MarkerLib.NET
{
	public partial class LECMark
	{
		#region Private Functions
		/// <summary>
		/// This must count one entry for every header PropertiesToBytes writes, the collection
		/// entries included. HasFrame is read but not written, so it is not counted.
		/// </summary>
		protected override int NumProperties(int ACount)
		{
			// The thirty scalar counts follow the same order as the thirty scalar writes in
			// PropertiesToBytes, so a property added on one side without the other is easy to spot
			// by pairing the lists.
			ACount++; //LayerName
			ACount++; //LockAspectRatio
			ACount++; //RuntimeUpdateMode
			ACount++; //RuntimeUIUpdate
			ACount++; //Mirror
			ACount++; //MarkOutline
			ACount++; //UsePens
			ACount++; //MarkFill
			ACount++; //MarkFillFirst
			ACount++; //MarkFrame
			ACount++; //MarkInArray
			ACount++; //GroupMembership
			ACount++; //MOTFCharReset
			ACount++; //MOTFResetJumpDelay
			ACount++; //MOTFCharResetJumpDelay
			ACount++; //LeadinXJump;
			ACount++; //LeadinYJump;
			ACount++; //LeadinZJump;
			ACount++; //EnableBeginReset;
			ACount++; //BeginResetX;
			ACount++; //BeginResetY;
			ACount++; //BeginResetZ;
			ACount++; //EndResetX;
			ACount++; //EndResetY;
			ACount++; //EndResetZ;
			ACount++; //MOTFObjectSpacing;
			ACount++; //MOTFCharacterSpacing;
			ACount++; //ArrayPreviewIndexColor
			ACount++; //ShowArrayPreviewIndex
			ACount++; //LocationOrigin

			// Each collection adds its item count times the per-item record count, so three
			// outline passes add three times OutlinePass.NumProperties(); the writes below loop
			// over the same four collections item by item.
			ACount += outlinePassCollection.Count * OutlinePass.NumProperties(); //OutlinePass
			ACount += penParametersCollection.Count * MarkParameters.NumProperties(); //PenParameters
			ACount += fillPassCollection.Count * FillPass.NumProperties(); //FillPass
			ACount += arrayCellCollection.Count * ArrayCell.NumProperties(); //ArrayCell

			// The motor profile is a single object, so its record count is added once and not
			// multiplied by any item count.
			ACount += MotorProfile.NumProperties(); //MotorSettingsProfile
			// The base class adds its own records to the running total, so the value returned
			// covers the whole inheritance chain.
			return base.NumProperties(ACount);
		}

		/// <summary>
		/// Reads one saved property into this object. Names that are not matched go to the base
		/// class. Indexed records create collection items on demand, so records can arrive in any
		/// order.
		/// </summary>
		protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
		{
			// String.Equals compares ordinally and with case, so a record whose name differs only
			// in case is not matched here and goes to the base class.
			if (propRecord.propertyName.Equals("LayerName"))
			{
				// The size is in bytes and UTF-16 uses two bytes per character, so a 10-byte
				// record gives a five-character name; setting LayerName also rebuilds the pen
				// cache through the setter.
				LayerName = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("LockAspectRatio"))
			{
				// BitConverter.ToBoolean reads the single byte at the offset and treats any
				// non-zero value as true.
				LockAspectRatio = Convert.ToBoolean(BitConverter.ToBoolean(byteArray, propRecord.dataOffset));
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("RuntimeUpdateMode"))
			{
				// The stored int is cast to the enum without a range check, so an unknown number
				// is kept as it is.
				RuntimeUpdateMode = (RuntimeUpdateMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("RuntimeUIUpdate"))
			{
				RuntimeUIUpdate = Convert.ToBoolean(BitConverter.ToBoolean(byteArray, propRecord.dataOffset));
				return LECResponse.OK;
			}
			else if (propRecord.structName.Equals("OutlinePass"))
			{
				// Collection items are matched by structName, and arrayRank gives their index; a
				// negative rank is refused as a file error before any item is created.
				if (propRecord.arrayRank < 0)
				{
					return LECResponse.FileIO;
				}

				OutlinePass outlinePass = null;
				// A record for a rank past the end adds just one item. Ranks that skip ahead are
				// put in the next free slot, not at their stated rank.
				if (outlinePassCollection.Count < propRecord.arrayRank + 1)
				{
					//Create and add OutlinePass
					outlinePass = new OutlinePass(this);
					outlinePassCollection.Add(outlinePass);
				}
				else
				{
					// A rank that already has an item reuses it, so every record for one pass
					// fills in the same object.
					outlinePass = outlinePassCollection[propRecord.arrayRank];
				}

				// The pass decodes its own field from propertyName and the data, and its result
				// becomes the result of this method.
				return OutlinePass.PropertyFromBytes(ref outlinePass, ref byteArray, ref propRecord);
			}
			else if (propRecord.structName.Equals("FillPass"))
			{
				// Fill passes follow the same rank rules as outline passes: a negative rank is a
				// file error and a rank past the end adds one new item.
				if (propRecord.arrayRank < 0)
				{
					return LECResponse.FileIO;
				}

				FillPass fillPass = null;
				if (fillPassCollection.Count < propRecord.arrayRank + 1)
				{
					//Create and add FillPass
					fillPass = new FillPass(this);
					fillPassCollection.Add(fillPass);
				}
				else
				{
					fillPass = fillPassCollection[propRecord.arrayRank];
				}

				return FillPass.PropertyFromBytes(ref fillPass, ref byteArray, ref propRecord);
			}
			else if (propRecord.structName.Equals("PenParameters"))
			{
				// Pen parameter records use the same rank rules, with items created as
				// MarkParameters owned by this object.
				if (propRecord.arrayRank < 0)
				{
					return LECResponse.FileIO;
				}

				MarkParameters penParams = null;
				if (penParametersCollection.Count < propRecord.arrayRank + 1)
				{
					//Create and add Parameters
					penParams = new MarkParameters(this);
					penParametersCollection.Add(penParams);
				}
				else
				{
					penParams = penParametersCollection[propRecord.arrayRank];
				}

				return MarkParameters.PropertyFromBytes(ref penParams, ref byteArray, ref propRecord);
			}
			else if (propRecord.structName.Equals("ArrayCell"))
			{
				// Array cell records use the same rank rules; the cells are read into this
				// object's own collection, not the group's collection that ArrayCellColl may
				// return.
				if (propRecord.arrayRank < 0)
				{
					return LECResponse.FileIO;
				}

				ArrayCell arrayCell = null;
				if (arrayCellCollection.Count < propRecord.arrayRank + 1)
				{
					//Create and add ArrayCell
					arrayCell = new ArrayCell(this);
					arrayCellCollection.Add(arrayCell);
				}
				else
				{
					arrayCell = arrayCellCollection[propRecord.arrayRank];
				}

				return ArrayCell.PropertyFromBytes(ref arrayCell, ref byteArray, ref propRecord);
			}
			else if (propRecord.structName.Equals("MotorSettingsProfile"))
			{
				// The motor profile is one object, so its records carry no rank and go straight to
				// it.
				return MotorProfile.PropertyFromBytes(ref motorSettingsProfile, ref byteArray, ref propRecord);
			}
			else if (propRecord.propertyName.Equals("NativeOutlineList"))
			{
				// An empty record leaves the current outline and bounds as they were and still
				// reports OK.
				if (propRecord.size > 0)
				{
					// The range check comes before the copy, so a record that claims more bytes
					// than the buffer holds returns FileIO and does not throw from BlockCopy.
					if (!IsByteRangeInArray(byteArray, propRecord.dataOffset, propRecord.size))
					{
						return LECResponse.FileIO;
					}

					// Only whole floats are kept, so a size of 10 bytes gives 2 floats and the
					// last 2 bytes are dropped.
					int num = propRecord.size / 4;
					this.OutlineList = new float[num];
					Buffer.BlockCopy(byteArray, propRecord.dataOffset, this.OutlineList, 0, num * 4);
					// The bounds are read back from the loaded outline, which keeps
					// BoundingRectangle in step with OutlineList.
					boundingRectangle = drawingutils.GetBoundingRectF(this.OutlineList);
				}
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("NativeFillList"))
			{
				if (propRecord.size > 0)
				{
					if (!IsByteRangeInArray(byteArray, propRecord.dataOffset, propRecord.size))
					{
						return LECResponse.FileIO;
					}

					int num = propRecord.size / 4;
					// The same whole-float rule applies here, but loading fill data does not
					// change the bounds.
					this.FillDisplayList = new float[num];
					Buffer.BlockCopy(byteArray, propRecord.dataOffset, this.FillDisplayList, 0, num * 4);
				}
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("AffineTransformArray"))
			{
				// A fresh zeroed array is made before the range check, so a record that fails the
				// check still leaves the transform as six zeros.
				AffineTransformArray = new double[6];
				// At most six doubles, 48 bytes, are read. A shorter record fills only the leading
				// entries and leaves the rest at zero.
				int copySize = Math.Min(propRecord.size, AffineTransformArray.Length * sizeof(double));
				// A 24-byte record copies three doubles, and a record longer than 48 bytes is cut
				// to 48.
				if (!IsByteRangeInArray(byteArray, propRecord.dataOffset, copySize))
				{
					return LECResponse.FileIO;
				}

				Buffer.BlockCopy(byteArray, propRecord.dataOffset, AffineTransformArray, 0, copySize);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("Mirror"))
			{
				// The record is named Mirror, the same name PropertiesToBytes writes for
				// ObjectMirror.
				ObjectMirror = (ImageMirror)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("MarkOutline"))
			{
				MarkOutline = Convert.ToBoolean(BitConverter.ToBoolean(byteArray, propRecord.dataOffset));
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("UsePens"))
			{
				UsePens = Convert.ToBoolean(BitConverter.ToBoolean(byteArray, propRecord.dataOffset));
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("MarkFill"))
			{
				MarkFill = Convert.ToBoolean(BitConverter.ToBoolean(byteArray, propRecord.dataOffset));
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("MarkFillFirst"))
			{
				MarkFillFirst = Convert.ToBoolean(BitConverter.ToBoolean(byteArray, propRecord.dataOffset));
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("MarkFrame"))
			{
				MarkFrame = Convert.ToBoolean(BitConverter.ToBoolean(byteArray, propRecord.dataOffset));
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("MarkInArray"))
			{
				MarkInArray = Convert.ToBoolean(BitConverter.ToBoolean(byteArray, propRecord.dataOffset));
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("HasFrame"))
			{
				// This record is written straight to the field, so the HasFrame property setter is
				// not involved.
				hasFrame = Convert.ToBoolean(BitConverter.ToBoolean(byteArray, propRecord.dataOffset));
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("GroupMembership"))
			{
				// The branches without a return fall through to the OK at the end of the method.
				GroupMembership = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
			}
			else if (propRecord.propertyName.Equals("MOTFCharReset"))
			{
				MOTFCharReset = Convert.ToBoolean(BitConverter.ToBoolean(byteArray, propRecord.dataOffset));
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("MOTFResetJumpDelay"))
			{
				// This goes through the setter, so a stored delay outside 1 to 100000 is dropped
				// and the earlier value, 100 by default, stays.
				MOTFResetJumpDelay = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
			}
			else if (propRecord.propertyName.Equals("MOTFCharResetJumpDelay"))
			{
				MOTFCharResetJumpDelay = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
			}
			else if (propRecord.propertyName.Equals("LeadinXJump"))
			{
				// The setter drops anything outside the Int16 range, so a stored 40000 leaves the
				// jump at its earlier value.
				LeadinXJump = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
			}
			else if (propRecord.propertyName.Equals("LeadinYJump"))
			{
				LeadinYJump = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
			}

			else if (propRecord.propertyName.Equals("LeadinZJump"))
			{
				LeadinZJump = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
			}
			else if (propRecord.propertyName.Equals("EnableBeginReset"))
			{
				// The enable flag returns OK at once; the three begin reset offsets that follow
				// use the Int16-checked setters.
				EnableBeginReset = Convert.ToBoolean(BitConverter.ToBoolean(byteArray, propRecord.dataOffset));
				return LECResponse.OK;
			}
			else if (propRecord.propertyName.Equals("BeginResetX"))
			{
				// Like the lead-in jumps, each reset offset outside -32768 to 32767 is dropped by
				// its setter.
				BeginResetX = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
			}
			else if (propRecord.propertyName.Equals("BeginResetY"))
			{
				BeginResetY = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
			}

			else if (propRecord.propertyName.Equals("BeginResetZ"))
			{
				BeginResetZ = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
			}
			else if (propRecord.propertyName.Equals("EndResetX"))
			{
				// End reset offsets are read here, but the EnableEndReset flag has no record in
				// this method.
				EndResetX = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
			}
			else if (propRecord.propertyName.Equals("EndResetY"))
			{
				EndResetY = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
			}

			else if (propRecord.propertyName.Equals("EndResetZ"))
			{
				EndResetZ = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
			}
			else if (propRecord.propertyName.Equals("MOTFObjectSpacing"))
			{
				// The object spacing setter ignores negative values, while the character spacing
				// setter next has no check.
				MOTFObjectSpacing = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
			}
			else if (propRecord.propertyName.Equals("MOTFCharacterSpacing"))
			{
				MOTFCharacterSpacing = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
			}
			else if (propRecord.propertyName.Equals("ArrayPreviewIndexColor"))
			{
				// A color string that will not parse is skipped, so the default preview color
				// stays and loading goes on.
				try
				{
					// The color is stored as UTF-16 text and parsed by ColorTranslator.FromHtml,
					// which takes both named colors and # hex forms.
					var colorString = new UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
					ArrayPreviewIndexColor = ColorTranslator.FromHtml(colorString);
					return LECResponse.OK;
				}
				catch
				{
					// Have no control over old color strings.
					return LECResponse.OK;
				}
			}
			else if (propRecord.propertyName.Equals("ShowArrayPreviewIndex"))
			{
				// This branch has no return of its own and ends at the shared OK.
				ShowArrayPreviewIndex = Convert.ToBoolean(BitConverter.ToBoolean(byteArray, propRecord.dataOffset));
			}
			else if (propRecord.propertyName.Equals("LocationOrigin"))
			{
				// The origin is cast from int without a range check, like the other enum records.
				LocationOrigin = (LocationOrigin2D)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return LECResponse.OK;
			}
			else
			{
				// Names not handled here go to the base class, and whatever it returns is passed
				// up unchanged.
				return base.PropertyFromBytes(ref byteArray, ref propRecord);
			}

			return LECResponse.OK;
		}

		/// <summary>
		/// The comparison is written as offset &lt;= Length - size so that offset + size cannot
		/// overflow.
		/// </summary>
		private static bool IsByteRangeInArray(byte[] byteArray, int offset, int size)
		{
			// Example: with a 100-byte array, offset 96 and size 8 gives 96 <= 92, which is false;
			// offset 100 and size 0 gives 100 <= 100, which is true.
			return byteArray != null && offset >= 0 && size >= 0 && offset <= byteArray.Length - size;
		}

		/// <summary>
		/// Writes each property as a header record. The names must match PropertyFromBytes and the
		/// count must match NumProperties. Strings are stored as UTF-16 and colors as HTML strings.
		/// </summary>
		protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
		{
			byte[] byteValueArray = null;
			// The LayerName getter refreshes the name from CurrentLayer, so the name saved is the
			// current layer's name.
			byteValueArray = new UnicodeEncoding().GetBytes(LayerName);
			// An empty struct name and rank 0 mark a plain scalar; the collection writes below
			// pass their struct name and item index instead, and the reader uses these to tell the
			// two apart.
			objutils.GetPropertyHeaders(ref byteArray, "", "LayerName", ref byteValueArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			byteValueArray = BitConverter.GetBytes(LockAspectRatio);
			objutils.GetPropertyHeaders(ref byteArray, "", "LockAspectRatio", ref byteValueArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			// Enums are saved as 4-byte ints, which is what the int casts in PropertyFromBytes
			// expect.
			byteValueArray = BitConverter.GetBytes((int)RuntimeUpdateMode);
			objutils.GetPropertyHeaders(ref byteArray, "", "RuntimeUpdateMode", ref byteValueArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			byteValueArray = BitConverter.GetBytes(RuntimeUIUpdate);
			objutils.GetPropertyHeaders(ref byteArray, "", "RuntimeUIUpdate", ref byteValueArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			// The record name Mirror differs from the property name ObjectMirror, and the reader
			// matches the same record name.
			byteValueArray = BitConverter.GetBytes((int)ObjectMirror);
			objutils.GetPropertyHeaders(ref byteArray, "", "Mirror", ref byteValueArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			byteValueArray = BitConverter.GetBytes(MarkOutline);
			objutils.GetPropertyHeaders(ref byteArray, "", "MarkOutline", ref byteValueArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			byteValueArray = BitConverter.GetBytes(UsePens);
			objutils.GetPropertyHeaders(ref byteArray, "", "UsePens", ref byteValueArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			byteValueArray = BitConverter.GetBytes(MarkFill);
			objutils.GetPropertyHeaders(ref byteArray, "", "MarkFill", ref byteValueArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			byteValueArray = BitConverter.GetBytes(MarkFillFirst);
			objutils.GetPropertyHeaders(ref byteArray, "", "MarkFillFirst", ref byteValueArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			byteValueArray = BitConverter.GetBytes(MarkFrame);
			objutils.GetPropertyHeaders(ref byteArray, "", "MarkFrame", ref byteValueArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			byteValueArray = BitConverter.GetBytes(MarkInArray);
			objutils.GetPropertyHeaders(ref byteArray, "", "MarkInArray", ref byteValueArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			// The group number is written as a 4-byte int, and reading it back goes through the
			// setter's 0 to 0x7FFF check.
			byteValueArray = BitConverter.GetBytes(GroupMembership);
			objutils.GetPropertyHeaders(ref byteArray, "", "GroupMembership", ref byteValueArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			byteValueArray = BitConverter.GetBytes(MOTFCharReset);
			objutils.GetPropertyHeaders(ref byteArray, "", "MOTFCharReset", ref byteValueArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			byteValueArray = BitConverter.GetBytes(MOTFResetJumpDelay);
			objutils.GetPropertyHeaders(ref byteArray, "", "MOTFResetJumpDelay", ref byteValueArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			byteValueArray = BitConverter.GetBytes(MOTFCharResetJumpDelay);
			objutils.GetPropertyHeaders(ref byteArray, "", "MOTFCharResetJumpDelay", ref byteValueArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			byteValueArray = BitConverter.GetBytes(LeadinXJump);
			objutils.GetPropertyHeaders(ref byteArray, "", "LeadinXJump", ref byteValueArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			byteValueArray = BitConverter.GetBytes(LeadinYJump);
			objutils.GetPropertyHeaders(ref byteArray, "", "LeadinYJump", ref byteValueArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			byteValueArray = BitConverter.GetBytes(LeadinZJump);
			objutils.GetPropertyHeaders(ref byteArray, "", "LeadinZJump", ref byteValueArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			byteValueArray = BitConverter.GetBytes(EnableBeginReset);
			objutils.GetPropertyHeaders(ref byteArray, "", "EnableBeginReset", ref byteValueArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			byteValueArray = BitConverter.GetBytes(BeginResetX);
			objutils.GetPropertyHeaders(ref byteArray, "", "BeginResetX", ref byteValueArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			byteValueArray = BitConverter.GetBytes(BeginResetY);
			objutils.GetPropertyHeaders(ref byteArray, "", "BeginResetY", ref byteValueArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			byteValueArray = BitConverter.GetBytes(BeginResetZ);
			objutils.GetPropertyHeaders(ref byteArray, "", "BeginResetZ", ref byteValueArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			byteValueArray = BitConverter.GetBytes(EndResetX);
			objutils.GetPropertyHeaders(ref byteArray, "", "EndResetX", ref byteValueArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			byteValueArray = BitConverter.GetBytes(EndResetY);
			objutils.GetPropertyHeaders(ref byteArray, "", "EndResetY", ref byteValueArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			byteValueArray = BitConverter.GetBytes(EndResetZ);
			objutils.GetPropertyHeaders(ref byteArray, "", "EndResetZ", ref byteValueArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			// Spacings are 4-byte floats, read back with BitConverter.ToSingle.
			byteValueArray = BitConverter.GetBytes(MOTFObjectSpacing);
			objutils.GetPropertyHeaders(ref byteArray, "", "MOTFObjectSpacing", ref byteValueArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			byteValueArray = BitConverter.GetBytes(MOTFCharacterSpacing);
			objutils.GetPropertyHeaders(ref byteArray, "", "MOTFCharacterSpacing", ref byteValueArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			// The color is saved as HTML text in UTF-16, the form the reader parses with FromHtml.
			byteValueArray = new UnicodeEncoding().GetBytes(ColorTranslator.ToHtml(ArrayPreviewIndexColor));
			objutils.GetPropertyHeaders(ref byteArray, "", "ArrayPreviewIndexColor", ref byteValueArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			byteValueArray = BitConverter.GetBytes(ShowArrayPreviewIndex);
			objutils.GetPropertyHeaders(ref byteArray, "", "ShowArrayPreviewIndex", ref byteValueArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
			byteValueArray = BitConverter.GetBytes((int)LocationOrigin);
			objutils.GetPropertyHeaders(ref byteArray, "", "LocationOrigin", ref byteValueArray, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			// Each pass writes its records under the struct name OutlinePass with its index i,
			// which is the rank the reader uses to find or create the item.
			for (int i = 0; i < outlinePassCollection.Count; i++)
			{
				OutlinePass pass = outlinePassCollection[i];
				OutlinePass.PropertiesToBytes(ref pass, ref byteArray, "OutlinePass", i, ref jumpTableStart, ref propertiesStart, ref numProperties);
			}

			// The collection blocks are written in a different order from the NumProperties sums;
			// only the total has to match, because the reader finds items by struct name and rank.
			for (int i = 0; i < fillPassCollection.Count; i++)
			{
				FillPass pass = fillPassCollection[i];
				FillPass.PropertiesToBytes(ref pass, ref byteArray, "FillPass", i, ref jumpTableStart, ref propertiesStart, ref numProperties);
			}

			// Pen parameter items are written under the struct name PenParameters, the name the
			// reader matches.
			for (int i = 0; i < penParametersCollection.Count; i++)
			{
				MarkParameters penParams = penParametersCollection[i];
				MarkParameters.PropertiesToBytes(ref penParams, ref byteArray, "PenParameters", i, ref jumpTableStart, ref propertiesStart, ref numProperties);
			}

			// Array cells come from the field, not from ArrayCellColl, so a group member saves its
			// own cells and not the group's.
			for (int i = 0; i < arrayCellCollection.Count; i++)
			{
				ArrayCell arrayCell = arrayCellCollection[i];
				ArrayCell.PropertiesToBytes(ref arrayCell, ref byteArray, "ArrayCell", i, ref jumpTableStart, ref propertiesStart, ref numProperties);
			}

			// The motor profile writes its records under a single struct name with no index.
			MotorProfile.PropertiesToBytes(ref motorSettingsProfile,
											ref byteArray, "MotorSettingsProfile",
											ref jumpTableStart, ref propertiesStart, ref numProperties);

			// The base class writes its records after this object's records and returns the final
			// result.
			return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
		}
		#endregion

		#region Public Functions

		/// <summary>
		/// Sets which properties the inspector shows and what their labels say for the current
		/// product, license and object state, then passes the call to the nested settings.
		/// </summary>
		public override void ManageBrowsableProps(LECPropertyEventArgs e)
		{
			// Display names are a localized label with the current unit suffix added, so they
			// follow a unit change the next time this method runs.
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("ObjectLocation", LocStr.GetLocStr(491) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("ObjectSize", LocStr.GetLocStr(420) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("ObjectLength", LocStr.GetLocStr(3892) + LECLibrary.DisplayUnitsString, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("ObjectRotation", LocStr.GetLocStr(2385) + LECLibrary.DisplayDegreesString, ref instanceProperties);

			// Product code, size mode and origin mode are read once here and used by all the
			// visibility rules below.
			var productCode = LECLibrary.ProductCode;
			var sizeMode = this.GetSizeMode();
			var originMode = GetLocationOriginMode();

			//BrowsableProps
			if (MarkOutline)
			{
				// The CE product hides every pen and outline pass setting even when outline
				// marking is on.
				if (productCode == WinLaseProductCode.BuilderCE)
				{
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("UsePens", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OutlinePassColl", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SinglePenOutlinePass", false, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PenParametersColl", false, ref instanceProperties);
				}
				else
				{
					// With pens allowed, UsePens chooses between the per-pen parameter list with
					// its single outline pass and the multi-pass outline list.
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("UsePens", PenParametersColl.CanUsePens, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OutlinePassColl", !UsePens, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SinglePenOutlinePass", UsePens, ref instanceProperties);
					GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PenParametersColl", UsePens, ref instanceProperties);
				}
			}
			else
			{
				// With outline marking off, all four outline and pen settings are hidden whatever
				// the product.
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("UsePens", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OutlinePassColl", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("SinglePenOutlinePass", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("PenParametersColl", false, ref instanceProperties);
			}

			// Only the CE product hides the outline switch itself.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkOutline", (productCode != WinLaseProductCode.BuilderCE), ref instanceProperties);
			// These four types match the ones whose MarkFill getter always reports false, so the
			// switch is hidden where it could not take effect.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkFill", !(this is LECBitmap) && !(this is LECLine) && !(this is LECDrill) && !(this is LECSpiral), ref instanceProperties);
			// The fill-first order and the fill pass list show only while fill marking is on.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkFillFirst", (MarkFill == true), ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkFrame", HasFrame, ref instanceProperties);
			// The array settings form a chain: the library flag shows MarkInArray, MarkInArray
			// shows the index switch and the cell list, and both switches together show the index
			// color.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkInArray", LECLibrary.Instance.ArrayMarkingEnabled, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ShowArrayPreviewIndex", MarkInArray, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ArrayPreviewIndexColor", MarkInArray && ShowArrayPreviewIndex, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ArrayCellColl", MarkInArray, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillPassColl", MarkFill == true, ref instanceProperties);
			// Layers show only when this license bit is set.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LayerName", ((LECLibrary.License & 0x200000UL) != 0), ref instanceProperties);	//Layers
			// The total mark time shows only when the library exposes execution times.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("TotalMarkTime", LECLibrary.Instance.MarkExecutionTimesVisible, ref instanceProperties);

			// Sizing.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ObjectSize", sizeMode == ShowSizeMode.Size, ref instanceProperties);
			// Only one of size or length is shown, as chosen by the subclass's GetSizeMode.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ObjectLength", sizeMode == ShowSizeMode.Length, ref instanceProperties);
			// The full 2D origin editor and the left/center/right editor are exclusive; a subclass
			// returning Center hides both.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LocationOrigin", originMode == LocationOriginMode.All, ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LocOriginLeftCenterRight", originMode == LocationOriginMode.LeftCenterRight, ref instanceProperties);
			// Rotation also needs the subclass to allow it, and it is hidden when the object shows
			// no size at all.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ObjectRotation", sizeMode != ShowSizeMode.None && CanShowRotation(), ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ObjectMirror", sizeMode != ShowSizeMode.None, ref instanceProperties);
			// Lock aspect ratio only makes sense for width and height, so it needs the Size mode
			// as well as subclass consent.
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LockAspectRatio", sizeMode == ShowSizeMode.Size && CanShowLockAspectRatio(), ref instanceProperties);

			// MOTF - first object does not show Enable BeginReset, Object Spacing or Reset Delay
			var isFirstMarkableObject = this == parentJob.FirstMarkableObject;
			// The parent job's first markable object hides the begin-reset settings.
			if (isFirstMarkableObject)
			{
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EnableBeginReset", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MOTFObjectSpacing", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MOTFResetJumpDelay", false, ref instanceProperties);
			}
			else
			{
				// Other objects show the begin-reset switch only when the job has MOTF enabled,
				// and spacing and delay show only when that switch is on.
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EnableBeginReset", (ParentJob.MOTFEnabled == true), ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MOTFObjectSpacing", EnableBeginReset, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MOTFResetJumpDelay", EnableBeginReset, ref instanceProperties);
			}

			// The default template object has no real position, size or timing, so those
			// properties are hidden.
			if (IsDefault)
			{
				// This block runs after all the rules above, so for the default object these
				// hidden settings win over anything set earlier.
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LayerName", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ObjectLocation", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ObjectSize", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ObjectRotation", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MotorSettingsProfile", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EnableBeginReset", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MOTFObjectSpacing", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MOTFResetJumpDelay", false, ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("TotalMarkTime", false, ref instanceProperties);
			}

			// The item count is added to the collection label, so three passes read as the label
			// followed by two spaces and (3).
			var outlineDisplayName = LocStr.GetLocStr(3313) + "  (" + Convert.ToString(OutlinePassColl.Count) + ")";
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("OutlinePassColl", outlineDisplayName, ref instanceProperties);

			var fillDisplayName = LocStr.GetLocStr(3314) + "  (" + Convert.ToString(FillPassColl.Count) + ")";
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("FillPassColl", fillDisplayName, ref instanceProperties);

			var penDisplayName = LocStr.GetLocStr(3434) + "  (" + Convert.ToString(PenParametersColl.Count) + ")";
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("PenParametersColl", penDisplayName, ref instanceProperties);

			var cellDisplayName = LocStr.GetLocStr(3959) + "  (" + Convert.ToString(ArrayCellColl.Count) + ")";
			GlobalizedPropertyDescriptor.SetPropertyDisplayName("ArrayCellColl", cellDisplayName, ref instanceProperties);

			// With no nested property, every pass and cell refreshes; with a nested one, only that
			// item refreshes, plus all collections for outline or fill settings.
			if (e.containedProperty == null)
			{
				//In WinLase, this is the reason for the many PropertyChanged events that are firing in VS.
				//Recheck and update collections everytime that the ObjectLocation is changed - even if the user didn't select this object.
				UpdateAllCollections(e);
			}
			else if (e.containedProperty is OutlineSettings)
			{
				(e.containedProperty as OutlineSettings).ManageBrowsableProps(e);

				//Load new pens.
				UpdateAllCollections(e);
			}
			else if (e.containedProperty is FillSettings)
			{
				(e.containedProperty as FillSettings).ManageBrowsableProps(e);

				//Load new pens.
				UpdateAllCollections(e);
			}
			else if (e.containedProperty is OutlinePass)
			{
				(e.containedProperty as OutlinePass).ManageBrowsableProps(e);
			}
			else if (e.containedProperty is MarkParameters)
			{
				(e.containedProperty as MarkParameters).ManageBrowsableProps(e);
			}
			else if (e.containedProperty is ArrayCell)
			{
				(e.containedProperty as ArrayCell).ManageBrowsableProps(e);
			}
			else
			{
				// Any other nested type also refreshes all three collections.
				UpdateAllCollections(e);
			}

			// The base class runs last, after this object's rules.
			base.ManageBrowsableProps(e);
		}
		#endregion

		#region Public HitTest
		/// <summary>
		/// The cheaper clip rectangle test runs before the bounding rectangle test.
		/// </summary>
		internal override bool HitTest(PointF p)
		{
			// The clip rectangle test rejects most misses before the BoundingRectangle test runs.
			if (!ClipRectangle.Contains(p))
			{
				return false;
			}

			return BoundingRectangle.Contains(p);
		}

		internal override bool HitTest(RectangleF r)
		{
			// Without array marking, the same two-step test runs against the object's own
			// rectangles.
			if (!CanArrayMark)
			{
				if (!ClipRectangle.IntersectsWith(r))
				{
					return false;
				}

				return BoundingRectangle.IntersectsWith(r);
			}
			else
			{
				// With array marking, the test uses the integer rectangle that covers every
				// preview copy, and the query rectangle is converted to integers to match.
				return ClipRectangleWithArrayPreview.IntersectsWith(drawingutils.RectangleFToRectangle(r));
			}
		}
		#endregion

		#region SelectionTool
		/// <summary>
		/// Finds the node or line under the mouse. With shift down, nodes are scanned front to back
		/// and the first node that is not an inflection wins. Without shift, they are scanned back
		/// to front and an inflection wins. When no node is hit, a point on a marked line sets an
		/// intersection hint. Frame corners are never hit.
		/// </summary>
		protected internal void SegmentHitTestHelper(PointD worldMousePoint, Point screenMousePoint,
			bool shiftDown, RectangleF worldClipRectangle, double nodeHitTolerance,
			double lineHitTolerance, MouseMode mousePointerMode,
			ref LECSegment hitSegment, out HitTestResult hitResult, Predicate<LECSegment> predicate)
		{
			// The result starts as NoHit with a null segment, so a search that hits nothing
			// returns those values.
			hitResult = HitTestResult.NoHit;

			// Clear the intersection hint.
			IntersectionHintSegment = null;

			// Hit test the loaded polySegment lists for this object.
			hitSegment = null;
			// With shift down, vectors and nodes are scanned front to back; without it, both loops
			// run back to front.
			if (shiftDown)
			{
				for (int i = 0; i < polySegmentList.Count; i++)
				{
					var polySeg = polySegmentList[i];
					for (int j = 0; j < polySeg.SegmentList.Count; j++)
					{
						var segment = polySeg.SegmentList[j];
						switch (segment.OpCode)
						{
							// The four frame corner opcodes are skipped, so frame corners cannot
							// be picked.
							case WinLaseOpcodes.WINLASE_OPCODE_RECT: continue;
							case WinLaseOpcodes.WINLASE_OPCODE_LSW_RECT: continue;
							case WinLaseOpcodes.WINLASE_OPCODE_RECT_RIGHT: continue;
							case WinLaseOpcodes.WINLASE_OPCODE_LSW_RECT_RIGHT: continue;
						}

						// Clip the segment - may be partially hit, or not hit.
						var clipSegment = new Vector2DD(segment.LineBegin.X, segment.LineBegin.Y, segment.LineEnd.X, segment.LineEnd.Y);
						// A segment whose line misses the world clip is skipped before its node is
						// tested.
						if (!drawingutils.RectContainsLine(ref worldClipRectangle, clipSegment))
						{
							continue;
						}

						//Only check nodes if shift key is down
						var hitNode = RectangleF.Inflate(segment.NodeHandleRect, (float)nodeHitTolerance, (float)nodeHitTolerance);
						// NodeHandleRect is in screen units, set by DrawSegments, so it is tested
						// against the screen mouse point after being widened by the tolerance on
						// each side.
						if (!hitNode.Contains(screenMousePoint))
						{
							continue;
						}

						// A predicate that refuses a segment makes the scan go on to the next
						// node.
						if (predicate != null && !predicate(segment))
						{
							// Clicked a node that can't be selected.
							continue;
						}

						// The first hit is kept even if it is an inflection, but a later plain
						// node replaces it and ends the search, so an inflection wins here only
						// when no plain node is under the mouse.
						if (hitSegment == null || segment.PowerRampType != LECSegment.SegmentPowerRampType.Inflection)
						{
							hitSegment = segment;
							hitResult = segment.HitTest(mousePointerMode);
							if (hitSegment.PowerRampType != LECSegment.SegmentPowerRampType.Inflection)
							{
								// Stop at the first hit node that is not a power ramp inflection.
								return;
							}
						}
					}
				}
			}
			else
			{
				// Back to front means the topmost vector, which is drawn last, is tested first.
				for (int i = polySegmentList.Count - 1; i >= 0; i--)
				{
					var polySeg = polySegmentList[i];
					for (int j = polySeg.SegmentList.Count - 1; j >= 0; j--)
					{
						var segment = polySeg.SegmentList[j];
						switch (segment.OpCode)
						{
							case WinLaseOpcodes.WINLASE_OPCODE_RECT: continue;
							case WinLaseOpcodes.WINLASE_OPCODE_LSW_RECT: continue;
							case WinLaseOpcodes.WINLASE_OPCODE_RECT_RIGHT: continue;
							case WinLaseOpcodes.WINLASE_OPCODE_LSW_RECT_RIGHT: continue;
						}

						// Clip the segment - may be partially hit, or not hit.
						if (segment.LeadInOutType != LECSegment.SequenceLeadInOutType.Continue_Lead)
						{
							// Segments in the middle of a lead, marked Continue_Lead, are skipped
							// in this direction.
							var clipSegment = new Vector2DD(segment.LineBegin.X, segment.LineBegin.Y, segment.LineEnd.X, segment.LineEnd.Y);
							if (!drawingutils.RectContainsLine(ref worldClipRectangle, clipSegment))
							{
								continue;
							}

							//Only check nodes when the segment is on the worldClipRectangle.
							var hitNode = RectangleF.Inflate(segment.NodeHandleRect, (float)nodeHitTolerance, (float)nodeHitTolerance);
							if (!hitNode.Contains(screenMousePoint))
							{
								continue;
							}

							if (predicate != null && !predicate(segment))
							{
								// Clicked a node that can't be selected.
								continue;
							}

							// Here an inflection replaces any earlier plain hit and ends the
							// search, so a plain node wins only when no inflection is under the
							// mouse.
							if (hitSegment == null || segment.PowerRampType == LECSegment.SegmentPowerRampType.Inflection)
							{
								// Prioritize power ramp inflections.
								hitSegment = segment;
								hitResult = segment.HitTest(mousePointerMode);
								if (hitSegment.PowerRampType == LECSegment.SegmentPowerRampType.Inflection)
								{
									// No need to search any further.
									// Stop every hit test because a power inflection node is hit.
									return;
								}
							}
						}
					}
				}
			}

			// Check the hit segment.
			if (hitSegment != null)
			{
				// A node hit returns before the line test, so the intersection hint is set only
				// when no node was hit.
				return;
			}

			// Still no hit - try the outline segments.
			var intersectionPoint = new PointD(0.0, 0.0);
			// The line pass always runs front to back, whatever the shift state.
			foreach (var polySeg in PolySegmentList)
			{
				foreach (var segment in polySeg.SegmentList)
				{
					// Skip these nodes because they are a distraction while hit testing outline segments.
					switch (segment.OpCode)
					{
						// Jump lines are also skipped in this pass, so the hint only lands on
						// drawn lines.
						case WinLaseOpcodes.WINLASE_OPCODE_JUMP_TO:
						case WinLaseOpcodes.WINLASE_OPCODE_RECT:
						case WinLaseOpcodes.WINLASE_OPCODE_LSW_RECT:
						case WinLaseOpcodes.WINLASE_OPCODE_RECT_RIGHT:
						case WinLaseOpcodes.WINLASE_OPCODE_LSW_RECT_RIGHT:
							continue;
					}

					switch (segment.LeadInOutType)
					{
						case LECSegment.SequenceLeadInOutType.Begin_Lead_In:
						case LECSegment.SequenceLeadInOutType.Begin_End_Lead_Out:
						case LECSegment.SequenceLeadInOutType.Continue_Lead:
						case LECSegment.SequenceLeadInOutType.End_Lead_In:
						case LECSegment.SequenceLeadInOutType.End_Lead_Out:
							// Lines inside leads can be hinted only with shift held down.
							if (!shiftDown)
							{
								continue;
							}

							// With shift down, the lead segments fall through to the same clip and
							// line test as ordinary lines.
							break;
					}

					// Clip segment - may be partially hit, or not hit.
					var clipSegment = new Vector2DD(segment.LineBegin.X, segment.LineBegin.Y, segment.LineEnd.X, segment.LineEnd.Y);
					if (!drawingutils.RectContainsLine(ref worldClipRectangle, clipSegment))
					{
						continue;
					}

					//Only check clipped lines
					if (predicate == null || predicate(segment))
					{
						// PointOnLine works in world units with the line tolerance and writes the
						// nearest point on the line into intersectionPoint.
						if (lecmath.PointOnLine(worldMousePoint, segment.LineBegin, segment.LineEnd, lineHitTolerance, ref intersectionPoint))
						{
							hitSegment = segment;
							hitSegment.IntersectionHint = new PointD(intersectionPoint);
							// Setting IntersectionHintSegment lets DrawSegments draw the hint and
							// lets the add-node and add-lead methods use this segment.
							IntersectionHintSegment = hitSegment;
							// Show the intersection node hint.
							hitResult = HitTestResult.HitIntersectionHint;
							return;
						}
					}
				}
			}
		}

		protected internal HitTestResult RectangleContainsNodeHelper(MouseMode mousePointerMode, LECSegment seg, RectangleF screenSelectionRectangle)
		{
			// RectangleF.Contains with a rectangle needs the whole handle inside the selection, so
			// a node the selection only touches is not hit.
			if (!screenSelectionRectangle.Contains(seg.NodeHandleRect))
			{
				return HitTestResult.NoHit;
			}
			else
			{
				return seg.HitTest(mousePointerMode);
			}
		}

		#endregion

		#region Draw

		#region DrawList


		/// <summary>
		/// Replaces each cached pen with a fresh clone from the current layer, disposing the old
		/// one first. It must run again whenever the layer or the show-direction setting changes.
		/// </summary>
		internal virtual void CacheDrawingPens()
		{
			// The current layer is read once and supplies every pen below.
			Layer layer = CurrentLayer;
			// The selected and node-editing pens take the show-direction setting; the unselected
			// outline and fill pens and the default and transform pens always pass false.
			bool showDirection = parentJob.ShowDirection;

			if (penCache.defaultPen != null)
			{
				penCache.defaultPen.Dispose();
			}

			// Each pen is cloned, so the cache owns its copy and can dispose or recolor it without
			// touching the layer's pen.
			penCache.defaultPen = (Pen)layer.GetJumpPen(Layer.JumpPenTask.Default, false).Clone();

			if (penCache.transformPen != null)
			{
				penCache.transformPen.Dispose();
			}

			penCache.transformPen = (Pen)layer.GetMarkPen(Layer.MarkPenTask.Transform, false).Clone();

			if (penCache.outlineSelectedDisabledPen != null)
			{
				penCache.outlineSelectedDisabledPen.Dispose();
			}

			penCache.outlineSelectedDisabledPen = (Pen)layer.GetMarkPen(Layer.MarkPenTask.OutlineSelectedDisabled, showDirection).Clone();

			if (penCache.outlineJumpSelectedDisabledPen != null)
			{
				penCache.outlineJumpSelectedDisabledPen.Dispose();
			}

			penCache.outlineJumpSelectedDisabledPen = (Pen)layer.GetJumpPen(Layer.JumpPenTask.OutlineJumpSelectedDisabled, showDirection).Clone();

			if (penCache.outlineUnselectedDisabledPen != null)
			{
				penCache.outlineUnselectedDisabledPen.Dispose();
			}

			penCache.outlineUnselectedDisabledPen = (Pen)layer.GetMarkPen(Layer.MarkPenTask.OutlineUnselectedDisabled, false).Clone();

			if (penCache.outlineSelectedPen != null)
			{
				penCache.outlineSelectedPen.Dispose();
			}

			penCache.outlineSelectedPen = (Pen)layer.GetMarkPen(Layer.MarkPenTask.OutlineSelected, showDirection).Clone();

			if (penCache.outlineJumpSelectedPen != null)
			{
				penCache.outlineJumpSelectedPen.Dispose();
			}

			penCache.outlineJumpSelectedPen = (Pen)layer.GetJumpPen(Layer.JumpPenTask.OutlineJumpSelected, showDirection).Clone();

			if (penCache.outlineUnselectedPen != null)
			{
				penCache.outlineUnselectedPen.Dispose();
			}

			penCache.outlineUnselectedPen = (Pen)layer.GetMarkPen(Layer.MarkPenTask.OutlineUnselected, false).Clone();

			if (penCache.outlineJumpUnselectedPen != null)
			{
				penCache.outlineJumpUnselectedPen.Dispose();
			}

			penCache.outlineJumpUnselectedPen = (Pen)layer.GetJumpPen(Layer.JumpPenTask.OutlineJumpUnselected, false).Clone();

			if (penCache.fillSelectedPen != null)
			{
				penCache.fillSelectedPen.Dispose();
			}

			penCache.fillSelectedPen = (Pen)layer.GetMarkPen(Layer.MarkPenTask.FillSelected, showDirection).Clone();

			if (penCache.fillJumpSelectedPen != null)
			{
				penCache.fillJumpSelectedPen.Dispose();
			}

			penCache.fillJumpSelectedPen = (Pen)layer.GetJumpPen(Layer.JumpPenTask.FillJumpSelected, showDirection).Clone();

			if (penCache.fillUnselectedPen != null)
			{
				penCache.fillUnselectedPen.Dispose();
			}

			penCache.fillUnselectedPen = (Pen)layer.GetMarkPen(Layer.MarkPenTask.FillUnselected, false).Clone();

			if (penCache.fillJumpUnselectedPen != null)
			{
				penCache.fillJumpUnselectedPen.Dispose();
			}

			penCache.fillJumpUnselectedPen = (Pen)layer.GetJumpPen(Layer.JumpPenTask.FillJumpUnselected, false).Clone();
			if (penCache.segmentOutlinePen != null)
			{
				penCache.segmentOutlinePen.Dispose();
			}

			// The segment pens are used by DrawSegments; the unselected outline pen there is
			// recolored per vector when colors are shown.
			penCache.segmentOutlinePen = (Pen)layer.GetMarkPen(Layer.MarkPenTask.SegmentOutlineUnselected, showDirection).Clone();

			if (penCache.segmentOutlinePenSelected != null)
			{
				penCache.segmentOutlinePenSelected.Dispose();
			}

			penCache.segmentOutlinePenSelected = (Pen)layer.GetMarkPen(Layer.MarkPenTask.SegmentOutlineSelected, showDirection).Clone();

			if (penCache.segmentJumpPen != null)
			{
				penCache.segmentJumpPen.Dispose();
			}

			penCache.segmentJumpPen = (Pen)layer.GetJumpPen(Layer.JumpPenTask.SegmentJumpUnselected, showDirection).Clone();

			if (penCache.segmentJumpPenSelected != null)
			{
				penCache.segmentJumpPenSelected.Dispose();
			}

			penCache.segmentJumpPenSelected = (Pen)layer.GetJumpPen(Layer.JumpPenTask.SegmentJumpSelected, showDirection).Clone();

			if (penCache.segmentLeadInPen != null)
			{
				penCache.segmentLeadInPen.Dispose();
			}

			penCache.segmentLeadInPen = (Pen)layer.GetMarkPen(Layer.MarkPenTask.SegmentLeadIn, showDirection).Clone();

			if (penCache.segmentLeadOutPen != null)
			{
				penCache.segmentLeadOutPen.Dispose();
			}

			penCache.segmentLeadOutPen = (Pen)layer.GetMarkPen(Layer.MarkPenTask.SegmentLeadout, showDirection).Clone();
		}

		private void GetVectorDrawingPens(VectorlistType listType, LECJob.SpecialDrawing drawMode,
			ref Pen outlinePen, ref Pen jumpPen)
		{
			Layer layer = CurrentLayer;
			switch (listType)
			{
				case VectorlistType.Outline:
					// Transform previews use the transform pen whatever the selection or marking
					// state.
					if (drawMode == LECJob.SpecialDrawing.TransformScale ||
						 drawMode == LECJob.SpecialDrawing.TransformOther)
					{
						outlinePen = penCache.transformPen;
						jumpPen = penCache.defaultPen;
					}
					else
					{
						// With outline marking off, the disabled pens are used; only the selected
						// case gets a disabled jump pen.
						if (!MarkOutline)
						{
							// ScreenGroup and ObjectGroup draw modes use the selected pens; every
							// other mode uses the unselected ones.
							if (drawMode == LECJob.SpecialDrawing.ScreenGroup || drawMode == LECJob.SpecialDrawing.ObjectGroup)
							{
								outlinePen = penCache.outlineSelectedDisabledPen;
								jumpPen = penCache.outlineJumpSelectedDisabledPen;
							}
							else
							{
								outlinePen = penCache.outlineUnselectedDisabledPen;
								jumpPen = penCache.defaultPen;
							}
						}
						else
						{
							if (drawMode == LECJob.SpecialDrawing.ScreenGroup || drawMode == LECJob.SpecialDrawing.ObjectGroup)
							{
								outlinePen = penCache.outlineSelectedPen;
								jumpPen = penCache.outlineJumpSelectedPen;
							}
							else
							{
								outlinePen = penCache.outlineUnselectedPen;
								jumpPen = penCache.outlineJumpUnselectedPen;
							}
						}
					}
					break;

				case VectorlistType.Fill:
					// Fill lists have no disabled or transform variant; only selection changes
					// their pens.
					if (drawMode == LECJob.SpecialDrawing.ScreenGroup || drawMode == LECJob.SpecialDrawing.ObjectGroup)
					{
						outlinePen = penCache.fillSelectedPen;
						jumpPen = penCache.fillJumpSelectedPen;
					}
					else
					{
						outlinePen = penCache.fillUnselectedPen;
						jumpPen = penCache.fillJumpUnselectedPen;
					}
					break;
			}
		}

		/// <summary>
		/// Returns the screen color for a pen.
		/// </summary>
		protected virtual System.Drawing.Color GetPenColor(int pen, System.Drawing.Color currentColor)
		{
			// The base class keeps the current color, so pen numbers change nothing unless a
			// subclass maps them.
			return currentColor;
		}

		/// <summary>
		/// Transform previews draw the raw outline, not the display list. A fill with no display
		/// list draws nothing.
		/// </summary>
		internal void Draw(DBGraphics memGraphics, RectangleF worldClipRectangle, RectangleF worldClientRectangle,
			VectorlistType listType, LECJob.SpecialDrawing drawMode)
		{
			float[] list = null;
			// The choice for outlines is made first and is then replaced when a fill is asked for.
			if (drawMode == LECJob.SpecialDrawing.TransformOther || drawMode == LECJob.SpecialDrawing.TransformScale)
			{
				list = OutlineList;
			}
			else
			{
				list = OutlineDisplayList;
			}

			if (listType == VectorlistType.Fill)
			{
				if (FillDisplayList == null)
				{
					return;
				}
				else
				{
					list = FillDisplayList;
				}
			}

			// Fill lists go through the same DrawList path with the fill pens chosen by list type.
			DrawList(memGraphics, worldClipRectangle, worldClientRectangle, listType, list, drawMode);
		}

		/// <summary>
		/// Draws a flat opcode list. On a large zoomed-out list, jumpCount skips that many clipped
		/// lines between each one drawn, to keep redraws fast. Polygon and spiral opcodes expand
		/// into a sub-list that is drawn by recursion.
		/// </summary>
		internal virtual void DrawList(DBGraphics memGraphics, RectangleF worldClipRectangle, RectangleF worldClientRectangle,
			VectorlistType listType, float[] listToDraw, LECJob.SpecialDrawing drawMode)
		{
			// A null list draws nothing and also leaves the invalid flags set.
			if (listToDraw == null)
				return;

			bool showJumps = parentJob.ShowJumps;
			Pen outlinePen = null, jumpPen = null;
			// The pens are references to the cached pens, so a recolor below changes the cached
			// pen.
			GetVectorDrawingPens(listType, drawMode, ref outlinePen, ref jumpPen);
			if (drawMode != LECJob.SpecialDrawing.ArrayCell)
			{
				// Array cell draws keep the offset rectangle that DrawArrayPreview set for the
				// cell, so it is not overwritten here.
				drawingBoundingRect = BoundingRectangle.Clone();
			}
			else
			{
				// The array preview pen's color is set per cell by DrawArrayPreview before this
				// call.
				outlinePen = penCache.arrayPreviewPen;
			}

			if (ParentJob.ContainingControl is JobContainer)
			{
				// The pattern is sent only when the job sits in a JobContainer, which is also what
				// BuildPatternList's cast needs.
				BuildPatternList(listToDraw);
			}

			//Clear the bitmap needs to be redrawn flag
			InvalidFlags &= ~ObjInvalidFlags.BitmapOrOrientationNeedsRedraw;
			// The flags are cleared before the hit test, so an object outside the view also counts
			// as drawn.
			InvalidFlags &= ~ObjInvalidFlags.IndividualNodesRecalculate;

			// Optimization - Removed if hit test fails
			if (drawMode != LECJob.SpecialDrawing.Orphan && !HitTest(worldClipRectangle))
			{
				// Orphan draws skip this test and always run through the list.
				return;
			}

			// The brush for target dots starts in the outline pen's color and is rebuilt when a
			// pen select changes that color.
			var solidColorBrush = new System.Drawing.SolidBrush(outlinePen.Color);
			bool firstTime = true;

			PointF4D OldPoint = new PointF4D(0, 0, 0, 0);
			PointF polyPoint = new PointF(0f, 0f);
			// The dot is four screen units wide converted to world units; at a zoom factor of 2 it
			// is 2 world units.
			double penRadius = 4.0 / parentJob.ZoomScaleFactor;

			WinLaseOpcodes op;

			Vector2DD v = new Vector2DD();
			float[] temp = null;
			int jumpCount = 0;
			int clipLineCount = 0;

			if (listType == VectorlistType.Outline)
			{
				// The thinning uses the bounds of the list being drawn, not BoundingRectangle.
				var bounding = drawingutils.GetBoundingRectF(listToDraw);
				// The world Top is the larger Y, so Top minus Bottom is the height; a 100 by 50
				// list gives a radius of 75.
				var boundingRadius = ((bounding.Right - bounding.Left) + (bounding.Top - bounding.Bottom)) / 2f;

				if (boundingRadius > 0)
				{
					// The client RectangleF has Bottom below Top in value order reversed from
					// world bounds, so Bottom minus Top is its height.
					var containerRadius = ((worldClientRectangle.Right - worldClientRectangle.Left) + (worldClientRectangle.Bottom - worldClientRectangle.Top)) / 2f;
					var radiusRatio = containerRadius / boundingRadius;

					// Favor lower point counts.
					var pointsDivisor = 150000f / (listToDraw.Length / 3f);
					// Example: a client radius of 3000 over an object radius of 100 gives a ratio
					// of 30, and a 30000-float list gives a divisor of 15, so jumpCount is 15 and
					// one clipped line in 16 is drawn.
					jumpCount = (int)radiusRatio - (int)pointsDivisor;
					if (jumpCount < 0)
					{
						// Short lists give a large divisor and a negative result, clamped to zero,
						// which draws every clipped line.
						jumpCount = 0;
					}

					// Favor previewing
					if (drawMode == LECJob.SpecialDrawing.TransformScale
						|| drawMode == LECJob.SpecialDrawing.TransformOther
						|| drawMode == LECJob.SpecialDrawing.Orphan
						|| drawMode == LECJob.SpecialDrawing.ArrayCell)
					{
						// Previews and orphans are thinned twice as much, so a count of 15 becomes
						// 30.
						jumpCount *= 2;
					}
				}
				else
				{
					// A flat or empty bound gives no ratio, so every line is drawn.
					jumpCount = 0;
				}
			}

			// The list is read in triples of opcode and two values, so its length is taken as a
			// multiple of three.
			for (int count = 0; count < listToDraw.Length; count += 3)
			{
				// Opcodes are stored as floats and are cast through int to the enum.
				op = (WinLaseOpcodes)(int)listToDraw[count];
				switch (op)
				{
					case WinLaseOpcodes.WINLASE_OPCODE_SELECT_PEN:
						// Pen colors apply only when pens are used, outline marking is on, the
						// object is a selected group draw and the pen number is positive.
						if (UsePens && MarkOutline == true && (drawMode == LECJob.SpecialDrawing.ScreenGroup ||
							drawMode == LECJob.SpecialDrawing.ObjectGroup) &&
							 (int)listToDraw[count + 1] > 0)
						{
							// This changes the cached pen's color, and the change stays on the
							// cached pen after the draw.
							outlinePen.Color = GetPenColor((int)listToDraw[count + 1], outlinePen.Color);
							// The old brush is disposed before a new one in the new color replaces
							// it.
							if (solidColorBrush != null)
							{
								solidColorBrush.Dispose();
							}

							solidColorBrush = new System.Drawing.SolidBrush(outlinePen.Color);
						}
						break;

					case WinLaseOpcodes.WINLASE_OPCODE_JUMP_TO:
					case WinLaseOpcodes.WINLASE_OPCODE_TARGET_REACHED:
					{
						// A jump is drawn only after the first point, since there is nothing to
						// draw from before it.
						if (showJumps && !firstTime)
						{
							// LineClip gives the part of the line inside the world clip in v and
							// returns false when none of it is inside.
							if (drawingutils.LineClip(ref worldClipRectangle, new Vector2DD(OldPoint.X, OldPoint.Y, listToDraw[count + 1], listToDraw[count + 2]), ref v))
							{
								// Jumps and lines share clipLineCount, so thinning counts both
								// kinds together.
								if (clipLineCount == jumpCount)
								{
									if (op != WinLaseOpcodes.WINLASE_OPCODE_TARGET_REACHED)
									{
										memGraphics.g.DrawLine(jumpPen, (float)v.x0, (float)v.y0, (float)v.x1, (float)v.y1);
									}
									else
									{
										// Target-reached moves are drawn with the separate fire
										// pen instead of the jump pen.
										memGraphics.g.DrawLine(penCache.jumpFirePen, (float)v.x0, (float)v.y0, (float)v.x1, (float)v.y1);
									}
									clipLineCount = 0;
								}
								else
								{
									clipLineCount++;
								}
							}
						}

						// The target dot is drawn whether or not jumps are shown, and only when
						// the point lies inside the world clip.
						if (op == WinLaseOpcodes.WINLASE_OPCODE_TARGET_REACHED
							&& drawingutils.PointInRect(ref worldClipRectangle, listToDraw[count + 1], listToDraw[count + 2]))
						{
							// Mark the target position.
							memGraphics.g.FillEllipse(solidColorBrush,
								listToDraw[count + 1] - (float)(penRadius / 2),
								listToDraw[count + 2] - (float)(penRadius / 2),
								(float)penRadius, (float)penRadius);
						}

						// Every jump and target moves the current point, even when nothing is
						// drawn.
						OldPoint.X = listToDraw[count + 1];
						OldPoint.Y = listToDraw[count + 2];
						OldPoint.Z = 0;
						firstTime = false;
						break;
					}

					case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_Z:
					case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_7BIT:
					case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_20BIT:
					case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_14BIT:
						// Line opcodes draw from the current point with no firstTime check, so a
						// line before any jump starts at the origin.
						if (drawingutils.LineClip(ref worldClipRectangle, new Vector2DD(OldPoint.X, OldPoint.Y, listToDraw[count + 1], listToDraw[count + 2]), ref v))
						{
							if (clipLineCount == jumpCount)
							{
								memGraphics.g.DrawLine(outlinePen, (float)v.x0, (float)v.y0, (float)v.x1, (float)v.y1);
								clipLineCount = 0;
							}
							else
							{
								clipLineCount++;
							}
						}
						OldPoint.X = listToDraw[count + 1];
						OldPoint.Y = listToDraw[count + 2];
						OldPoint.Z = 0;
						break;

					// The polygon center is kept for the polygon or spiral opcode that follows it.
					case WinLaseOpcodes.WINLASE_OPCODE_POLYGON_CENTER:
						polyPoint.X = listToDraw[count + 1];
						polyPoint.Y = listToDraw[count + 2];
						break;


					case WinLaseOpcodes.WINLASE_OPCODE_POLYGON:
					case WinLaseOpcodes.WINLASE_OPCODE_SPIRAL:

						if (op == WinLaseOpcodes.WINLASE_OPCODE_POLYGON)
						{
							// The opcode's two values are passed through, the second one cast to
							// int, and a point list is built around the stored center.
							temp = objutils.GetPolygon(polyPoint, listToDraw[count + 1], (int)listToDraw[count + 2]);
						}
						else
						{
							temp = objutils.GetSpiral(polyPoint, listToDraw[count + 1], listToDraw[count + 2]);
						}

						// The nested call runs this whole method again on the generated list, with
						// its own pens, thinning count, pattern build and hit test.
						DrawList(memGraphics, worldClipRectangle, worldClientRectangle, listType, temp, drawMode);
						break;
				}
			}

			// The brush is disposed at the end; an exception during drawing would skip this.
			if (solidColorBrush != null)
			{
				solidColorBrush.Dispose();
			}
		}

		#endregion

		#region DrawRadius

		/// <summary>
		/// The base object draws no radius; the method does nothing here.
		/// </summary>
		internal virtual void DrawRadius(DBGraphics memGraphics, RectangleF worldClipRectangle, RectangleF worldClientRectangle,
				   LECJob.SpecialDrawing drawMode)
		{
		}

		#endregion

		#region DrawArrayPreview
		/// <summary>
		/// Draws each array copy as a frame, a clip rectangle or the full path, with a cross
		/// through excluded cells. Cell numbers start at 2.
		/// </summary>
		internal void DrawArrayPreview(DBGraphics memGraphics, RectangleF worldClipRectangle, RectangleF worldClientRectangle,
			 Matrix worldToScreenMatrix, Matrix screenMatrix)
		{
			// Without array marking or without cells, no preview is drawn.
			if (!CanArrayMark)
			{
				return;
			}

			BoundingRectF cellScreenBoundingRect;
			// The index font is sized once from the object's own screen bounds, not from each
			// cell.
			if (ShowArrayPreviewIndex)
			{
				cellScreenBoundingRect = new BoundingRectF();
				drawingutils.WorldBoundingRectFToScreenBoundingRectF(worldToScreenMatrix, BoundingRectangle, ref cellScreenBoundingRect);
				AdjustArrayCellIndexFontHeight(memGraphics.g, cellScreenBoundingRect);
			}

			int index = 2;
			foreach (ArrayCell cell in ArrayCellColl)
			{
				// The shared preview pen is recolored per cell, and the DashStyle set in the two
				// rectangle modes stays on the pen for the cells that follow.
				penCache.arrayPreviewPen.Color = cell.CellPreviewColor;
				// The world transform is set again for each cell because drawing the index
				// switches to the screen matrix.
				memGraphics.g.Transform = worldToScreenMatrix;

				// The bounds are cloned, so offsetting them for the cell does not move the
				// object's own bounds.
				drawingBoundingRect = BoundingRectangle.Clone();
				drawingBoundingRect.Offset((float)cell.CellXOffset, (float)cell.CellYOffset);
				if (!cell.MarkCell)
				{
					// Draw X when excluded.
					memGraphics.g.DrawLines(penCache.arrayPreviewPen, drawingBoundingRect.ToArray());
					// An excluded cell is drawn as its outline with both diagonals.
					memGraphics.g.DrawLine(penCache.arrayPreviewPen, drawingBoundingRect.LeftTop, drawingBoundingRect.RightBottom);
					memGraphics.g.DrawLine(penCache.arrayPreviewPen, drawingBoundingRect.LeftBottom, drawingBoundingRect.RightTop);
				}
				else
				{
					switch (cell.CellPreviewMode)
					{
						case PreviewMode.BoundingRectangle:
							penCache.arrayPreviewPen.DashStyle = DashStyle.Dash;
							memGraphics.g.DrawLines(penCache.arrayPreviewPen, drawingBoundingRect.ToArray());
							break;
						case PreviewMode.ClipRectangle:
							penCache.arrayPreviewPen.DashStyle = DashStyle.Dash;
							memGraphics.g.DrawRectangle(penCache.arrayPreviewPen, drawingBoundingRect.Clip);
							break;
						case PreviewMode.MarkingPath:
							// Preview object.
							float[] transformedList = null;
							// A bitmap passes a null list, so DrawList returns at once and nothing
							// is drawn for it in this mode.
							if (this is LECBitmap)
							{
								// Do not create transformed list for bitmap.
								DrawList(memGraphics, worldClipRectangle, worldClientRectangle,
								VectorlistType.Outline, transformedList, LECJob.SpecialDrawing.ArrayCell);
							}
							else
							{
								// Each cell gets its own list copy, which is offset in place by
								// the cell's X and Y offsets.
								transformedList = GetArrayDisplayList(index);
								lecmath.OffsetList(transformedList, cell.CellXOffset, cell.CellYOffset);
								DrawList(memGraphics, worldClipRectangle, worldClientRectangle,
									VectorlistType.Outline, transformedList, LECJob.SpecialDrawing.ArrayCell);
							}
							break;
					}
				}

				if (ShowArrayPreviewIndex)
				{
					// Restore screen matrix.
					cellScreenBoundingRect = new BoundingRectF();
					// The cell's offset world bounds are turned into screen bounds for centering
					// the number.
					drawingutils.WorldBoundingRectFToScreenBoundingRectF(worldToScreenMatrix, drawingBoundingRect, ref cellScreenBoundingRect);
					// The number is drawn in screen coordinates, and the next cell sets the world
					// transform again.
					memGraphics.g.Transform = screenMatrix;
					DrawArrayCellValue(memGraphics.g, index, cellScreenBoundingRect);
				}

				index++;
			}
		}

		/// <summary>
		/// The font height is measured against one cell's screen height. With the maximum and
		/// minimum both at 20, only 20 pt is tried and always kept.
		/// </summary>
		private void AdjustArrayCellIndexFontHeight(Graphics g, BoundingRectF cellScreenBoundingRect)
		{
			// The height to fit against is the height of the object's screen bounds.
			var defaultHeight = cellScreenBoundingRect.Height;
			var maxIndex = 20;
			var minIndex = 20;
			// The previous font is disposed because a new one is made on every call.
			if (cellIndexFont != null)
			{
				cellIndexFont.Dispose();
			}

			for (int i = maxIndex; i >= minIndex; i--)
			{
				cellIndexFont = new Font("Microsoft Sans Serif", (float)i);
				var textSize = g.MeasureString("0", cellIndexFont);
				// A font shorter than the cell is kept and the method returns.
				if (defaultHeight > textSize.Height)
				{
					return;
				}

				if (i == minIndex)
				{
					// At the minimum size the font is kept even when it does not fit, so a font is
					// always left set.
					return;
				}

				// A font that is too tall and not the last size is disposed before the next
				// smaller size is tried.
				cellIndexFont.Dispose();
			}
		}

		/// <summary>
		/// Centres the number on the cell. The brush is replaced on every call so it takes up color
		/// changes.
		/// </summary>
		private void DrawArrayCellValue(Graphics g, int value, BoundingRectF screenBoundingRect)
		{
			// Start at lower left.
			var drawPoint = new PointF(screenBoundingRect.Left, screenBoundingRect.Bottom);
			// The text is measured in the current font so the spare space can be split evenly.
			var textSize = g.MeasureString(value.ToString(), cellIndexFont);
			var heightDiff = screenBoundingRect.Height - textSize.Height;
			var widthDiff = screenBoundingRect.Width - textSize.Width;
			// Example: a cell 100 wide with text 20 wide moves the point right by 40.
			drawPoint.X += widthDiff / 2;
			// Half the spare height is added to the Bottom starting point.
			drawPoint.Y += heightDiff / 2;

			if (arrayIndexBrush != null)
			{
				arrayIndexBrush.Dispose();
			}

			// A new brush is made each time so a changed ArrayPreviewIndexColor is picked up.
			arrayIndexBrush = new SolidBrush(ArrayPreviewIndexColor);
			g.DrawString(value.ToString(), cellIndexFont, arrayIndexBrush, drawPoint);
		}

		#endregion

		#region Node Editing
		/// <summary>
		/// Draws node handles and vector lines for editing, thinned on large lists in the same way
		/// as DrawList, and sets each node's screen handle rectangle for hit testing. Any exception
		/// is logged so a paint never fails.
		/// </summary>
		internal void DrawSegments(Graphics g, Matrix convertWorldToScreenMatrix,
			RectangleF worldClipRectangle, RectangleF worldClientRectangle)
		{
			// With node editing switched off in the library, no handles are drawn or given
			// rectangles.
			if (!LECLibrary.Instance.VectorNodeEditingEnabled)
			{
				return;
			}

			try
			{
				bool showJumps = parentJob.ShowJumps;
				bool showColors = parentJob.ShowColors;
				bool supportsNodeEditing = SupportsNodeEditing();

				//Calculate the LineHandleWidth from a table
				var boundingRect = drawingutils.GetBoundingRectF(ref polySegmentList);
				// World Top is the larger Y, so Top minus Bottom gives the height here as in
				// DrawList.
				float boundingRadius = ((boundingRect.Right - boundingRect.Left) + (boundingRect.Top - boundingRect.Bottom)) / 2f;
				float containerRadius = ((worldClientRectangle.Right - worldClientRectangle.Left) + (worldClientRectangle.Bottom - worldClientRectangle.Top)) / 2f;
				float radiusRatio = containerRadius / boundingRadius;
				// A list of 10000 vectors lowers the thinning by 1, and a list of 100 vectors
				// lowers it by 100.
				float pointsDivisor = 10000f / (polySegmentList.Count);
				// Example: a ratio of 30 gives 45; with 200 vectors the divisor is 50, so the
				// count clamps to 0 and every line is drawn; with 10000 vectors it is 44.
				int lineCount = (int)((float)1.5 * radiusRatio) - (int)pointsDivisor;

				if (lineCount < 0)
				{
					lineCount = 0;
				}

				Vector2DD v = new Vector2DD();
				PointD currentPoint = new PointD(0, 0);

				// firstTime and clipLineCount are shared by all vectors, so only the first jump of
				// the whole object is left undrawn.
				bool firstTime = true;
				int clipLineCount = 0;
				LECPolySegment polySegment;
				LECSegment segment;
				Pen outlinePen, jumpPen;
				bool firstSegment = true;
				for (int i = 0; i < polySegmentList.Count; i++)
				{
					polySegment = PolySegmentList[i];
					outlinePen = penCache.segmentOutlinePenSelected;
					jumpPen = penCache.segmentJumpPenSelected;
					// A vector with no selected node uses the unselected pens; any selection in it
					// uses the selected ones.
					if (polySegment.SelectionState == LECPolySegment.NodeSelectionState.None)
					{
						outlinePen = penCache.segmentOutlinePen;
						jumpPen = penCache.segmentJumpPen;
					}

					// The screen position of each node's end is worked out in one batch, in the
					// same order as SegmentList, so index j matches segment j.
					PointF[] currentPoints = polySegment.SegmentList
						.Select(seg => new PointF((float)seg.LineEnd.X, (float)seg.LineEnd.Y)).ToArray();
					convertWorldToScreenMatrix.TransformPoints(currentPoints);

					for (var j = 0; j < polySegment.SegmentList.Count; j++)
					{
						segment = polySegment.SegmentList[j];
						switch (segment.OpCode)
						{
							case WinLaseOpcodes.WINLASE_OPCODE_JUMP_TO:
							case WinLaseOpcodes.WINLASE_OPCODE_TARGET_REACHED:
								// The handle rectangle is set to the node's screen point with no
								// size, ready for the hit test to widen.
								segment.NodeHandleRect = new RectangleF(currentPoints[j], new System.Drawing.Size(0, 0));

								// currentPoint carries the previous node's end across vectors, so
								// each line starts where the last one ended.
								if (drawingutils.LineClip(ref worldClipRectangle, new Vector2DD(currentPoint.X, currentPoint.Y,
									segment.LineEnd.X, segment.LineEnd.Y), ref v))
								{
									if (clipLineCount == lineCount)
									{
										if (showJumps && !firstTime)
										{
											// Lines are drawn with the world transform; node
											// handles below use the identity transform because
											// their rectangles are in screen units.
											g.Transform = convertWorldToScreenMatrix;
											g.DrawLine(jumpPen, (float)v.x0, (float)v.y0, (float)v.x1, (float)v.y1);
										}

										g.Transform = identityMatrix;
										// A handle is drawn only when the clipped line ends
										// exactly at the node, which means the node is inside the
										// clip.
										bool lastclippedpoint = v.x1 == segment.LineEnd.X && v.y1 == segment.LineEnd.Y;

										// Nodes whose clipped line stops short of them are outside
										// the view, so no handle is drawn.
										if (lastclippedpoint)
										{
											if (segment.Selected)
											{
												if (segment.PowerRampType != LECSegment.SegmentPowerRampType.None)
												{
													segment.DrawNode(g, penCache.selectedFirstInflectionPen, LECSegment.NodeHandleSize.Large);
												}
												else
												{
													segment.DrawNode(g, penCache.selectedFirstNodePen, LECSegment.NodeHandleSize.Large);
												}
											}
											else
											{
												if (segment.PowerRampType != LECSegment.SegmentPowerRampType.None)
												{
													segment.DrawNode(g, penCache.unselectedFirstInflectionPen, LECSegment.NodeHandleSize.Large);
												}
												else
												{
													segment.DrawNode(g, penCache.unselectedFirstNodePen, LECSegment.NodeHandleSize.Large);
												}
											}
										}

										clipLineCount = 0;
									}
									else
									{
										clipLineCount++;
									}
								}

								currentPoint.X = segment.LineEnd.X;
								currentPoint.Y = segment.LineEnd.Y;
								firstTime = false;
								break;

							case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_Z:
							case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_7BIT:
							case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_20BIT:
							case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_14BIT:
								segment.NodeHandleRect = new RectangleF(currentPoints[j], new System.Drawing.Size(0, 0));

								if (drawingutils.LineClip(ref worldClipRectangle, new Vector2DD(currentPoint.X, currentPoint.Y, 
									segment.LineEnd.X, segment.LineEnd.Y), ref v))
								{
									if (clipLineCount == lineCount)
									{
										if (showColors)
										{
											// This recolors the cached unselected segment pen for
											// every line while colors are shown, even when the
											// selected pen is in use.
											penCache.segmentOutlinePen.Color = GetPenColor((int)polySegment.PenColor, penCache.segmentOutlinePen.Color);
										}

										// Lead ins and lead outs are drawn afterwards with their own pens.
										if (!segment.IsLeadIn
											&& (!segment.IsLeadOut || segment.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_Out))
										{
											// A Begin_Lead_Out line is drawn here as ordinary
											// outline, since the lead pass below skips it.
											g.Transform = convertWorldToScreenMatrix;
											g.DrawLine(outlinePen, (float)v.x0, (float)v.y0, (float)v.x1, (float)v.y1);
										}

										g.Transform = identityMatrix;
										bool lastclippedpoint = v.x1 == segment.LineEnd.X && v.y1 == segment.LineEnd.Y;

										if (lastclippedpoint)
										{
											if (segment.Selected)
											{
												// LINE_TO_14BIT and LINE_TO_Z are the closing
												// opcodes, so their nodes get small end handles.
												if (segment.OpCode == WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_14BIT
													|| segment.OpCode == WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_Z)
												{
													if (segment.PowerRampType != LECSegment.SegmentPowerRampType.None)
													{
														segment.DrawNode(g, penCache.selectedLastInflectionPen, LECSegment.NodeHandleSize.Small);
													}
													else
													{
														segment.DrawNode(g, penCache.selectedLastNodePen, LECSegment.NodeHandleSize.Small);
													}
												}
												else if (!supportsNodeEditing || firstSegment)
												{
													// When the object does not support node editing,
													// middle nodes get the disabled pens.
													segment.DrawNode(g, penCache.disabledSelectedNodePen, LECSegment.NodeHandleSize.Medium);
												}
												else
												{
													if (segment.PowerRampType != LECSegment.SegmentPowerRampType.None)
													{
														segment.DrawNode(g, penCache.selectedMiddleInflectionPen, LECSegment.NodeHandleSize.Medium);
													}
													else
													{
														segment.DrawNode(g, penCache.selectedMiddleNodePen, LECSegment.NodeHandleSize.Medium);
													}
												}
											}
											else
											{
												if (segment.OpCode == WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_14BIT
													|| segment.OpCode == WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_Z)
												{
													if (segment.PowerRampType != LECSegment.SegmentPowerRampType.None)
													{
														segment.DrawNode(g, penCache.unselectedLastInflectionPen, LECSegment.NodeHandleSize.Small);
													}
													else
													{
														segment.DrawNode(g, penCache.unselectedLastNodePen, LECSegment.NodeHandleSize.Small);
													}
												}
												else if (!supportsNodeEditing || firstSegment)
												{
													segment.DrawNode(g, penCache.disabledUnselectedNodePen, LECSegment.NodeHandleSize.Medium);
												}
												else
												{
													if (segment.PowerRampType != LECSegment.SegmentPowerRampType.None)
													{
														segment.DrawNode(g, penCache.unselectedMiddleInflectionPen, LECSegment.NodeHandleSize.Medium);
													}
													else
													{
														segment.DrawNode(g, penCache.unselectedMiddleNodePen, LECSegment.NodeHandleSize.Medium);
													}
												}
											}
										}

										if (segment == IntersectionHintSegment)
										{
											// The hovered line's intersection hint is drawn after
											// its node.
											segment.DrawIntersectionHint(g, penCache.unselectedMiddleNodePen, convertWorldToScreenMatrix);
										}

										if (segment.SlideHint != null)
										{
											// A node being slid shows its slide hint on the same
											// line.
											segment.DrawSlideHint(g, penCache.unselectedMiddleNodePen, convertWorldToScreenMatrix);
										}

										clipLineCount = 0;
									}
									else
									{
										clipLineCount++;
									}
								}

								currentPoint.X = segment.LineEnd.X;
								currentPoint.Y = segment.LineEnd.Y;
								break;
						}
					}

					// Only vectors with a lead get the second pass, which draws the leads on top
					// of the lines drawn already.
					if (polySegment.HasLeadIn || polySegment.HasLeadOut)
					{
						// Lead passes start from the origin, as the vector list does.
						currentPoint.X = currentPoint.Y = 0;
						g.Transform = convertWorldToScreenMatrix;
						// Draw lead in and lead out after to draw over the other segments.
						for (var j = 0; j < polySegment.SegmentList.Count; j++)
						{
							segment = polySegment.SegmentList[j];
							if (drawingutils.LineClip(ref worldClipRectangle,
								new Vector2DD(currentPoint.X, currentPoint.Y, segment.LineEnd.X, segment.LineEnd.Y), ref v))
							{
								// Begin entries are skipped, so the line into a lead's first node
								// keeps the ordinary pen.
								if (segment.IsLeadIn && segment.LeadInOutType != LECSegment.SequenceLeadInOutType.Begin_Lead_In)
								{
									g.DrawLine(penCache.segmentLeadInPen, (float)v.x0, (float)v.y0, (float)v.x1, (float)v.y1);
								}
								else if (segment.IsLeadOut && segment.LeadInOutType != LECSegment.SequenceLeadInOutType.Begin_Lead_Out)
								{
									g.DrawLine(penCache.segmentLeadOutPen, (float)v.x0, (float)v.y0, (float)v.x1, (float)v.y1);
								}
							}

							currentPoint.X = segment.LineEnd.X;
							currentPoint.Y = segment.LineEnd.Y;
						}
					}
				}

				// Stashed nodes are drawn inside the try, so an exception they throw is logged
				// like any other.
				DrawStashedNodes(g, convertWorldToScreenMatrix);
			}
			catch (Exception ex)
			{
				// The exception is logged and the paint carries on.
				LECLibrary.Instance.LogAlways("LECMark.DrawSegments - Exception: " + ex.Message + " " + ex.StackTrace);
			}
		}

		/// <summary>
		/// Shows where each stashed node will be restored. Like the restore, it throws when a lead
		/// in no longer fits.
		/// </summary>
		internal void DrawStashedNodes(Graphics g, Matrix convertWorldToScreenMatrix)
		{
			// The list holds entries only between a stash and its restore, so this draws nothing
			// at other times.
			foreach (var stash in _stashSegments)
			{
				var parentSegment = stash.parent;
				if (stash.segment.LeadInOutType == LECSegment.SequenceLeadInOutType.Begin_Lead_In)
				{
					// Lead In.
					parentSegment.GetPointAtDistanceFromEnd(stash.distance, out var intersectionSegment, out var position, false);
					// A vector too short to place the lead in at the stored distance leaves no
					// segment, and the draw throws as the restore does.
					if (intersectionSegment == null)
					{
						throw new InvalidOperationException("Mark Resized too small for lead in.");
					}

					// The slide hint is set only for this draw and then cleared, so no hint stays
					// on the segment.
					intersectionSegment.SlideHint = position;
					intersectionSegment.DrawSlideHint(g, penCache.unselectedFirstNodePen, convertWorldToScreenMatrix);
					intersectionSegment.SlideHint = null;
					continue;
				}

				// Other inflections.
				parentSegment.GetPointAtDistanceFromBeginning(stash.distance, out var seg, out var point, false);
				// A plain inflection that no longer fits is skipped, with no hint drawn.
				if (seg != null)
				{
					seg.SlideHint = point;
					seg.DrawSlideHint(g,
						stash.segment.LeadInOutType == LECSegment.SequenceLeadInOutType.End_Lead_Out
						? penCache.unselectedLastNodePen : penCache.unselectedMiddleInflectionPen,
						convertWorldToScreenMatrix);

					seg.SlideHint = null;
				}
			}
		}

		/// <summary>
		/// The base object returns false, so its middle nodes are drawn with the disabled pens.
		/// </summary>
		protected virtual bool SupportsNodeEditing()
		{
			// Override if this object can be edited.
			return false;
		}

		internal void SelectAllNodes()
		{
			foreach (var polySeg in PolySegmentList)
			{
				// Selecting a vector selects through its Selected property; the node set kept by
				// this object depends on that.
				polySeg.Selected = true;
			}
		}

		private void ClearSelection()
		{
			foreach (var polySeg in PolySegmentList)
			{
				polySeg.Selected = false;
			}
		}

		/// <summary>
		/// Rebuilds the editable vectors from OutlineList. The frame corners form the first vector.
		/// Each jump or target-reached starts a new vector, which is kept once it reaches a closing
		/// LINE_TO_14BIT, LINE_TO_Z or TARGET_REACHED line. Lead and power opcodes mark the next
		/// segment or the previous one.
		/// </summary>
		internal void RenderPolySegmentList()
		{
			// An empty outline leaves the existing vectors as they are.
			if (OutlineList == null || OutlineList.Length == 0)
			{
				return;
			}

			//store in our polySegmentList
			ClearPolySegmentList(polySegmentList);
			// polySegment holds the vector being built until a closing opcode adds it to the list.
			LECPolySegment polySegment = null;

			WinLaseOpcodes outlineCommand;
			PointF4D currentPoint = new PointF4D(0, 0, 0, 0);
			// Black is the pen until a pen select appears, and each new vector records the pen in
			// force when it begins.
			WinLasePens pen = WinLasePens.Black;
			LECSegment currentSegment = null;
			bool makeLeadIn = false;
			bool makeLeadOut = false;
			bool makeContinueLead = false;
			bool makeEndLeadIn = false;
			bool makeEndLeadOut = false;

			for (int count = 0; count < OutlineList.Length; count += 3)
			{
				outlineCommand = (WinLaseOpcodes)(int)OutlineList[count];
				switch (outlineCommand)
				{
					// The frame vector is opened by RECT and added by RECT_RIGHT, so an outline
					// without RECT_RIGHT leaves it out of the list.
					case WinLaseOpcodes.WINLASE_OPCODE_RECT:
					case WinLaseOpcodes.WINLASE_OPCODE_LSW_RECT:
					case WinLaseOpcodes.WINLASE_OPCODE_LSW_RECT_RIGHT:
					case WinLaseOpcodes.WINLASE_OPCODE_RECT_RIGHT:
					{
						// The bounding nodes form the first polySegment.
						if (outlineCommand == WinLaseOpcodes.WINLASE_OPCODE_RECT)
						{
							// Create the polySegment header
							polySegment = new LECPolySegment(polySegmentList, this);
						}

						// Frame nodes begin at the origin, since the frame corners are points, not
						// a joined path.
						currentSegment = new LECSegment(polySegment, outlineCommand,
							new PointD(0, 0), new PointD(OutlineList[count + 1], OutlineList[count + 2]));
						polySegment.AddSegment(currentSegment);
						if (outlineCommand == WinLaseOpcodes.WINLASE_OPCODE_RECT_RIGHT)
						{
							polySegmentList.Add(polySegment);
						}

						break;
					}

					// Lead opcodes set a flag that the next point opcode uses and clears.
					case WinLaseOpcodes.Begin_Lead_In:
						makeLeadIn = true;
						break;

					case WinLaseOpcodes.Begin_Lead_Out:
						makeLeadOut = true;
						break;

					case WinLaseOpcodes.Continue_Lead:
						makeContinueLead = true;
						break;

					case WinLaseOpcodes.End_Lead_In:
						makeEndLeadIn = true;
						break;

					case WinLaseOpcodes.End_Lead_Out:
						makeEndLeadOut = true;
						break;

					// Power opcodes change the segment just added; one that comes before any
					// segment is ignored.
					case WinLaseOpcodes.WINLASE_OPCODE_SPO:
						// Update the previous segment with this power state.
						if (currentSegment == null)
						{
							break;
						}

						// The value after the opcode is stored as the segment's target power.
						currentSegment.PowerRampType = LECSegment.SegmentPowerRampType.Begin;
						currentSegment.TargetPercentPower = OutlineList[count + 1];
						break;

					case WinLaseOpcodes.WINLASE_OPCODE_SPO_INFLECTION:
						// Update the previous segment with this power state.
						if (currentSegment == null)
						{
							break;
						}

						currentSegment.PowerRampType = LECSegment.SegmentPowerRampType.Inflection;
						currentSegment.TargetPercentPower = OutlineList[count + 1];
						break;

					case WinLaseOpcodes.WINLASE_OPCODE_SPO_END:
						// Update the previous segment with this power state.
						if (currentSegment == null)
						{
							break;
						}

						currentSegment.PowerRampType = LECSegment.SegmentPowerRampType.End;
						currentSegment.TargetPercentPower = OutlineList[count + 1];
						break;

					case WinLaseOpcodes.WINLASE_OPCODE_SELECT_PEN:
						//assume max of 8 pens for now
						if (((int)OutlineList[count + 1]) >= (int)WinLasePens.Black && ((int)OutlineList[count + 1]) <= (int)WinLasePens.Brown)
						{
							// The pen number is range-checked against the pen enum, so unknown
							// numbers draw as black.
							pen = (WinLasePens)(int)OutlineList[count + 1];
						}
						else
						{
							//they selected an out of range pen color.. set it to black
							pen = WinLasePens.Black;
						}
						break;

					case WinLaseOpcodes.WINLASE_OPCODE_JUMP_TO:
					case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_Z:
					case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_7BIT:
					case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_20BIT:
					case WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_14BIT:
					case WinLaseOpcodes.WINLASE_OPCODE_TARGET_REACHED:
						// JUMP_TO and TARGET_REACHED start a new vector, so a TARGET_REACHED both
						// starts and closes a one-node vector.
						if (outlineCommand == WinLaseOpcodes.WINLASE_OPCODE_JUMP_TO || outlineCommand == WinLaseOpcodes.WINLASE_OPCODE_TARGET_REACHED)
						{
							// Create the polySegment and save the color of its first segment.
							polySegment = new LECPolySegment(polySegmentList, this);
							polySegment.PenColor = pen;
						}

						currentSegment = new LECSegment(polySegment, outlineCommand,
							new PointD(currentPoint.X, currentPoint.Y), new PointD(OutlineList[count + 1], OutlineList[count + 2]));
						// Only the first set flag in this order is used for the segment; any other
						// set flag stays set for the next segment.
						if (makeLeadIn)
						{
							makeLeadIn = false;
							currentSegment.LeadInOutType = LECSegment.SequenceLeadInOutType.Begin_Lead_In;
							currentSegment.Locked = true;
						}
						else if (makeLeadOut)
						{
							// Write beginning of lead out - goes to origin first.
							makeLeadOut = false;
							currentSegment.LeadInOutType = LECSegment.SequenceLeadInOutType.Begin_Lead_Out;
							currentSegment.Locked = true;
							// A lead out starts at the previous node, so that node is locked too.
							polySegment.SegmentList[polySegment.SegmentList.Count - 1].Locked = true;
						}
						else if (makeContinueLead)
						{
							// Record any further data - this is a mid lead in or lead out.
							makeContinueLead = false;
							currentSegment.LeadInOutType = LECSegment.SequenceLeadInOutType.Continue_Lead;
							currentSegment.Locked = true;
						}
						else if (makeEndLeadIn)
						{
							// Record any last lead in data.
							makeEndLeadIn = false;
							currentSegment.LeadInOutType = LECSegment.SequenceLeadInOutType.End_Lead_In;
							currentSegment.Locked = true;
						}
						else if (makeEndLeadOut)
						{
							// Record any last lead out data.
							makeEndLeadOut = false;
							currentSegment.LeadInOutType = LECSegment.SequenceLeadInOutType.End_Lead_Out;
							currentSegment.Locked = true;
						}

						polySegment.AddSegment(currentSegment);

						// Check closure.
						if (outlineCommand == WinLaseOpcodes.WINLASE_OPCODE_TARGET_REACHED
							|| outlineCommand == WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_14BIT
							|| outlineCommand == WinLaseOpcodes.WINLASE_OPCODE_LINE_TO_Z)
						{
							// A vector is added only on a closing opcode, so a vector that ends
							// after a JUMP_TO, LINE_TO_7BIT or LINE_TO_20BIT is never listed.
							polySegment.ManageBrowsableProps();
							polySegmentList.Add(polySegment);
						}

						//terminate all the segments 
						currentPoint.X = OutlineList[count + 1];
						// Frame nodes do not move the current point; only point opcodes do.
						currentPoint.Y = OutlineList[count + 2];
						currentPoint.Z = 0;
						break;
				}
			}
		}
		#endregion

		#endregion
	}
}

/*
 * Computes rectangles that enclose the job's marks for clipping and redraw, lists marks whose
 * outline points leave the field rectangle, counts nested bulk operations, and reads and writes
 * the job's settings in a property-table byte format. ToBytes reserves room for an object header
 * and a jump table sized by NumProperties. PropertiesToBytes then writes one record per setting
 * and per layer through objutils.GetPropertyHeaders, advancing the shared table and data offsets.
 * The header is copied in last, once the record count is known. FromBytes walks the jump table and
 * passes each non-empty record to PropertyFromBytes, which matches it by name, or for layers by
 * struct name and array rank. CopyAsDefault and CloneAsDefault copy a subset of settings into a
 * job flagged as default.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;
using CalriNo.MarkerLib.NET.Properties;

namespace CalriNo.MarkerLib.NET
{
    public sealed partial class LECJob : GlobalizedObject, IDisposable
    {
        #region Properties
        /// <summary>
        /// Combines the clip rectangles of every selected mark in world space, converts the result
        /// to screen space, and grows it by the grab-handle size plus a 6-pixel margin. Selected
        /// objects that are not LECMark are ignored. The result is also written into the
        /// selectedObjectsClipRectangleWithHandles field, so each read refreshes that field.
        /// </summary>
        [Browsable(false)]
        internal Rectangle SelectedObjectsClipRectangleWithHandles
        {
            get
            {
                Rectangle selectedObjectsRect = new Rectangle();
                Rectangle rectWithHandles = new Rectangle();
                int count = 0;
                LECMark mark = null;
                float scale = 0.0f;
                Rectangle tempRect;
                foreach (LECBase selectedObject in this.selectedObjectList)
                {
                    // Only compute the clip rect for marks.
                    if (selectedObject is LECMark)
                    {
                        mark = selectedObject as LECMark;
                        // If we are showing an array preview, use the clip 
                        // rectangle with all the preview cells.
                        if (this.ShowArrayPreview == true)
                            tempRect = mark.ClipRectangleWithArrayPreview;
                        else
                            tempRect = mark.BoundingRectangle.Clip;                    

                        // A zero-dimension mark has a degenerate clip box, so it is grown by the
                        // screen inflation converted to world units and truncated to int. For
                        // example, 2.7 world units becomes 2, and the width grows by 4.
                        if (mark.IsZeroDimension)
                        {
                            // For zero dimension marks, expand the
                            // clip rect by some inflation amount.
                            float n = drawingutils.ScreenDistanceToWorldDistance(convertScreenToWorldMatrix, grabHandles.ZeroDimensionInflation);
                            tempRect.Inflate((int)n, (int)n);
                        } 
                        else
                        {
                            // For non-zero dimension marks, expand the clip rect
                            // slightly because if we are going to draw any anchor points later
                            // because the clip rect itself doesn't include the anchor points.
                            if (scale != 0)
                                tempRect.Inflate((int)scale, (int)scale);
                        }

                        // The first mark's rectangle is held alone, the second is unioned with it,
                        // and later ones are unioned into the running total. For marks A, B and C
                        // the result is (A ∪ B) ∪ C, and no empty default rectangle is ever
                        // unioned in.
                        if (count == 0)
                        {
                            selectedObjectsRect = tempRect;
                        }
                        else if (count == 1)
                        {
                            rectWithHandles = Rectangle.Union(selectedObjectsRect, tempRect);
                        }
                        else
                        {
                            rectWithHandles = Rectangle.Union(rectWithHandles, tempRect);
                        }
                        count++;
                    }
                }
                // With exactly one mark, rectWithHandles was never assigned, so the single
                // rectangle is used. With no marks the default empty rectangle is converted.
                if (count == 1)
                {
                    drawingutils.WorldRectToScreenRect(convertWorldToScreenMatrix, selectedObjectsRect, ref this.selectedObjectsClipRectangleWithHandles);
                }
                else
                {
                    drawingutils.WorldRectToScreenRect(convertWorldToScreenMatrix, rectWithHandles, ref this.selectedObjectsClipRectangleWithHandles);
                }

                // If we are drawing the grab handles for the selected objects in some special mode,
                // use the mode's grab handle parameters, else use the default grab handle parameters.
                if (MousePointerMode == MouseMode.Arrow_Flip || MousePointerMode == MouseMode.Arrow_Rotate)
                {
                    // Flip and rotate modes draw the larger segment handles. For example, a handle
                    // width of 8 and NodeScale 1.5 inflate each side by 12 and then by 6 more, so
                    // the width grows by 36 in total.
                    this.selectedObjectsClipRectangleWithHandles.Inflate((int)(LECSegment.LargeHandleSize.Width * drawingutils.NodeScale), (int)(LECSegment.LargeHandleSize.Height * drawingutils.NodeScale));
                    this.selectedObjectsClipRectangleWithHandles.Inflate(6, 6);
                }
                else
                {
                    // Other modes use the ordinary screen handle size, scaled by NodeScale in the
                    // same way.
                    this.selectedObjectsClipRectangleWithHandles.Inflate((int)(grabHandles.ScreenHandleSize.Width * drawingutils.NodeScale), (int)(grabHandles.ScreenHandleSize.Height * drawingutils.NodeScale));
                    this.selectedObjectsClipRectangleWithHandles.Inflate(6, 6);
                }
                return selectedObjectsClipRectangleWithHandles;
            }
        }

        /// <summary>
        /// Unions BoundingRectangle.Clip over every mark in the job, with no handle inflation and
        /// no screen conversion. It uses the same first, second and later scheme as above, and
        /// returns an all-zero Rectangle when the job has no marks.
        /// </summary>
        [Browsable(false)]
        internal Rectangle AllObjectsClipRectangleNoHandles
        {
            get
            {
                Rectangle allObjectsRect = new Rectangle();
                Rectangle rectNoHandles = new Rectangle();
                int count = 0;
                LECMark mark = null;
                foreach (LECBase obj in this.objectList)
                {
                    if (obj is LECMark)
                    {
                        mark = obj as LECMark;
                        if (count == 0)
                        {
                            allObjectsRect = mark.BoundingRectangle.Clip;
                        }
                        else if (count == 1)
                        {
                            rectNoHandles = Rectangle.Union(allObjectsRect, mark.BoundingRectangle.Clip);
                        }
                        else
                        {
                            rectNoHandles = Rectangle.Union(rectNoHandles, mark.BoundingRectangle.Clip);
                        }
                        count++;
                    }
                }
                if (count == 1)
                {
                    return allObjectsRect;
                }
                return rectNoHandles;
            }
        }

        /// <summary>
        /// Floating-point counterpart of AllObjectsClipRectangleNoHandles, built from ClipF so the
        /// bounds are not rounded to integers.
        /// </summary>
        [Browsable(false)]
        internal RectangleF AllObjectsClipFRectangleNoHandles
        {
            get
            {
                RectangleF allObjectsRect = new RectangleF();
                RectangleF rectNoHandles = new RectangleF();
                int count = 0;
                LECMark mark = null;
                foreach (LECBase obj in this.objectList)
                {
                    if (obj is LECMark)
                    {
                        mark = obj as LECMark;
                        if (count == 0)
                        {
                            allObjectsRect = mark.BoundingRectangle.ClipF;
                        }
                        else if (count == 1)
                        {
                            rectNoHandles = RectangleF.Union(allObjectsRect, mark.BoundingRectangle.ClipF);
                        }
                        else
                        {
                            rectNoHandles = RectangleF.Union(rectNoHandles, mark.BoundingRectangle.ClipF);
                        }
                        count++;
                    }
                }
                if (count == 1)
                {
                    return allObjectsRect;
                }
                return rectNoHandles;
            }
        }

        /// <summary>
        /// Names of the marks anywhere in the job that have at least one outline point outside the
        /// field rectangle.
        /// </summary>
        [Browsable(false)]
        public List<string> ObjectOutOfBoundsList
        {
            get
            {
                return getOutOfBoundsList(this.objectList);
            }
        }

        /// <summary>
        /// Same check as ObjectOutOfBoundsList, limited to the current selection.
        /// </summary>
        [Browsable(false)]
        public List<string> SelectedObjectOutOfBoundsList
        {
            get
            {
                return getOutOfBoundsList(this.selectedObjectList);
            }
        }
        
        /// <summary>
        /// Returns an empty list when the WarnOnOutOfBoundsObjects setting is off. Otherwise each
        /// mark is first checked cheaply with its marked boundary against FieldRectangle, and only
        /// marks that fail this check have their outline scanned. A mark's name is added at most
        /// once, but two marks with the same ObjectName both appear.
        /// </summary>
        private List<string> getOutOfBoundsList(List<LECBase> sourceList)
        {
            List<string> objectList = new List<string>();
            if (!CalriNo.MarkerLib.NET.Properties.Settings.Default.WarnOnOutOfBoundsObjects)
            {
                return objectList;
            }
            LECMark mark = null;
            foreach (LECBase obj in sourceList)
            {
                if (obj is LECMark)
                {
                    mark = obj as LECMark;
                    BoundingRectF br = mark.GetMarkedBoundary();
                    if (!drawingutils.BoundingRectFInRect(br, this.FieldRectangle))
                    {
                        // The outline is read as flat triples of opcode, x and y, so the loop
                        // steps by 3. For example, with [LS_JUMP, 10, 5, LS_MARK, 200, 5] and a
                        // field 100 wide, the second triple is outside and the name is added.
                        float[] outlineList = mark.OutlineList;
                        for (int i = 0; i < outlineList.Length; i += 3)
                        {
                            bool outOfBounds = false;
                            WinLaseOpcodes opcode = (WinLaseOpcodes)outlineList[i];
                            // PointInRect takes the rectangle by ref, so a local copy of
                            // FieldRectangle is passed.
                            RectangleF rect = FieldRectangle;
                            switch (opcode)
                            {
                                case WinLaseOpcodes.LS_JUMP:
                                case WinLaseOpcodes.LS_MARK:
                                case WinLaseOpcodes.LS_FINISHED:
                                case WinLaseOpcodes.LS_DELAY:
                                case WinLaseOpcodes.LS_SCALE:
                                case WinLaseOpcodes.LS_POLYNODE:
                                    {
                                        if (!drawingutils.PointInRect(ref rect, outlineList[i + 1], outlineList[i + 2]))
                                            outOfBounds = true;
                                    }
                                    break;
                                // Opcodes not listed above are not position-tested.
                                default:
                                    break;
                            }
                            if (outOfBounds)
                            {
                                objectList.Add(mark.ObjectName);
                                // One point outside is enough; the rest of this mark's outline is
                                // skipped.
                                break;
                            }
                        }
                    }
                }
            }
            return objectList;
        }
        
        // Indicates whether a bulk operation is being performed on the container
        [Browsable(false)]
        public bool RunningBulkOperation
        {
            // A counter rather than a flag, so nested Begin and End pairs keep the operation
            // running until the outermost EndBulkOperation.
            get { return _bulkOperations > 0; }
        }
        
        // Signals beginning of a bulk operation
        public void BeginBulkOperation()
        {
            _bulkOperations++;
        }
        
        // Signals end of a bulk operation
        public void EndBulkOperation()
        {
            // Each call must match an earlier BeginBulkOperation; an unmatched call throws
            // InvalidOperationException.
            _bulkOperations--;
            if (_bulkOperations < 0)
            {
                throw new InvalidOperationException("Cannot stop more bulk operations than were started.");
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Adds the number of records the job writes to the starting count: 27 top-level settings
        /// plus Layer.NumProperties() for each layer. With two layers and the default of 0, the
        /// result is 27 + 2 × Layer.NumProperties(). ToBytes starts the data area right after the
        /// jump-table slots counted here, so this count must cover every record PropertiesToBytes
        /// writes.
        /// </summary>
        int NumProperties(int ACount)
        {
            ACount++;	// PortNum
            ACount++;	// GUIMessage
            ACount++;	// Notes
            ACount++;	// StartTriggerMode
            ACount++;	// ConfigMode
            ACount++;	// MOTFEnabled
            ACount++;	// MOTFSpacingMode
            ACount++;	// MOTFJobSpacing
            ACount++;	// BackgroundColor
            ACount++;	// CanvasColor
            ACount++;	// SurfaceContourColor
            ACount++;	// ProjectedLineToColor
            ACount++;	// WorkingVolumeColor
            ACount++;	// RulerColor
            ACount++;	// OriginX
            ACount++;	// OriginY
            ACount++;	// MousePointerMode
            ACount++;	// SplitViewPercent
            ACount++;	// ZoomFactor
            ACount++;	// LeftMargin
            ACount++;	// TopMargin
            ACount++;	// RightMargin
            ACount++;	// BottomMargin	
            ACount++;   // WaitTimeout
            ACount++;   // DebounceTime
            ACount++;   // EnableWaitingOutput
            ACount++;   // SaveJobEveryCycle
            // Layers
            ACount += layerCollection.Count * Layer.NumProperties();

            return ACount;
        }

        /// <summary>
        /// Reads the object header at arrayIndex. For each of its numProperties entries it reads a
        /// jump-table entry at tableOffset + i × JumpTable.SizeOf(), then reads the property header
        /// at that entry's listOffset. The first record that PropertyFromBytes rejects ends the
        /// load with E_TYPE. Any exception, such as an offset past the array end, is also reported
        /// as E_TYPE, and it is logged unless the job is a user control.
        /// </summary>
        internal LECResponse FromBytes(ref byte[] byteArray, int arrayIndex)
        {
            try
            {
                LECObjectHeader header = new LECObjectHeader(ref byteArray, arrayIndex);
                int tableStart = 0;
                for (int i = 0; i < header.numProperties; i++)
                {
                    tableStart = header.tableOffset + (i * JumpTable.SizeOf());
                    JumpTable table = new JumpTable(ref byteArray, tableStart);
                    LECPropertyHeader propRecord = new LECPropertyHeader(ref byteArray, table.listOffset);
                    // Zero-size records are skipped, so the matching member keeps its current
                    // value.
                    if (propRecord.size != 0)
                    {
                        if (PropertyFromBytes(ref byteArray, ref propRecord) != LECResponse.OK)
                            return LECResponse.E_TYPE;
                    }
                }
                return LECResponse.OK;
            }
            catch (Exception ex)
            {
                if (!IsUserControl)
                    LECLibrary.Instance.Log(0, "LECJob.FromBytes - EXCEPTION -" + ex.Message);
                return LECResponse.E_TYPE;
            }
        }

        /// <summary>
        /// Lays out the header, then the jump-table slots, then the property data, starting at
        /// bufferOffset. Returns the bytes used, that is, the data end returned by
        /// PropertiesToBytes minus bufferOffset. For example, with a start of 100 and an end of 612
        /// the result is 512.
        /// </summary>
        internal Int32 ToBytes(ref byte[] byteArray, int bufferOffset)
        {
            int index = bufferOffset;
            int propertyOffset = bufferOffset;
            propertyOffset += LECObjectHeader.SizeOf();
            int tableStart = propertyOffset;
            propertyOffset += NumProperties(0) * JumpTable.SizeOf();
            int numProperties = 0;
            int newIndex = PropertiesToBytes(ref byteArray, ref tableStart, ref propertyOffset, ref numProperties);
            // The header copy is skipped when byteArray is null; the length is returned either
            // way.
            if (byteArray != null)
            {
                // numProperties was counted while the records were written, and it must fit in a
                // ushort.
                LECObjectHeader header = new LECObjectHeader("CalriNo.LECJob", (ushort)numProperties, tableStart);
                byte[] bytes = header.ToBytes();
                Buffer.BlockCopy(bytes, 0, byteArray, bufferOffset, LECObjectHeader.SizeOf());
            }
            return newIndex - index;
        }

        /// <summary>
        /// Matches a single record to a member by name and decodes it with BitConverter or UTF-16.
        /// Names that are not recognized fall through to OK, so unknown records are ignored rather
        /// than failing the load.
        /// </summary>
        LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            Encoding encUnicode = new UnicodeEncoding();
            // Layer records are matched by struct name, and arrayRank picks the layer index.
            if (propRecord.structName.Equals("Layer"))
            {
                Layer layer = null;

                // Only one layer is appended when the rank is beyond the collection. Ranks
                // therefore need to arrive in ascending order without gaps, as PropertiesToBytes
                // writes them. With one layer present, rank 1 creates index 1.
                if (layerCollection.Count < (propRecord.arrayRank + 1))
                {
                    layer = new Layer();
                    layerCollection.Add(layer);
                }
                else
                {
                    layer = layerCollection[propRecord.arrayRank];
                }

                return Layer.PropertyFromBytes(ref layer, ref byteArray, ref propRecord);
            }
            if (propRecord.propertyName.Equals("OriginX"))
            {
                currentOrigin.X = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }
            if (propRecord.propertyName.Equals("OriginY"))
            {
                currentOrigin.Y = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }
            if (propRecord.propertyName.Equals("MousePointerMode"))
            {
                mousePointerMode = (MouseMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }
            if (propRecord.propertyName.Equals("SplitViewPercent"))
            {
                SplitViewPercent = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }
            if (propRecord.propertyName.Equals("ZoomFactor"))
            {   // wlhdata
                // ZoomFactor is the older form, stored scaled by 65535. For example, 131070 loads
                // as a zoom of 2.0. PropertiesToBytes writes only the unscaled ZoomScaleFactor,
                // which is handled next.
                ZoomScaleFactor = BitConverter.ToDouble(byteArray, propRecord.dataOffset)/65535;
                return LECResponse.OK;
            }
            if (propRecord.propertyName.Equals("ZoomScaleFactor"))
            {
                ZoomScaleFactor = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }
            if (propRecord.propertyName.Equals("LeftMargin"))
            {
                // Margins are assigned to their backing fields, not through the LeftMargin and
                // related properties.
                leftMargin = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }
            if (propRecord.propertyName.Equals("TopMargin"))
            {
                topMargin = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }
            if (propRecord.propertyName.Equals("RightMargin"))
            {
                rightMargin = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }
            if (propRecord.propertyName.Equals("BottomMargin"))
            {
                bottomMargin = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }
            if (propRecord.propertyName.Equals("PortNum"))
            {
                PortNum = (UserInputPort)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }
            if (propRecord.propertyName.Equals("GUIMessage"))
            {
                // Strings are decoded as UTF-16 over exactly size bytes from dataOffset.
                GUIMessage = encUnicode.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.OK;
            }
            if (propRecord.propertyName.Equals("Notes"))
            {
                Notes = encUnicode.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.OK;
            }
            if (propRecord.propertyName.Equals("StartTriggerMode"))
            {
                StartTriggerMode = (TriggerMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }
            if (propRecord.propertyName.Equals("ConfigMode"))
            {
                ConfigMode = (DeviceConfigurationMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }
            if (propRecord.propertyName.Equals("WaitTimeout"))
            {
                // WaitTimeout is read as unsigned, matching the UInt32 written in
                // PropertiesToBytes.
                WaitTimeout = BitConverter.ToUInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }
            if (propRecord.propertyName.Equals("DebounceTime"))
            {
                DebounceTime = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }
            if (propRecord.propertyName.Equals("EnableWaitingOutput"))
            {
                // Booleans occupy one byte; any nonzero value reads as true.
                EnableWaitingOutput = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }
            if (propRecord.propertyName.Equals("MOTFEnabled"))
            {
                MOTFEnabled = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }
            if (propRecord.propertyName.Equals("MOTFSpacingMode"))
            {
                MOTFSpacingMode = (MOTFJobSpacingMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }
            if (propRecord.propertyName.Equals("MOTFJobSpacing"))
            {
                MOTFJobSpacing = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }
            if (propRecord.propertyName.Equals("BackgroundColor"))
            {
                // Colors are stored as HTML color text from ColorTranslator.ToHtml, such as
                // "White" or "#1E90FF". If parsing fails, the exception is swallowed and OK is
                // returned, leaving the color unchanged.
                try
                {
                    String colorstring = encUnicode.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                    BackgroundColor = System.Drawing.ColorTranslator.FromHtml(colorstring);
                    return LECResponse.OK;
                }
                catch
                {
                    return LECResponse.OK;
                }
            }
            if (propRecord.propertyName.Equals("CanvasColor"))
            {
                try
                {
                    String colorstring = encUnicode.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                    CanvasColor = System.Drawing.ColorTranslator.FromHtml(colorstring);
                    return LECResponse.OK;
                }
                catch
                {
                    return LECResponse.OK;
                }
            }
            if (propRecord.propertyName.Equals("SurfaceContourColor"))
            {
                try
                {
                    String colorstring = encUnicode.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                    SurfaceContourColor = System.Drawing.ColorTranslator.FromHtml(colorstring);
                    return LECResponse.OK;
                }
                catch
                {
                    return LECResponse.OK;
                }
            }
            if (propRecord.propertyName.Equals("ProjectedLineToColor"))
            {
                try
                {
                    String colorstring = encUnicode.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                    ProjectedLineToColor = System.Drawing.ColorTranslator.FromHtml(colorstring);
                    return LECResponse.OK;
                }
                catch
                {
                    return LECResponse.OK;
                }
            }
            if (propRecord.propertyName.Equals("WorkingVolumeColor"))
            {
                try
                {
                    String colorstring = encUnicode.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                    WorkingVolumeColor = System.Drawing.ColorTranslator.FromHtml(colorstring);
                    return LECResponse.OK;
                }
                catch
                {
                    return LECResponse.OK;
                }
            }
            if (propRecord.propertyName.Equals("RulerColor"))
            {
                try
                {
                    String colorstring = encUnicode.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                    RulerColor = System.Drawing.ColorTranslator.FromHtml(colorstring);
                    return LECResponse.OK;
                }
                catch
                {
                    return LECResponse.OK;
                }
            }
            if (propRecord.propertyName.Equals("SaveJobEveryCycle"))
            {
                SaveJobEveryCycle = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }

            return LECResponse.OK;        
        }

        /// <summary>
        /// Appends one record per setting, then one per layer. Each objutils.GetPropertyHeaders
        /// call advances jumpTableStart, propertiesStart and numProperties through their refs.
        /// Returns the final propertiesStart, which is the end offset of the written data.
        /// Top-level order does not affect reading, since records are looked up by name.
        /// </summary>
        int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {
            Byte[] propertyValues = null;
            // Enums are written as Int32, matching the casts used when reading.
            propertyValues = BitConverter.GetBytes((Int32)(this.PortNum));
            objutils.GetPropertyHeaders(ref byteArray, "", "PortNum", ref propertyValues, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            // UnicodeEncoding.GetBytes throws on null, so GUIMessage and Notes must be non-null
            // here.
            propertyValues = new UnicodeEncoding().GetBytes(this.GUIMessage);
            objutils.GetPropertyHeaders(ref byteArray, "", "GUIMessage", ref propertyValues, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propertyValues = new UnicodeEncoding().GetBytes(this.Notes);
            objutils.GetPropertyHeaders(ref byteArray, "", "Notes", ref propertyValues, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propertyValues = BitConverter.GetBytes((Int32)(this.StartTriggerMode));
            objutils.GetPropertyHeaders(ref byteArray, "", "StartTriggerMode", ref propertyValues, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propertyValues = BitConverter.GetBytes((Int32)(this.ConfigMode));
            objutils.GetPropertyHeaders(ref byteArray, "", "ConfigMode", ref propertyValues, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propertyValues = BitConverter.GetBytes((UInt32)(this.WaitTimeout));
            objutils.GetPropertyHeaders(ref byteArray, "", "WaitTimeout", ref propertyValues, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propertyValues = BitConverter.GetBytes((Int32)(this.DebounceTime));
            objutils.GetPropertyHeaders(ref byteArray, "", "DebounceTime", ref propertyValues, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propertyValues = BitConverter.GetBytes(this.EnableWaitingOutput);
            objutils.GetPropertyHeaders(ref byteArray, "", "EnableWaitingOutput", ref propertyValues, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propertyValues = BitConverter.GetBytes(this.MOTFEnabled);
            objutils.GetPropertyHeaders(ref byteArray, "", "MOTFEnabled", ref propertyValues, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propertyValues = BitConverter.GetBytes((Int32)(this.MOTFSpacingMode));
            objutils.GetPropertyHeaders(ref byteArray, "", "MOTFSpacingMode", ref propertyValues, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propertyValues = BitConverter.GetBytes((float)(this.MOTFJobSpacing));
            objutils.GetPropertyHeaders(ref byteArray, "", "MOTFJobSpacing", ref propertyValues, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            // Colors are written as HTML strings so that ColorTranslator.FromHtml can parse them
            // back on load.
            propertyValues = new UnicodeEncoding().GetBytes(System.Drawing.ColorTranslator.ToHtml(this.BackgroundColor));
            objutils.GetPropertyHeaders(ref byteArray, "", "BackgroundColor", ref propertyValues, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propertyValues = new UnicodeEncoding().GetBytes(System.Drawing.ColorTranslator.ToHtml(this.CanvasColor));
            objutils.GetPropertyHeaders(ref byteArray, "", "CanvasColor", ref propertyValues, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propertyValues = new UnicodeEncoding().GetBytes(System.Drawing.ColorTranslator.ToHtml(this.SurfaceContourColor));
            objutils.GetPropertyHeaders(ref byteArray, "", "SurfaceContourColor", ref propertyValues, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propertyValues = new UnicodeEncoding().GetBytes(System.Drawing.ColorTranslator.ToHtml(this.ProjectedLineToColor));
            objutils.GetPropertyHeaders(ref byteArray, "", "ProjectedLineToColor", ref propertyValues, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propertyValues = new UnicodeEncoding().GetBytes(System.Drawing.ColorTranslator.ToHtml(this.WorkingVolumeColor));
            objutils.GetPropertyHeaders(ref byteArray, "", "WorkingVolumeColor", ref propertyValues, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propertyValues = new UnicodeEncoding().GetBytes(System.Drawing.ColorTranslator.ToHtml(this.RulerColor));
            objutils.GetPropertyHeaders(ref byteArray, "", "RulerColor", ref propertyValues, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propertyValues = BitConverter.GetBytes(this.SaveJobEveryCycle);
            objutils.GetPropertyHeaders(ref byteArray, "", "SaveJobEveryCycle", ref propertyValues, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propertyValues = BitConverter.GetBytes((Int32)(currentOrigin.X));
            objutils.GetPropertyHeaders(ref byteArray, "", "OriginX", ref propertyValues, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propertyValues = BitConverter.GetBytes((Int32)(currentOrigin.Y));
            objutils.GetPropertyHeaders(ref byteArray, "", "OriginY", ref propertyValues, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propertyValues = BitConverter.GetBytes((Int32)(mousePointerMode));
            objutils.GetPropertyHeaders(ref byteArray, "", "MousePointerMode", ref propertyValues, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propertyValues = BitConverter.GetBytes((Int32)(SplitViewPercent));
            objutils.GetPropertyHeaders(ref byteArray, "", "SplitViewPercent", ref propertyValues, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            // Written as ZoomScaleFactor, unscaled, so a reload takes the direct branch rather
            // than the divide-by-65535 one.
            propertyValues = BitConverter.GetBytes((Double)(ZoomScaleFactor));
            objutils.GetPropertyHeaders(ref byteArray, "", "ZoomScaleFactor", ref propertyValues, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propertyValues = BitConverter.GetBytes((Double)(LeftMargin));
            objutils.GetPropertyHeaders(ref byteArray, "", "LeftMargin", ref propertyValues, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propertyValues = BitConverter.GetBytes((Double)(TopMargin));
            objutils.GetPropertyHeaders(ref byteArray, "", "TopMargin", ref propertyValues, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propertyValues = BitConverter.GetBytes((Double)(RightMargin));
            objutils.GetPropertyHeaders(ref byteArray, "", "RightMargin", ref propertyValues, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
            propertyValues = BitConverter.GetBytes((Double)(BottomMargin));
            objutils.GetPropertyHeaders(ref byteArray, "", "BottomMargin", ref propertyValues, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // Layers are written in index order with rank i under the struct name "Layer", which
            // is the ascending order PropertyFromBytes needs to rebuild layerCollection.
            for (int i = 0; i < layerCollection.Count; i++)
            {
                Layer l = layerCollection[i];
                Layer.PropertiesToBytes(ref l, ref byteArray, "Layer", i, ref jumpTableStart, ref propertiesStart, ref numProperties);
            }

            return propertiesStart;
        }
        #endregion

        #region Public Methods
        public LECResponse SaveToFile(string filename)
        {
            // Delegates the whole save to LECJobParser.SaveToFile and returns its response.
            return LECJobParser.SaveToFile(filename, this);
        }

        internal void ManageBrowsableProps(LECPropertyEventArgs e)
        {}

        public string GetPropertyDisplayName(string propertyName)
        {
            // Looks up the localized display name for the property in this instance's property
            // descriptors.
            return GlobalizedPropertyDescriptor.GetPropertyDisplayName(propertyName, ref instanceProperties);
        }

        public string GetPropertyDescription(string propertyName)
        {
            // Looks up the localized description in the same way.
            return GlobalizedPropertyDescriptor.GetPropertyDescription(propertyName, ref instanceProperties);
        }

        /// <summary>
        /// This special clone method returns a clone that is not part of the job library.
        /// It is suitable for use as a default job.
        /// </summary>
        public LECJob CloneAsDefault()
        {
            // The clone keeps this job's JobRef; the settings are then copied with CopyAsDefault.
            LECJob job = new LECJob(this.JobRef);
            job.CopyAsDefault(this);
            return job;
        }

        public void CopyAsDefault(LECJob job)
        {
            // Clears this job's layers and adds the result of layer.Clone() for each source layer,
            // rather than adding the source's Layer objects themselves.
            layerCollection.Clear();
            foreach (Layer layer in job.LayerColl)
            {
                layerCollection.Add(layer.Clone());
            }
            // Only the members assigned below are copied. Notes, the MOTF settings, the origin,
            // the zoom and the mouse mode keep this job's own values.
            PortNum = job.PortNum;
            GUIMessage = job.GUIMessage;
            StartTriggerMode = job.StartTriggerMode;
            ConfigMode = job.ConfigMode;
            WaitTimeout = job.WaitTimeout;
            DebounceTime = job.DebounceTime;
            EnableWaitingOutput = job.EnableWaitingOutput;
            // Margins are copied into backing fields, as PropertyFromBytes does.
            leftMargin = job.LeftMargin;
            topMargin = job.TopMargin;
            rightMargin = job.RightMargin;
            bottomMargin = job.BottomMargin;
            PolygonProfile.Copy(job.PolygonProfile);
            BackgroundColor = job.BackgroundColor;
            CanvasColor = job.CanvasColor;
            SurfaceContourColor = job.SurfaceContourColor;
            ProjectedLineToColor = job.ProjectedLineToColor;
            WorkingVolumeColor = job.WorkingVolumeColor;
            RulerColor = job.RulerColor;
            this.SaveJobEveryCycle = job.SaveJobEveryCycle;
            // Set after all copies, marking this job as a default job.
            IsDefault = true;
        }


        public bool Contains(ulong jobRef)
        {
            // True only when jobRef equals this job's own JobRef.
            return jobRef == this.JobRef;
        }

        public LECResponse GetGraphicFileInfo(string fileName, out string libraryVersion, out CalriNo.LECDefinitions.GraphicFileFormat format, 
                                          out CalriNo.LECDefinitions.FileMeasurementUnits measurementUnits, out string errorString)
        {
            // Passes the query to filtermanager.GetFileFormat and returns its response and all of
            // its out values unchanged.
            return filtermanager.GetFileFormat(fileName, out libraryVersion, out format, out measurementUnits, out errorString);
        }
        #endregion
    }
}

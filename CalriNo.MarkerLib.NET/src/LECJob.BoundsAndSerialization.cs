/*
 * Computes bounding rectangles for the job's marks (selected or all, with or without on-screen
 * handle margins), lists marks whose traced outline leaves the field, counts nested bulk
 * operations, and converts the job's own settings to and from a self-describing byte layout. The
 * rectangle getters share one pattern: they skip anything that is not an LECMark, keep the first
 * mark's rectangle apart, and union the rest onto it. The byte layout is an object header, then a
 * jump table with one entry per property, then the property data. ToBytes sizes the table from
 * NumProperties, lets PropertiesToBytes fill entries and data, and writes the header last.
 * FromBytes reads the header, walks the jump table, and hands each property header to
 * PropertyFromBytes, which matches it by struct name or property name.
 */
using System;
using System.IO;
using System.Drawing;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;
using CalriNo.MarkerLib.NET.Properties;

namespace CalriNo.MarkerLib.NET
{
    public sealed partial class LECJob : GlobalizedObject, IDisposable
    {
        #region Public Properties

        // Internal Properties -->
        private LECMark SingleLECMarkObject
        { 
            // Yields a mark only when exactly one LECMark is in selectedObjectList. Non-mark
            // entries are ignored, so one mark plus other LECBase items still yields that mark.
            // With zero marks or two or more, it returns null, and
            // SelectedObjectsBoundingRectangle falls back to the union clip.
            get
            {
                LECBase firstLECMarkObject = null;
                int  valObjCount = 0;

                // The loop does not stop at the first hit because it must count every mark to tell
                // one from many. firstLECMarkObject ends up holding the last mark seen, which only
                // matters when the count is 1.
                foreach (LECBase element in selectedObjectList)
                {
                    if ((element is LECMark))
                    {
                        valObjCount++;
                        firstLECMarkObject = element as LECMark;
                    }
                }

                if (valObjCount == 1)
                    return firstLECMarkObject as LECMark;
                else return null;
            }
        }

        [Browsable(false)]
        internal Rectangle WorldStartDragClipRectangle
        {
            get { return worldStartDragClipRectangle; }
        }

        [Browsable(false)]
        internal Point WorldStartDragClipCenter
        {
            get { return worldStartDragClipCenter; }
        }

        [Browsable(false)]
        internal BoundingRectF SelectedObjectsBoundingRectangle
        {
            // A single mark gives its own BoundingRectangle with float precision. Any other
            // selection wraps the integer union of Clip rectangles, so multi-mark bounds are only
            // as fine as those integer clips.
            get
            {
                LECMark selectedObjectsMarkObject = SingleLECMarkObject;

                if (selectedObjectsMarkObject != null)
                    return selectedObjectsMarkObject.BoundingRectangle;
                else
                    return new BoundingRectF(SelectedObjectsClipRectangleNoHandles);
            }
        }

        [Browsable(false)]
        internal Rectangle SelectedObjectsClipRectangleNoHandles
        {
            // The union of the Clip rectangles of the selected marks, in the same world units as
            // BoundingRectangle. With no marks selected, the default empty Rectangle at the origin
            // is returned.
            get
            {
                int firstValObjCount = 0;
                // The first clip is held apart from unionRect because Rectangle.Union takes plain
                // min/max of edges and treats an empty rectangle like any other. For example,
                // unioning this (0,0,0,0) start value with (10,10,5,5) would give (0,0,15,15) and
                // drag the bounds to the origin.
                Rectangle unionRect = new Rectangle();
                Rectangle firstValObject = new Rectangle();

                LECMark firstLECMarkObject = null;

                foreach (LECBase element in selectedObjectList)
                {
                    if ((element is LECMark))
                    {
                        firstLECMarkObject = element as LECMark;

                        // The first mark only records its clip, the second starts the union from
                        // that clip, and every later mark widens the running union.
                        if (firstValObjCount == 0)
                        {
                            BoundingRectF bounding = firstLECMarkObject.BoundingRectangle;
                            firstValObject = bounding.Clip;
                        }
                        else if (firstValObjCount == 1)
                        {
                            unionRect = Rectangle.Union(firstValObject, firstLECMarkObject.BoundingRectangle.Clip);
                        }
                        else
                        {
                            unionRect = Rectangle.Union(unionRect, firstLECMarkObject.BoundingRectangle.Clip);
                        }

                        firstValObjCount++;
                    }
                }
                
                // With exactly one mark, unionRect was never assigned, so the stored first clip
                // must be returned instead.
                if (firstValObjCount == 1)
                    return firstValObject;
	            else
		            return unionRect;
            }
        }

        [Browsable(false)]
        internal Rectangle SelectedObjectsClipRectangleWithHandles
        {
            // Builds the union in world coordinates, converts it to screen coordinates, then adds
            // handle margins in screen pixels. The result is written into the field
            // selectedObjectsClipRectangleWithHandles and returned, so each read overwrites that
            // field.
            get
            {
                int firstValObjCount = 0;
                Rectangle unionRect = new Rectangle();
                Rectangle firstValObject = new Rectangle();

                LECMark firstLECMarkObject = null;
                float myClipInflation = 0;

                foreach (LECBase element in selectedObjectList)
                {
                    if ((element is LECMark))
                    {
                        firstLECMarkObject = element as LECMark;

                        // A per-mark world-space margin, applied below only when the mark is not
                        // zero-dimension.
                        myClipInflation = firstLECMarkObject.ClipInflation;
                        Rectangle myClipRectangle;

                        // With the array preview shown, the mark's ClipRectangleWithArrayPreview
                        // is used instead of its plain bounding clip, so the area covered by the
                        // preview is included.
                        if (this.ShowArrayPreview)
			                myClipRectangle = firstLECMarkObject.ClipRectangleWithArrayPreview;
                        else
			                myClipRectangle = firstLECMarkObject.BoundingRectangle.Clip;

                        // A zero-dimension mark gets grabHandles.ZeroDimensionInflation converted
                        // from screen distance to world distance through the screen-to-world
                        // matrix, so it keeps the same on-screen size at any zoom. The float is
                        // truncated to int before Inflate, so 3.7 inflates by 3 on each side.
                        if (firstLECMarkObject.IsZeroDimension)
                        {
                            float myInflateValue = drawingutils.ScreenDistanceToWorldDistance(this.convertScreenToWorldMatrix, grabHandles.ZeroDimensionInflation);
			                // Rectangle.Inflate grows both sides, so an inflation of 3 widens the
			                // rectangle by 6 in each direction.
			                myClipRectangle.Inflate((int)myInflateValue, (int)myInflateValue);
                        }
                        else if (myClipInflation != 0)
			                myClipRectangle.Inflate((int)myClipInflation, (int)myClipInflation);

			            // The same first/second/rest union pattern as
			            // SelectedObjectsClipRectangleNoHandles, so an empty start rectangle never
			            // pulls the bounds toward the origin.
			            if (firstValObjCount == 0)
                            firstValObject = myClipRectangle;
			            else if (firstValObjCount == 1)
                            unionRect = Rectangle.Union(firstValObject, myClipRectangle);
			            else
				            unionRect = Rectangle.Union(unionRect, myClipRectangle);

			            firstValObjCount = firstValObjCount + 1;
                    }
                }

                // WorldRectToScreenRect fills the field by ref. With no marks, the empty world
                // rectangle is what gets converted.
                if (firstValObjCount == 1)
                    drawingutils.WorldRectToScreenRect(convertWorldToScreenMatrix, firstValObject, ref selectedObjectsClipRectangleWithHandles);
                else
                    drawingutils.WorldRectToScreenRect(convertWorldToScreenMatrix, unionRect, ref selectedObjectsClipRectangleWithHandles);

                // Node-editing and vector-drawing modes reserve room for
                // LECSegment.LargeHandleSize, and other modes reserve room for
                // grabHandles.ScreenHandleSize. Both are scaled by NodeScale and truncated: a
                // width of 8 at NodeScale 1.5 inflates by 12 on each side, so the rectangle
                // becomes 24 pixels wider.
                if (this.MousePointerMode == CalriNo.LECDefinitions.MouseMode.DrawVectorShape || this.MousePointerMode == CalriNo.LECDefinitions.MouseMode.EditNodes)
                    selectedObjectsClipRectangleWithHandles.Inflate((int)(LECSegment.LargeHandleSize.Width * drawingutils.NodeScale), (int)(LECSegment.LargeHandleSize.Height * drawingutils.NodeScale));
                else
		            selectedObjectsClipRectangleWithHandles.Inflate((int)(grabHandles.ScreenHandleSize.Width * drawingutils.NodeScale), (int)(grabHandles.ScreenHandleSize.Height * drawingutils.NodeScale));
    
                // A fixed extra 6-pixel margin on every side, on top of the handle margin, which
                // adds 12 pixels to both width and height.
                selectedObjectsClipRectangleWithHandles.Inflate(6, 6);

	            return selectedObjectsClipRectangleWithHandles;
            } //END -- Get
	    }//END -- SelectedObjectsClipRectangleWithHandles

        [Browsable(false)]
        internal Rectangle AllObjectsClipRectangleNoHandles
        {
            // Works like SelectedObjectsClipRectangleNoHandles but over every object in
            // objectList, whatever the selection.
            get
            {
                int firstValObjCount = 0;
                Rectangle unionRect = new Rectangle();
                Rectangle firstValObject = new Rectangle();

                LECMark firstLECMarkObject = null;

                foreach (LECBase element in objectList)
                {
                    if ((element is LECMark))
                    {
                        firstLECMarkObject = element as LECMark;

                        if (firstValObjCount == 0)
                        {
                            BoundingRectF bounding = firstLECMarkObject.BoundingRectangle;
                            firstValObject = bounding.Clip;
                        }
                        else if (firstValObjCount == 1)
                        {
                            unionRect = Rectangle.Union(firstValObject, firstLECMarkObject.BoundingRectangle.Clip);
                        }
                        else
                        {
                            unionRect = Rectangle.Union(unionRect, firstLECMarkObject.BoundingRectangle.Clip);
                        }

                        firstValObjCount++;
                    }
                }

                if (firstValObjCount == 1)
                    return firstValObject;
                else
                    return unionRect;
            }
        }

        [Browsable(false)]
        internal RectangleF AllObjectsClipFRectangleNoHandles
        {
            // The float counterpart of AllObjectsClipRectangleNoHandles. It unions ClipF
            // rectangles with RectangleF.Union, so no integer rounding enters, and it keeps the
            // same first-rectangle handling to avoid the origin being pulled in.
            get
            {
                int firstValObjCount = 0;
                RectangleF unionRect = new RectangleF();
                RectangleF firstValObject = new RectangleF();

                LECMark firstLECMarkObject = null;

                foreach (LECBase element in objectList)
                {
                    if ((element is LECMark))
                    {
                        firstLECMarkObject = element as LECMark;

                        if (firstValObjCount == 0)
                        {
                            BoundingRectF bounding = firstLECMarkObject.BoundingRectangle;
                            firstValObject = bounding.ClipF;
                        }
                        else if (firstValObjCount == 1)
                        {
                            unionRect = RectangleF.Union(firstValObject, firstLECMarkObject.BoundingRectangle.ClipF);
                        }
                        else
                        {
                            unionRect = RectangleF.Union(unionRect, firstLECMarkObject.BoundingRectangle.ClipF);
                        }

                        firstValObjCount++;
                    }
                }

                if (firstValObjCount == 1)
                    return firstValObject;
                else
                    return unionRect;
            }
        }

        /// <summary>
        /// Each read rescans the objects and returns a new list. The same applies to
        /// SelectedObjectOutOfBoundsList.
        /// </summary>
        [Browsable(false)]
        public List<String> ObjectOutOfBoundsList { get { return getOutOfBoundsList(objectList); } }

        [Browsable(false)]
        public List<String> SelectedObjectOutOfBoundsList { get { return getOutOfBoundsList(selectedObjectList); } }

        /// <summary>
        /// Returns the ObjectName of every mark in sourceList that has at least one traced point
        /// outside FieldRectangle. Each mark adds its name at most once, but two marks sharing a
        /// name both appear. When the WarnOnOutOfBoundsObjects setting is off, the result is an
        /// empty list and nothing is scanned.
        /// </summary>
        private List<String> getOutOfBoundsList(List<LECBase> sourceList)
        {
            List<String> stringList = new List<String>();

            if (!Settings.Default.WarnOnOutOfBoundsObjects)
            {
                return stringList;
            }

            LECMark LECMarkObject = null;

            foreach (LECBase element in sourceList)
            {
                if (element is LECMark)
                {
                    LECMarkObject = element as LECMark;

                    BoundingRectF tempContainedMarkObjRect = LECMarkObject.GetMarkedBoundary();

                    // A quick pre-check: when the mark's marked boundary lies inside the field,
                    // its outline is never walked point by point.
                    if (!drawingutils.BoundingRectFInRect(tempContainedMarkObjRect, FieldRectangle))
                    {
                        float[] coordsList = LECMarkObject.OutlineList;
                        // OutlineList is read as flat triples of opcode, x, y, hence the step of
                        // 3. For example, [MarkTo, 10, 20, JumpTo, 200, 5] is read as two points,
                        // (10,20) and (200,5).
                        for (int i = 0; i < coordsList.Length; i += 3)
                        {
                            bool isOutOfBounds = false;
                            WinLaseOpcodes lineType = (WinLaseOpcodes)coordsList[i];
                            // Copied into a local because PointInRect takes the rectangle by ref.
                            RectangleF intRect = this.FieldRectangle;
                    
                            // Only the opcodes listed here are treated as carrying a point to
                            // test. Any other opcode is skipped even if its two values lie outside
                            // the field.
                            switch (lineType)
                            {
                                case WinLaseOpcodes.JumpTo:
                                case WinLaseOpcodes.MarkTo:
                                case WinLaseOpcodes.ArcTo:
                                case WinLaseOpcodes.CurveTo:
                                case WinLaseOpcodes.DotAt:
                                case WinLaseOpcodes.PointTo:
                                    {
                                        if (!drawingutils.PointInRect(ref intRect, coordsList[i + 1], coordsList[i + 2]))
                                            isOutOfBounds = true;
                                        break;
                                    }
                                default:
                                    break;
                            }

                            // The first point found outside ends the scan for this mark, so a mark
                            // never adds its name twice.
                            if (isOutOfBounds)
                            {
                                stringList.Add(LECMarkObject.ObjectName);
                                break;
                            }
                        }
                    }
                }               
            }
            return stringList;
        }

        /// <summary>
        /// True while at least one BeginBulkOperation has no matching EndBulkOperation. Nested
        /// begins are counted, so two begins need two ends before this turns false.
        /// </summary>
        [Browsable(false)]
        public bool RunningBulkOperation { get { return _bulkOperations > 0; } }
        #endregion Properties

        #region Bulk operation methods

        /// <summary>
        /// Should be called to denote the start of a bulk operation.
        /// </summary>
        public void BeginBulkOperation()
        { 
            _bulkOperations++;
        }

        public void EndBulkOperation()
        {
            // Each call must pair with an earlier BeginBulkOperation. The counter is decremented
            // before the check, so an unmatched call throws InvalidOperationException.
            _bulkOperations--;

            if (_bulkOperations < 0)
                throw new System.InvalidOperationException("Cannot stop more bulk operations than were started.");
        }
        #endregion Bulk operation methods

        #region Methods to Establish Object File Size
        #region NumProperties

        /// <summary>
        /// Returns ACount plus the number of jump-table entries the job writes. ToBytes reserves
        /// NumProperties(0) * JumpTable.SizeOf() bytes for the table before any data. There are 27
        /// single-slot settings, then one Layer.NumProperties() block per layer, then the slots of
        /// the nested laser, lens, polygon and projection objects. Any property added to
        /// PropertiesToBytes needs a matching slot here, or the reserved table no longer fits what
        /// is written.
        /// </summary>
        private int NumProperties(int ACount)
        {
	        ACount = ACount + 1;		//currentOrigin.x;
	        ACount = ACount + 1;		//currentOrigin.y;
	        ACount = ACount + 1;		//mousePointerMode;
	        ACount = ACount + 1;		//SplitViewPercent;
	        ACount = ACount + 1;		//ZoomScaleFactor
	        ACount = ACount + 1;		//LeftMargin;
	        ACount = ACount + 1;		//TopMargin;
	        ACount = ACount + 1;		//RightMargin;
	        ACount = ACount + 1;		//BottomMargin;
	        ACount = ACount + 1;		//MOTFEnabled
	        ACount = ACount + 1;		//MOTFSpacingMode
	        ACount = ACount + 1;		//MOTFJobSpacing
	        ACount = ACount + 1;		//BackgroundColor
	        ACount = ACount + 1;		//CanvasColor
	        ACount = ACount + 1;		//SurfaceContourColor
	        ACount = ACount + 1;		//ProjectedLineToColor
	        ACount = ACount + 1;		//WorkingVolumeColor
	        ACount = ACount + 1;		//RulerColor
	        ACount = ACount + 1;		//PortNum
	        ACount = ACount + 1;		//GUIMessage
	        ACount = ACount + 1;		//Notes
	        ACount = ACount + 1;		//StartTriggerMode
            ACount = ACount + 1;        //ConfigMode
	        ACount = ACount + 1;		//WaitTimeout
	        ACount = ACount + 1;		//DebounceTime
	        ACount = ACount + 1;		//EnableWaitingOutput
	        ACount = ACount + 1;		//SaveJobEveryCycle
	        // Layer slots grow with the layer count: three layers reserve 3 *
	        // Layer.NumProperties() entries.
	        ACount = ACount + layerCollection.Count * Layer.NumProperties();
	        ACount = ACount + CurrentLaser.NumProperties(0);
	        ACount = ACount + CurrentLens.NumProperties(0);
	        ACount = ACount + PolygonParameters.NumProperties();
	        ACount = ACount + ModelProjection.NumProperties();

	        return ACount;
        }

        #endregion
        #endregion /Methods to Establish Object File Size"/>

        #region Methods FromBytes / ToBytes
        #region FromBytes
        /// <summary>
        /// Reads the object header at arrayIndex, then visits jump-table entry i at tableOffset + i
        /// * JumpTable.SizeOf(). Each entry's listOffset points to a property header that is passed
        /// to PropertyFromBytes. Any non-Ok result stops the load with Error, and properties
        /// applied before that point stay applied. Any exception, such as a read past the end of
        /// the array, is caught and reported as Error.
        /// </summary>
        internal LECResponse FromBytes(ref byte[] byteArray, int arrayIndex)
        {
            try
            {
                LECObjectHeader objectHeader = new LECObjectHeader(ref byteArray, arrayIndex);

                int myOffset = 0;
                for (int i = 0; i < objectHeader.numProperties; i++)
                {
                    // Entries are packed back to back, so entry 2 starts at tableOffset + 2 *
                    // JumpTable.SizeOf().
                    myOffset = objectHeader.tableOffset + i * JumpTable.SizeOf();
                    JumpTable jumpTable = new JumpTable(ref byteArray, myOffset);
                    LECPropertyHeader propertyHeader = new LECPropertyHeader(ref byteArray, jumpTable.listOffset);

                    // A property recorded with size 0 is never passed on, so the job keeps
                    // whatever value it already had for it.
                    if (propertyHeader.size != 0)
                    {
                        if (PropertyFromBytes(ref byteArray, ref propertyHeader) != LECResponse.Ok)
                            return LECResponse.Error;
                    }
                }

                return LECResponse.Ok;
            }
            catch (Exception e)
            {
                // Logging is suppressed when the job is hosted as a user control. The Error return
                // happens either way.
                if(!IsUserControl)
                    LECLibrary.Instance.Log(LoggingFlag.lf_Always, "LECJob.FromBytes - EXCEPTION -" + e.Message);
                return LECResponse.Error;
            }
        }
        #endregion
        #region ToBytes
        /// <summary>
        /// Writes the job at bufferOffset and returns the number of bytes it spans. The layout is
        /// the header, then NumProperties(0) jump-table entries, then the property data. The header
        /// is copied only when byteArray is non-null, while the byte count comes from offset
        /// arithmetic alone.
        /// </summary>
        internal int ToBytes(ref byte[] byteArray, int bufferOffset)
        {
            int saveOffset = bufferOffset;
            int objBytesTotal = bufferOffset; //keeps track of how many bytes we send back.

            //Grab the headerSize value from the object we're saving.
            objBytesTotal = objBytesTotal + LECObjectHeader.SizeOf();

            //we now have the proper propertiesStart value for the jumpTable information for THIS object.
            int propertiesStart = objBytesTotal;

            //increment objBytesSent to make room for the jump table headers for each property we're encoding.
            objBytesTotal = objBytesTotal + NumProperties(0) * JumpTable.SizeOf();
            int numProperties = 0; //set the numProperties value back to zero.  This will be calculated after the call to PropertiesToBytes()

            //Call individual PropertiesToBytes() method for each property: each property will set it's own jumpTable Entry and then serialize it's data

            int toBytesResult = PropertiesToBytes(ref byteArray, ref propertiesStart, ref objBytesTotal, ref numProperties);

            //Now that we're done processing the object definition.  Create the entire object's header and put it onto the buffer.
            if (byteArray != null)
            {
                // The header is built last because numProperties is only known once
                // PropertiesToBytes has written every entry. The count is stored as a UInt16.
                LECObjectHeader objectHeader = new LECObjectHeader("CalriNo.LECJob", (UInt16)numProperties, propertiesStart);
                System.Buffer.BlockCopy(objectHeader.ToBytes(), 0, byteArray, bufferOffset, LECObjectHeader.SizeOf());
            }
            // PropertiesToBytes returns an absolute end offset, so subtracting the start gives the
            // size. For example, starting at 1000 and ending at 1600 yields 600.
            return (toBytesResult - saveOffset);
        }
        #endregion

        #region PropertyFromBytes
        /// <summary>
        /// Applies one stored property to the job. Layer records are matched by structName first,
        /// and the job's own settings by propertyName. Names that match nothing fall through to Ok,
        /// so unknown properties are ignored rather than failing the load. Because matching is by
        /// name, the order in which PropertiesToBytes wrote the properties does not matter.
        /// </summary>
        private LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            if (propRecord.structName.Equals("Layer"))
            {
                Layer tempLayer = null;
                
                // arrayRank is the layer index written by PropertiesToBytes. A layer is appended
                // only when Count < arrayRank + 1, and only one layer per record. With ranks
                // arriving from 0 upward, rank r therefore lands at index r: rank 0 on an empty
                // collection creates layer 0, and later records for rank 0 reuse it.
                if (layerCollection.Count < (propRecord.arrayRank + 1))
                {
                    tempLayer = new Layer();
                    layerCollection.Add(tempLayer);
                }
                else
                {
                    tempLayer = layerCollection[propRecord.arrayRank];
                }

                return Layer.PropertyFromBytes(ref tempLayer, ref byteArray, ref propRecord);
            }

	        if ((propRecord.propertyName.Equals("OriginX")))
            {
                currentOrigin.X = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Ok;
            }
	        else if ((propRecord.propertyName.Equals("OriginY")))
            {
                currentOrigin.Y = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Ok;                
            }
	        else if ((propRecord.propertyName.Equals("MousePointerMode")))
            {
                int savedMouseMode = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                mousePointerMode = (MouseMode)savedMouseMode;
                return LECResponse.Ok;
            }
	        else if ((propRecord.propertyName.Equals("SplitViewPercent")))
            {
                SplitViewPercent = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Ok;
            }
	        else if ((propRecord.propertyName.Equals("ZoomFactor")))	//Backwards Compatibility Only
            {
                // Legacy records store the zoom multiplied by 65535, so a stored 131070.0 becomes
                // 2.0. Current saves write only the unscaled ZoomScaleFactor.
                ZoomScaleFactor = BitConverter.ToDouble(byteArray, propRecord.dataOffset) / 65535.0;
                return LECResponse.Ok;
            }
	        else if ((propRecord.propertyName.Equals("ZoomScaleFactor")))
            {
                ZoomScaleFactor = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.Ok;
            }
	        else if ((propRecord.propertyName.Equals("LeftMargin")))
            {
                // Loading sets the margin backing fields directly, while PropertiesToBytes reads
                // the LeftMargin, TopMargin, RightMargin and BottomMargin properties.
                leftMargin = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.Ok;
            }
	        else if ((propRecord.propertyName.Equals("TopMargin")))
            {
                topMargin = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.Ok;
            }
	        else if ((propRecord.propertyName.Equals("RightMargin")))
            {
                rightMargin = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.Ok;
            }
	        else if ((propRecord.propertyName.Equals("BottomMargin")))
            {
                bottomMargin = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.Ok;
            }
            else if (propRecord.structName.Equals("ModelProjection"))
            {
                // The nested object reads its own record, and ParentJob is set back to this job on
                // every such record. Its result is discarded and there is no return, so control
                // continues through the checks below and ends at the final Ok.
                ModelProjection.PropertyFromBytes(ref byteArray, ref propRecord);
                ModelProjection.ParentJob = this;
            }

            if (propRecord.structName.Equals("PolygonProfile"))
            {
                PolygonProfile.PropertyFromBytes(ref byteArray, ref propRecord);
                PolygonProfile.ParentJob = this;
            }

            // This starts a fresh if-chain after the struct-name checks, so ModelProjection and
            // PolygonProfile records also pass through these property-name tests.
            if ((propRecord.propertyName.Equals("PortNum")))
            {
                PortNum = (UserInputPort)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Ok;    
            }
	        else if ((propRecord.propertyName.Equals("GUIMessage")))
            {
                // Strings are UTF-16 (Encoding.Unicode), and propRecord.size is the byte length,
                // matching Encoding.Unicode.GetBytes in PropertiesToBytes.
                GUIMessage = System.Text.Encoding.Unicode.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.Ok;
            }
	        else if ((propRecord.propertyName.Equals("Notes")))
            {
                Notes = System.Text.Encoding.Unicode.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.Ok;
            }
	        else if ((propRecord.propertyName.Equals("StartTriggerMode")))
            {
                StartTriggerMode = (TriggerMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Ok;
            }
	        else if ((propRecord.propertyName.Equals("ConfigMode")))
            {
                ConfigMode = (DeviceConfigurationMode)BitConverter.ToInt32(byteArray,propRecord.dataOffset);
                return LECResponse.Ok;
            }
	        else if ((propRecord.propertyName.Equals("WaitTimeout")))
            {
                WaitTimeout = BitConverter.ToUInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Ok;
            }
	        else if ((propRecord.propertyName.Equals("DebounceTime")))
            {
                DebounceTime = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Ok;
            }
	        else if ((propRecord.propertyName.Equals("EnableWaitingOutput")))
            {
                // ToBoolean reads a single byte, and any nonzero value is true.
                EnableWaitingOutput = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.Ok;
            }
	        else if ((propRecord.propertyName.Equals("MOTFEnabled")))
            {
                MOTFEnabled = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.Ok;
            }
	        else if ((propRecord.propertyName.Equals("MOTFSpacingMode")))
            {
                MOTFSpacingMode = (MOTFJobSpacingMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.Ok;
            }
	        else if ((propRecord.propertyName.Equals("MOTFJobSpacing")))
            {
                MOTFJobSpacing = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
                return LECResponse.Ok;
            }
	        else if ((propRecord.propertyName.Equals("BackgroundColor")))
            {
                // Colors are stored as text from ColorTranslator.ToHtml, such as "#FF8000" or a
                // known color name like "Red". If the text cannot be decoded or parsed, the color
                // keeps its current value and Ok is still returned, so a bad color never fails the
                // load. The five color branches below follow the same rule.
                try
                {
                    String backgroundColor = System.Text.Encoding.Unicode.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                    BackgroundColor = ColorTranslator.FromHtml(backgroundColor);
                    return LECResponse.Ok;
                }
                catch
                {
                    return LECResponse.Ok;
                }
            }
	        else if ((propRecord.propertyName.Equals("CanvasColor")))
            {
                try
                {
                    String canvasColor = System.Text.Encoding.Unicode.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                    CanvasColor = ColorTranslator.FromHtml(canvasColor);
                    return LECResponse.Ok;
                }
                catch 
                {
                    return LECResponse.Ok;    
                }
            }
	        else if ((propRecord.propertyName.Equals("SurfaceContourColor")))
            {
                try
                {
                    String surfaceContourColor = System.Text.Encoding.Unicode.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                    SurfaceContourColor = ColorTranslator.FromHtml(surfaceContourColor);
                    return LECResponse.Ok;
                }
                catch 
                {
                    return LECResponse.Ok;    
                }
            }
	        else if ((propRecord.propertyName.Equals("ProjectedLineToColor")))
            {
                try
                {
                    String projectedLineToColor = System.Text.Encoding.Unicode.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                    ProjectedLineToColor = ColorTranslator.FromHtml(projectedLineToColor);
                    return LECResponse.Ok;
                }
                catch
                {
                    return LECResponse.Ok;    
                }
            }
	        else if ((propRecord.propertyName.Equals("WorkingVolumeColor")))
            {
                try
                {
                    String workingVolumeColor = System.Text.Encoding.Unicode.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                    WorkingVolumeColor = ColorTranslator.FromHtml(workingVolumeColor);
                    return LECResponse.Ok;
                }
                catch
                {
                    return LECResponse.Ok;    
                }
            }
	        else if ((propRecord.propertyName.Equals("RulerColor")))
            {
                try
                {
                    String rulerColor = System.Text.Encoding.Unicode.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                    RulerColor = ColorTranslator.FromHtml(rulerColor);
                    return LECResponse.Ok;
                }
                catch
                {
                    return LECResponse.Ok;    
                }
            }
	        else if ((propRecord.propertyName.Equals("SaveJobEveryCycle")))
	        {
                SaveJobEveryCycle = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.Ok;
	        }

            // Reached by unrecognised names and by the ModelProjection and PolygonProfile records.
            return LECResponse.Ok;
        }
        #endregion

        #region PropertiesToBytes
        /// <summary>
        /// The first ref argument is the cursor for the next jump-table entry, and the second is
        /// the cursor for the next data bytes. ToBytes passes its own propertiesStart and
        /// objBytesTotal into them. Each objutils.GetPropertyHeaders call records one property
        /// under an empty struct name at index 0 and advances these cursors and numProperties. The
        /// returned value is the data cursor after the last property, an absolute offset into
        /// byteArray.
        /// </summary>
        private int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {
            byte[] tempBuffer = null;

            // Enums are written as int so PropertyFromBytes can read them back with ToInt32 and
            // cast.
            tempBuffer = BitConverter.GetBytes((int)PortNum);
            objutils.GetPropertyHeaders(ref byteArray, "", "PortNum", ref tempBuffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBuffer = Encoding.Unicode.GetBytes(GUIMessage);
            objutils.GetPropertyHeaders(ref byteArray, "", "GUIMessage", ref tempBuffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBuffer = Encoding.Unicode.GetBytes(Notes);
            objutils.GetPropertyHeaders(ref byteArray, "", "Notes", ref tempBuffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);
             
            tempBuffer = BitConverter.GetBytes((int)StartTriggerMode);
            objutils.GetPropertyHeaders(ref byteArray, "", "StartTriggerMode", ref tempBuffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBuffer = BitConverter.GetBytes((int)ConfigMode);
            objutils.GetPropertyHeaders(ref byteArray, "", "ConfigMode", ref tempBuffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBuffer = BitConverter.GetBytes(WaitTimeout);
            objutils.GetPropertyHeaders(ref byteArray, "", "WaitTimeout", ref tempBuffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBuffer = BitConverter.GetBytes(DebounceTime);
            objutils.GetPropertyHeaders(ref byteArray, "", "DebounceTime", ref tempBuffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBuffer = BitConverter.GetBytes(EnableWaitingOutput);
            objutils.GetPropertyHeaders(ref byteArray, "", "EnableWaitingOutput", ref tempBuffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBuffer = BitConverter.GetBytes(MOTFEnabled);
            objutils.GetPropertyHeaders(ref byteArray, "", "MOTFEnabled", ref tempBuffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBuffer = BitConverter.GetBytes((int)MOTFSpacingMode);
            objutils.GetPropertyHeaders(ref byteArray, "", "MOTFSpacingMode", ref tempBuffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBuffer = BitConverter.GetBytes(MOTFJobSpacing);
            objutils.GetPropertyHeaders(ref byteArray, "", "MOTFJobSpacing", ref tempBuffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // Colors are saved as their HTML text encoded in UTF-16, the form PropertyFromBytes
            // parses with ColorTranslator.FromHtml.
            tempBuffer = Encoding.Unicode.GetBytes(ColorTranslator.ToHtml(BackgroundColor));
            objutils.GetPropertyHeaders(ref byteArray, "", "BackgroundColor", ref tempBuffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBuffer = Encoding.Unicode.GetBytes(ColorTranslator.ToHtml(CanvasColor));
            objutils.GetPropertyHeaders(ref byteArray, "", "CanvasColor", ref tempBuffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBuffer = Encoding.Unicode.GetBytes(ColorTranslator.ToHtml(SurfaceContourColor));
            objutils.GetPropertyHeaders(ref byteArray, "", "SurfaceContourColor", ref tempBuffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBuffer = Encoding.Unicode.GetBytes(ColorTranslator.ToHtml(ProjectedLineToColor));
            objutils.GetPropertyHeaders(ref byteArray, "", "ProjectedLineToColor", ref tempBuffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBuffer = Encoding.Unicode.GetBytes(ColorTranslator.ToHtml(WorkingVolumeColor));
            objutils.GetPropertyHeaders(ref byteArray, "", "WorkingVolumeColor", ref tempBuffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBuffer = Encoding.Unicode.GetBytes(ColorTranslator.ToHtml(RulerColor));
            objutils.GetPropertyHeaders(ref byteArray, "", "RulerColor", ref tempBuffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBuffer = BitConverter.GetBytes(SaveJobEveryCycle);
            objutils.GetPropertyHeaders(ref byteArray, "", "SaveJobEveryCycle", ref tempBuffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBuffer = BitConverter.GetBytes(currentOrigin.X);
            objutils.GetPropertyHeaders(ref byteArray, "", "OriginX", ref tempBuffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBuffer = BitConverter.GetBytes(currentOrigin.Y);
            objutils.GetPropertyHeaders(ref byteArray, "", "OriginY", ref tempBuffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBuffer = BitConverter.GetBytes((int)mousePointerMode);
            objutils.GetPropertyHeaders(ref byteArray, "", "MousePointerMode", ref tempBuffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBuffer = BitConverter.GetBytes(SplitViewPercent);
            objutils.GetPropertyHeaders(ref byteArray, "", "SplitViewPercent", ref tempBuffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // Only the unscaled ZoomScaleFactor is written. The 65535-scaled ZoomFactor form is
            // read but never produced.
            tempBuffer = BitConverter.GetBytes(ZoomScaleFactor);
            objutils.GetPropertyHeaders(ref byteArray, "", "ZoomScaleFactor", ref tempBuffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBuffer = BitConverter.GetBytes(LeftMargin);
            objutils.GetPropertyHeaders(ref byteArray, "", "LeftMargin", ref tempBuffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBuffer = BitConverter.GetBytes(TopMargin);
            objutils.GetPropertyHeaders(ref byteArray, "", "TopMargin", ref tempBuffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBuffer = BitConverter.GetBytes(RightMargin);
            objutils.GetPropertyHeaders(ref byteArray, "", "RightMargin", ref tempBuffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            tempBuffer = BitConverter.GetBytes(BottomMargin);
            objutils.GetPropertyHeaders(ref byteArray, "", "BottomMargin", ref tempBuffer, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // The loop index i is written as the record's array index and comes back as
            // propRecord.arrayRank when loading.
            for (int i = 0; i < layerCollection.Count; i++)
            {
                Layer tempLayer = layerCollection[i];

                Layer.PropertiesToBytes(ref tempLayer, ref byteArray, "Layer", i, ref jumpTableStart, ref propertiesStart, ref numProperties);
            }

            // Nested objects append their own entries and data through the same cursors and
            // counter, under the struct names given here.
            CurrentLaser.PropertiesToBytes(ref byteArray, "LaserConfig", 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            CurrentLens.PropertiesToBytes(ref byteArray, "LensConfig", 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            ModelProjection.PropertiesToBytes(ref byteArray, "ModelProjection", 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            PolygonProfile.PropertiesToBytes(ref byteArray, "PolygonProfile", 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // The data cursor now sits just past the last byte written, which ToBytes turns into a
            // byte count.
            return propertiesStart;
        }
        #endregion
        #endregion /Methods FromBytes / ToBytes/>

        #region LEC Object Specific Public Methods

        /// <summary>
        ///  Save the current job object into the LEC File.
        /// </summary>
        /// <returns>Returns LECResponse Response Value</returns>
        public LECResponse SaveToFile(String filename)
        {
            // The file format work is handed to LECJobParser with this job.
            return LECJobParser.SaveToFile(filename, this);
        }
        #endregion /LEC Object Specific Public Methods>
    }
}

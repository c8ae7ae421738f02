/*
 * Backs a property-grid panel that edits location, size, length, character metrics, string radius,
 * scale, rotation and nudge for the marks in ParentObjectList, and then applies those edits.
 * Getters read from the single selected mark, or from the union of all marks' clip rectangles when
 * several are selected. Setters stage pending values or write user settings. ManageBrowsableProps
 * shows only the properties for the current mode. DoTransforms turns the staged values into
 * per-mark transforms, optionally on duplicates, records an undo state and clears the staged
 * edits. Several setters compare against snapshots that the getters fill, so a getter must run
 * before its setter.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using LECStatus = CalriNo.LECDefinitions.LECResponse;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// A class to serve as a container for a variety of common transform operations.
    /// </summary>
    public sealed class Transforms : GlobalizedObject
    {
        /// <summary>
        /// Origin point used to report and place the selection. With one mark it mirrors that
        /// mark's own setting. With several marks it uses the shared user setting. With none it
        /// returns the last stored field value, which is TopLeft at first.
        /// </summary>
        [System.ComponentModel.Browsable(true), System.ComponentModel.ReadOnly(false), System.ComponentModel.TypeConverter(typeof(LocationOrigin2DConverter))]
        [GlobalizedCategory("CAT1,491"), System.ComponentModel.DisplayName("4004"), System.ComponentModel.Description("4004"), System.ComponentModel.Editor(typeof(LocationOrigin2DEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public LocationOrigin2D LocationOrigin
        {
            get
            {
                if (ParentObjectList.Count == 1)
                {
                    locationOrigin = ParentObjectList[0].LocationOrigin;
                }
                else if (ParentObjectList.Count > 1)
                {
                    locationOrigin = MarkerLib.NET.Properties.Settings.Default.LocationOrigin;
                }

                return locationOrigin;
            }

            set
            {
                locationOrigin = value;

                // Writes go to the same place the getter reads from, so a value set while several
                // marks are selected is kept in the settings rather than on any mark.
                if (ParentObjectList.Count == 1)
                {
                    ParentObjectList[0].LocationOrigin = locationOrigin;
                }
                else if (ParentObjectList.Count > 1)
                {
                    MarkerLib.NET.Properties.Settings.Default.LocationOrigin = locationOrigin;
                }
            }
        }


        /// <summary>
        /// Location of the selection at the current origin. Reading it refreshes
        /// currentObjectLocation, and writing it stages a move for DoTransforms.
        /// </summary>
        [System.ComponentModel.Browsable(true), System.ComponentModel.ReadOnly(false)]
        [GlobalizedCategory("CAT1,491"), System.ComponentModel.DisplayName("491"), System.ComponentModel.Description("491")]
        public ObjLocation ObjectLocation
        {
            get
            {
                // A staged location takes precedence until DoTransforms clears it, so the grid
                // keeps showing the value that was typed.
                if (newObjectLocation != null)
                    return newObjectLocation;

                if (ParentObjectList.Count == 1)
                {
                    // The snapshot is kept in currentObjectLocation because the setter measures
                    // its delta from it.
                    currentObjectLocation.X = ParentObjectList[0].ObjectLocation.X;
                    currentObjectLocation.Y = ParentObjectList[0].ObjectLocation.Y;
                }
                else if (ParentObjectList.Count > 1)
                {
                    RectangleF rect = new RectangleF();
                    RectangleF newRect = new RectangleF();

                    // Unions every mark's clip rectangle. The first rectangle is held in rect, and
                    // newRect starts as the union of the first two, so newRect stays empty for a
                    // single mark and the count i selects rect instead. Example: (0,0,10,10) and
                    // (20,5,10,10) give newRect (0,0,30,15).
                    int i = 0;
                    foreach (LECMark mark in ParentObjectList)
                    {
                        if (i == 0)
                            rect = mark.BoundingRectangle.ClipF;
                        else if (i == 1)
                            newRect = RectangleF.Union(rect, mark.BoundingRectangle.ClipF);
                        else
                            newRect = RectangleF.Union(newRect, mark.BoundingRectangle.ClipF);

                        i++;
                    }

                    RectangleF localRect = newRect;
                    if (i == 1)
                        localRect = rect;

                    // Picks the point of the group rectangle that matches the origin. Midpoints
                    // are left plus half the width and top plus half the height. For (0,0,30,15),
                    // Center gives (15,7.5), BottomRight gives (30,15) and Left gives (0,7.5).
                    switch (LocationOrigin)
                    {
                        case LocationOrigin2D.Center:
                            currentObjectLocation.X = (localRect.Right - localRect.Left) / 2.0f + localRect.Left;
                            currentObjectLocation.Y = (localRect.Bottom - localRect.Top) / 2.0f + localRect.Top;
                            break;

                        case LocationOrigin2D.TopLeft:
                            currentObjectLocation.X = localRect.Left;
                            currentObjectLocation.Y = localRect.Top;
                            break;

                        case LocationOrigin2D.Left:
                            currentObjectLocation.X = localRect.Left;
                            currentObjectLocation.Y = (localRect.Bottom - localRect.Top) / 2.0f + localRect.Top;
                            break;

                        case LocationOrigin2D.BottomLeft:
                            currentObjectLocation.X = localRect.Left;
                            currentObjectLocation.Y = localRect.Bottom;
                            break;

                        case LocationOrigin2D.Bottom:
                            currentObjectLocation.X = (localRect.Right - localRect.Left) / 2.0f + localRect.Left;
                            currentObjectLocation.Y = localRect.Bottom;
                            break;

                        case LocationOrigin2D.BottomRight:
                            currentObjectLocation.X = localRect.Right;
                            currentObjectLocation.Y = localRect.Bottom;
                            break;

                        case LocationOrigin2D.Right:
                            currentObjectLocation.X = localRect.Right;
                            currentObjectLocation.Y = (localRect.Bottom - localRect.Top) / 2.0f + localRect.Top;
                            break;

                        case LocationOrigin2D.TopRight:
                            currentObjectLocation.X = localRect.Right;
                            currentObjectLocation.Y = localRect.Top;
                            break;

                        case LocationOrigin2D.Top:
                            currentObjectLocation.X = (localRect.Right - localRect.Left) / 2.0f + localRect.Left;
                            currentObjectLocation.Y = localRect.Top;
                            break;
                    }
                }
                return currentObjectLocation;
            }

            set
            {
                // Stages the new value and records its offset from the last snapshot; DoTransforms
                // adds this offset to each mark when several are selected. Example: snapshot
                // (10,10) and new (15,8) give a delta of (5,-2). If the getter has not run, the
                // delta is measured from the initial (0,0).
                newObjectLocation = value;

                deltaObjectLocation.X = newObjectLocation.X - currentObjectLocation.X;
                deltaObjectLocation.Y = newObjectLocation.Y - currentObjectLocation.Y;
            }
        }


        /// <summary>
        /// Width and height of the selection. With several marks this is the size of their combined
        /// clip rectangle.
        /// </summary>
        [System.ComponentModel.Browsable(true), System.ComponentModel.ReadOnly(false)]
        [GlobalizedCategory("CAT2,420"), System.ComponentModel.DisplayName("420"), System.ComponentModel.Description("420")]
        public ObjSize ObjectSize
        {
            get
            {
                // A staged size is returned unchanged until DoTransforms clears it, so lock-ratio
                // adjustments made in the setter stay visible.
                if (newObjectSize != null)
                    return newObjectSize;

                if (ParentObjectList.Count == 1)
                {
                    currentObjectSize.Height = ParentObjectList[0].ObjectSize.Height;
                    currentObjectSize.Width = ParentObjectList[0].ObjectSize.Width;
                }
                else if (ParentObjectList.Count > 1)
                {
                    RectangleF rect = new RectangleF();
                    RectangleF newRect = new RectangleF();

                    int i = 0;
                    foreach (LECMark mark in ParentObjectList)
                    {
                        if (i == 0)
                            rect = mark.BoundingRectangle.ClipF;
                        else if (i == 1)
                            newRect = RectangleF.Union(rect, mark.BoundingRectangle.ClipF);
                        else
                            newRect = RectangleF.Union(newRect, mark.BoundingRectangle.ClipF);

                        i++;
                    }

                    // The group rectangle is saved because DoTransforms derives each mark's scale
                    // factors from it when several marks are resized.
                    currentGroupRectangle = newRect;
                    if (i == 1)
                        currentGroupRectangle = rect;

                    currentObjectSize.Height = currentGroupRectangle.Height;
                    currentObjectSize.Width = currentGroupRectangle.Width;
                }
                return currentObjectSize;
            }

            set
            {
                // A 0 by 0 snapshot, as before the getter first runs, makes the setter ignore the
                // value.
                if (currentObjectSize.Height == 0 && currentObjectSize.Width == 0)
                    return;

                // With a locked aspect ratio, the first edit derives the untouched side from the
                // ratio of the current size. Example: current size 100 by 50 and new width 200
                // give height (200/100)*50 = 100.
                if (ListHasLockedAspectRatio)
                {
                    if (newObjectSize == null)
                    {
                        if (value.Width != currentObjectSize.Width)
                        {
                            value.Height = (value.Width / currentObjectSize.Width) * currentObjectSize.Height;
                            value.Width = value.Width;
                        }
                        else if (value.Height != currentObjectSize.Height)
                        {
                            value.Width = (value.Height / currentObjectSize.Height) * currentObjectSize.Width;
                            value.Height = value.Height;
                        }
                        newObjectSize = value;
                    }
                    else
                    {
                        //if we previously changed height
                        if (value.Height != newObjectSize.Height)
                        {
                            // Later height edits scale the pending size by the change in height.
                            // Example: pending 200 by 100 and new height 150 give width
                            // (150/100)*200 = 300.
                            newObjectSize.Width = (value.Height / newObjectSize.Height) * newObjectSize.Width;
                            newObjectSize.Height = value.Height;
                        }
                        //if we previously changed width
                        else if (value.Width != currentObjectSize.Width)
                        {
                            // Example: pending 200 by 100 and new width 300 give height
                            // (300/200)*100 = 150.
                            newObjectSize.Height = (value.Width / newObjectSize.Width) * newObjectSize.Height;
                            newObjectSize.Width = value.Width;
                        }
                    }
                }
                else
                {
                    newObjectSize = value;
                }
            }
        }


        /// <summary>
        /// Length of a single line object. It is shown only when ListHasSingleLineObject is set.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [GlobalizedCategory("CAT2,420"), System.ComponentModel.DisplayName("3892"), System.ComponentModel.Description("3892")]
        public ObjLength ObjectLength
        {
            get
            {
                if (newObjectLength != null)
                    return newObjectLength;

                // Reads the first mark without a count check, so the list must hold at least one
                // mark when this getter is called.
                currentObjectLength.Length = ParentObjectList[0].BoundingRectangle.Length;
                return currentObjectLength;
            }

            set
            {
                newObjectLength = value;
            }
        }


        /// <summary>
        /// Point size, ascender height and descender height of a single text object.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [GlobalizedCategory("CAT2,420"), System.ComponentModel.DisplayName("1616"), System.ComponentModel.Description("1616")]
        public CharacterHeight CharacterHeightMetrics
        {
            get
            {
                if (newCharHeight != null)
                    return newCharHeight;

                // Only a LECFont first mark supplies metrics; otherwise the previous snapshot,
                // which starts as zeros, is returned. DoTransforms divides the staged metrics by
                // this snapshot to get scale ratios.
                if (ParentObjectList[0] is LECFont)
                {
                    currentCharHeight.PointSize = (ParentObjectList[0] as LECFont).CharacterPointSize;
                    currentCharHeight.AscenderHeight = (ParentObjectList[0] as LECFont).CharacterAscenderHeight;
                    currentCharHeight.DescenderHeight = (ParentObjectList[0] as LECFont).CharacterDescenderHeight;
                }

                return currentCharHeight;
            }
            set
            {
                newCharHeight = value;
            }
        }


        /// <summary>
        /// Baseline, ascender and descender radii of a single radial text object.
        /// </summary>
        [System.ComponentModel.Browsable(true), System.ComponentModel.ReadOnly(false)]
        [GlobalizedCategory("CAT2,420"), System.ComponentModel.DisplayName("1162"), System.ComponentModel.Description("1162")]
        public StringRadiusMetrics StringRadiusMetrics
        {
            get
            {
                if (newStringRadius != null)
                    return newStringRadius;

                // DoTransforms compares each staged radius with this snapshot and writes only the
                // radii that differ.
                if (ParentObjectList[0] is LECFont)
                {
                    currentStringRadius.BaselineRadius = (ParentObjectList[0] as LECFont).StringBaselineRadius;
                    currentStringRadius.AscenderRadius = (ParentObjectList[0] as LECFont).StringAscenderRadius;
                    currentStringRadius.DescenderRadius = (ParentObjectList[0] as LECFont).StringDescenderRadius;
                }

                return currentStringRadius;
            }
            set
            {
                newStringRadius = value;
            }
        }


        /// <summary>
        /// Percent scale to apply, per axis. A value of 100 leaves that axis unchanged.
        /// </summary>
        [System.ComponentModel.Browsable(true), System.ComponentModel.ReadOnly(false)]
        [GlobalizedCategory("CAT3,419"), System.ComponentModel.DisplayName("419"), System.ComponentModel.Description("419")]
        public ObjScale ApplyObjectScale
        {
            get
            {
                // Recomputes the group rectangle on every read, in the same way as ObjectSize,
                // because Scale mode in DoTransforms uses currentGroupRectangle as the pivot area
                // for multi-mark selections.
                if (ParentObjectList.Count > 1)
                {
                    RectangleF rect = new RectangleF();
                    RectangleF newRect = new RectangleF();

                    int i = 0;
                    foreach (LECMark mark in ParentObjectList)
                    {
                        if (i == 0)
                            rect = mark.BoundingRectangle.ClipF;
                        else if (i == 1)
                            newRect = RectangleF.Union(rect, mark.BoundingRectangle.ClipF);
                        else
                            newRect = RectangleF.Union(newRect, mark.BoundingRectangle.ClipF);

                        i++;
                    }

                    currentGroupRectangle = newRect;
                    if (i == 1)
                        currentGroupRectangle = rect;
                }

                // Loads the percentages from user settings on first read, so the last scale used
                // is offered again.
                if (applyObjectScale == null)
                {
                    applyObjectScale = new ObjScale(MarkerLib.NET.Properties.Settings.Default.ScaleXTransform, MarkerLib.NET.Properties.Settings.Default.ScaleYTransform);
                }

                return applyObjectScale;
            }

            set
            {
                // With a locked aspect ratio, whichever axis changed is copied to the other.
                // Example: X going from 100 to 150 sets both axes to 150. This branch reads
                // applyObjectScale, so the getter must have created it first.
                if (ListHasLockedAspectRatio)
                {
                    if (value.X != applyObjectScale.X)
                    {
                        applyObjectScale.Y = value.X;
                        applyObjectScale.X = value.X;
                    }
                    else if (value.Y != applyObjectScale.Y)
                    {
                        applyObjectScale.X = value.Y;
                        applyObjectScale.Y = value.Y;
                    }
                }
                else
                {
                    applyObjectScale = value;
                }

                // Both axes are written back to the settings, so the next lazy load starts from
                // them.
                MarkerLib.NET.Properties.Settings.Default.ScaleXTransform = applyObjectScale.X;
                MarkerLib.NET.Properties.Settings.Default.ScaleYTransform = applyObjectScale.Y;
            }
        }


        /// <summary>
        /// Rotation angle, in degrees, that DoTransforms applies in Rotate mode.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(false)]
        [GlobalizedCategory("CAT5,421"), System.ComponentModel.DisplayName("421"), System.ComponentModel.Description("421")]
        public ObjRotate ApplyObjectRotation
        {
            get
            {
                if (applyObjectRotation == null)
                {
                    // Loads the angle from user settings on first read, so the last angle used is
                    // offered again.
                    applyObjectRotation = new ObjRotate(MarkerLib.NET.Properties.Settings.Default.RotateTransform);
                }

                return applyObjectRotation;
            }

            set
            {
                applyObjectRotation = value;
                // The angle is written back to the settings, so the next lazy load starts from it.
                MarkerLib.NET.Properties.Settings.Default.RotateTransform = applyObjectRotation.Rotation;
            }
        }


        /// <summary>
        /// Offset that DoTransforms adds to each mark's location in Nudge mode.
        /// </summary>
        [System.ComponentModel.Browsable(true), System.ComponentModel.ReadOnly(false)]
        [GlobalizedCategory("CAT6,422"), System.ComponentModel.DisplayName("422"), System.ComponentModel.Description("422")]
        public ObjLocation ApplyObjectNudge
        {
            get
            {
                if (applyObjectNudge == null)
                {
                    // Loads the X and Y offsets from user settings on first read.
                    applyObjectNudge = new ObjLocation(MarkerLib.NET.Properties.Settings.Default.NudgeXTransform, MarkerLib.NET.Properties.Settings.Default.NudgeYTransform);
                }

                return applyObjectNudge;
            }

            set
            {
                applyObjectNudge = value;
                MarkerLib.NET.Properties.Settings.Default.NudgeXTransform = applyObjectNudge.X;
                MarkerLib.NET.Properties.Settings.Default.NudgeYTransform = applyObjectNudge.Y;
            }
        }


        /// <summary>
        /// Caches this instance's property descriptors, so that ManageBrowsableProps can change
        /// their visibility and display names in place for this object.
        /// </summary>
        internal Transforms()
        {
            instanceProperties =
                        System.ComponentModel.TypeDescriptor.GetProperties(this);

            ParentObjectList.Clear();
        }


        /// <summary>
        /// Shows only the properties for the requested mode and relabels them with the current
        /// units suffix. ObjectSize is hidden for single line and single radial text selections,
        /// which use ObjectLength or StringRadiusMetrics instead. CharacterHeightMetrics requires a
        /// single text object. The selection flags must be set before this is called.
        /// </summary>
        internal void ManageBrowsableProps(TransformationTool.DisplayMode requestedDisplayMode)
        {
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LocationOrigin",
                requestedDisplayMode == TransformationTool.DisplayMode.Location,
                ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName("ObjectLocation",
                LocStr.GetLocStr(491) + LECLibrary.DisplayUnitsString,
                ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ObjectLocation",
                requestedDisplayMode == TransformationTool.DisplayMode.Location,
                ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName("ObjectSize",
                LocStr.GetLocStr(420) + LECLibrary.DisplayUnitsString,
                ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ObjectSize",
                requestedDisplayMode == TransformationTool.DisplayMode.Size &&
                !listHasSingleLineObject && !listHasSingleRadialTextObject,
                ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName("CharacterHeightMetrics",
                LocStr.GetLocStr(1616),
                ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CharacterHeightMetrics",
                requestedDisplayMode == TransformationTool.DisplayMode.Size &&
                listHasSingleTextObject,
                ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName("StringRadiusMetrics",
                LocStr.GetLocStr(1162) + LECLibrary.DisplayUnitsString,
                ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("StringRadiusMetrics",
                requestedDisplayMode == TransformationTool.DisplayMode.Size &&
                listHasSingleRadialTextObject,
                ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName("ObjectLength",
                LocStr.GetLocStr(3892) + LECLibrary.DisplayUnitsString,
                ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ObjectLength",
                requestedDisplayMode == TransformationTool.DisplayMode.Size &&
                listHasSingleLineObject,
                ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyDisplayName("ApplyObjectScale",
                LocStr.GetLocStr(419) + LECLibrary.DisplayPercentString,
                ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ApplyObjectScale",
                requestedDisplayMode == TransformationTool.DisplayMode.Scale,
                ref instanceProperties);


            GlobalizedPropertyDescriptor.SetPropertyDisplayName("ApplyObjectRotation",
                LocStr.GetLocStr(2385) + LECLibrary.DisplayDegreesString,
                ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ApplyObjectRotation",
                requestedDisplayMode == TransformationTool.DisplayMode.Rotate,
                ref instanceProperties);


            GlobalizedPropertyDescriptor.SetPropertyDisplayName("ApplyObjectNudge",
                LocStr.GetLocStr(422) + LECLibrary.DisplayUnitsString,
                ref instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("ApplyObjectNudge",
                requestedDisplayMode == TransformationTool.DisplayMode.Nudge,
                ref instanceProperties);

            // Refreshing makes the changed descriptors take effect for anything that reads this
            // object's properties, such as the property grid.
            System.ComponentModel.TypeDescriptor.Refresh(this);
        }


        /// <summary>
        /// Applies the staged edit for one mode to every mark, or to new duplicates of them, and
        /// returns whether any transform ran. It returns false for an empty list or when
        /// duplication fails.
        /// </summary>
        internal bool DoTransforms(TransformationTool.DisplayMode mode, bool applyToDuplicate)
        {
            if (ParentObjectList.Count == 0)
                return false;

            // This local shadows the pending field of the same name; the field is reached below
            // through this.
            ObjLocation newObjectLocation = null;
            WLMatrix newMat = new WLMatrix();
            bool didSomething = false;

            LECJob job = ParentObjectList[0].ParentJob;
            List<LECMark> objList = new List<LECMark>();
            // Each branch that acts overwrites undoType, so the value set for the last mark is
            // what reaches SetJobProps. If nothing acts, it stays Empty.
            UndoRedoState undoType = UndoRedoState.Empty;

            if (applyToDuplicate)
            {
                // DuplicateObjects fills objList with copies, and the loop then works on objList,
                // so the transforms go to the copies.
                if (job.DuplicateObjects(ref parentObjectList, ref objList) != LECStatus.Success)
                    return false;
            }
            else
            {
                objList.AddRange(ParentObjectList);
            }

            foreach (LECMark markObj in objList)
            {
                switch (mode)
                {
                    case TransformationTool.DisplayMode.Location:
                        if (this.newObjectLocation != null)
                        {
                            // One mark is moved to the typed location itself. With several marks,
                            // each is shifted by the stored delta so the group keeps its layout.
                            // Example: delta (5,-2) moves a mark at (10,10) to (15,8).
                            if (objList.Count == 1)
                                newObjectLocation = new ObjLocation(this.newObjectLocation);
                            else
                            {
                                newObjectLocation = new ObjLocation(markObj.ObjectLocation);
                                newObjectLocation.X += deltaObjectLocation.X;
                                newObjectLocation.Y += deltaObjectLocation.Y;
                            }

                            markObj.ApplyTransform(this, new LECTransformEventArgs(markObj, TransformMode.Location, newObjectLocation, true));
                            
                            if (applyToDuplicate)
                                undoType = UndoRedoState.DuplicateAndTransform;
                            else
                                undoType = UndoRedoState.TransformAndCopy;

                            didSomething = true;
                        }
                        break;
                    case TransformationTool.DisplayMode.Size:
                        // The size branches are tried in order: line length, then text metrics,
                        // then general size. A selection flagged as single text never reaches the
                        // ObjectSize path.
                        if (ListHasSingleLineObject && newObjectLength != null)
                        {
                            markObj.ApplyTransform(this, new LECTransformEventArgs(markObj, TransformMode.Length, newObjectLength.Length, true));

                            if (applyToDuplicate)
                                undoType = UndoRedoState.DuplicateAndTransformSize;
                            else
                                undoType = UndoRedoState.TransformSizeAndCopy;

                            didSomething = true;
                        }
                        else if (ListHasSingleTextObject)
                        {
                            // Each changed character metric is applied as the ratio of the new
                            // value to the current one; for example, point size 12 to 18 gives
                            // 1.5. Each differing metric issues its own Characters transform.
                            if (newCharHeight != null)
                            {
                                if (newCharHeight.DescenderHeight != currentCharHeight.DescenderHeight)
                                {
                                    markObj.ApplyTransform(this, new LECTransformEventArgs(markObj, TransformMode.Characters, newCharHeight.DescenderHeight / currentCharHeight.DescenderHeight, true));

                                    if (applyToDuplicate)
                                        undoType = UndoRedoState.DuplicateAndTransformSize;
                                    else
                                        undoType = UndoRedoState.TransformSizeAndCopy;

                                    didSomething = true;
                                }
                                if (newCharHeight.AscenderHeight != currentCharHeight.AscenderHeight)
                                {
                                    markObj.ApplyTransform(this, new LECTransformEventArgs(markObj, TransformMode.Characters, newCharHeight.AscenderHeight / currentCharHeight.AscenderHeight, true));

                                    if (applyToDuplicate)
                                        undoType = UndoRedoState.DuplicateAndTransformSize;
                                    else
                                        undoType = UndoRedoState.TransformSizeAndCopy;

                                    didSomething = true;
                                }
                                if (newCharHeight.PointSize != currentCharHeight.PointSize)
                                {
                                    markObj.ApplyTransform(this, new LECTransformEventArgs(markObj, TransformMode.Characters, newCharHeight.PointSize / currentCharHeight.PointSize, true));

                                    if (applyToDuplicate)
                                        undoType = UndoRedoState.DuplicateAndTransformSize;
                                    else
                                        undoType = UndoRedoState.TransformSizeAndCopy;

                                    didSomething = true;
                                }

                            }
                            // Radii are written directly onto a LECFont mark rather than through
                            // ApplyTransform, and only those that differ from the snapshot are
                            // written.
                            if (newStringRadius != null)
                            {
                                if (newStringRadius.AscenderRadius != currentStringRadius.AscenderRadius)
                                {
                                    if (markObj is LECFont)
                                        (markObj as LECFont).StringAscenderRadius = newStringRadius.AscenderRadius;

                                    if (applyToDuplicate)
                                        undoType = UndoRedoState.DuplicateAndTransformStep2;
                                    else
                                        undoType = UndoRedoState.TransformAndCopyStep2;

                                    didSomething = true;
                                }
                                if (newStringRadius.BaselineRadius != currentStringRadius.BaselineRadius)
                                {
                                    if (markObj is LECFont)
                                        (markObj as LECFont).StringBaselineRadius = newStringRadius.BaselineRadius;

                                    if (applyToDuplicate)
                                        undoType = UndoRedoState.DuplicateAndTransformStep2;
                                    else
                                        undoType = UndoRedoState.TransformAndCopyStep2;

                                    didSomething = true;
                                }
                                if (newStringRadius.DescenderRadius != currentStringRadius.DescenderRadius)
                                {
                                    if (markObj is LECFont)
                                        (markObj as LECFont).StringDescenderRadius = newStringRadius.DescenderRadius;

                                    if (applyToDuplicate)
                                        undoType = UndoRedoState.DuplicateAndTransformStep2;
                                    else
                                        undoType = UndoRedoState.TransformAndCopyStep2;

                                    didSomething = true;
                                }

                            }
                        }
                        else if (newObjectSize != null)
                        {
                            // A single mark takes the new size directly. In a group, each mark
                            // gets a matrix that scales it about the group centre by the new size
                            // over the group rectangle size, so the spacing between marks scales
                            // too.
                            if (objList.Count == 1)
                            {
                                markObj.ApplyTransform(this, new LECTransformEventArgs(markObj, TransformMode.Size, newObjectSize, true));
                            }
                            else
                            {
                                BuildSizingTransform(ref newMat, markObj, currentGroupRectangle, newObjectSize);

                                markObj.ApplyTransform(this, new LECTransformEventArgs(markObj, TransformMode.Matrix, newMat, true));
                            }

                            if (applyToDuplicate)
                                undoType = UndoRedoState.DuplicateAndTransformSize;
                            else
                                undoType = UndoRedoState.TransformSizeAndCopy;

                            didSomething = true;
                        }
                        break;
                    case TransformationTool.DisplayMode.Scale:
                        // For radial text, scaling multiplies only the baseline radius, by the X
                        // percentage over 100; for example, 120 gives a factor of 1.2.
                        if (ListHasSingleRadialTextObject)
                        {
                            if (markObj is LECFont)
                                (markObj as LECFont).StringBaselineRadius *= (float)(applyObjectScale.X / 100.0);

                            if (applyToDuplicate)
                                undoType = UndoRedoState.DuplicateAndTransformStep2;
                            else
                                undoType = UndoRedoState.TransformAndCopyStep2;

                            didSomething = true;
                        }
                        else
                        {
                            // A single mark scales about its own clip rectangle, and a group
                            // scales about the shared rectangle computed by the getter.
                            if (objList.Count == 1)
                                BuildSizingTransform(ref newMat, markObj, markObj.ClipRectangle, applyObjectScale);
                            else
                                BuildSizingTransform(ref newMat, markObj, currentGroupRectangle, applyObjectScale);

                            markObj.ApplyTransform(this, new LECTransformEventArgs(markObj, TransformMode.Matrix, newMat, true));

                            if (applyToDuplicate)
                                undoType = UndoRedoState.DuplicateAndTransformStep5;
                            else
                                undoType = UndoRedoState.TransformAndCopyStep5;

                            didSomething = true;
                        }
                        break;
                    case TransformationTool.DisplayMode.Rotate:
                        // A zero angle is skipped, so nothing is recorded. Otherwise the mark or
                        // group rotates about the centre of the chosen rectangle.
                        if (applyObjectRotation.Rotation != 0.0)
                        {
                            if (objList.Count == 1)
                                BuildRotationTransform(ref newMat, markObj, markObj.ClipRectangle, applyObjectRotation.Rotation);
                            else
                                BuildRotationTransform(ref newMat, markObj, currentGroupRectangle, applyObjectRotation.Rotation);

                            markObj.ApplyTransform(this, new LECTransformEventArgs(markObj, TransformMode.Matrix, newMat, true));

                            if (applyToDuplicate)
                                undoType = UndoRedoState.DuplicateAndTransformStep10;
                            else
                                undoType = UndoRedoState.TransformAndCopyStep10;

                            didSomething = true;
                        }
                        break;
                    case TransformationTool.DisplayMode.Nudge:
                        // Each mark moves by the nudge offset from its own location. This mode
                        // counts as having acted even when the offset is zero.
                        newObjectLocation = new ObjLocation(markObj.ObjectLocation);
                        newObjectLocation.X += applyObjectNudge.X;
                        newObjectLocation.Y += applyObjectNudge.Y;

                        markObj.ApplyTransform(this, new LECTransformEventArgs(markObj, TransformMode.Location, newObjectLocation, true));

                        if (applyToDuplicate)
                            undoType = UndoRedoState.DuplicateAndTransform;
                        else
                            undoType = UndoRedoState.TransformAndCopy;
                        didSomething = true;
                        break;
                }
            }

            if (applyToDuplicate)
            {
                // The duplicates become the selection, are announced with an OnSelect job event
                // and are shown in the property inspector, so further edits go to the copies.
                job.SelectObjects(objList.ToArray());
                LECLibrary.Instance.ManagedJobEvent(job.ContainingControl, new LECJobEventArgs(LECJobEventType.OnSelect, objList.ToArray(), this));
                LECLibrary.Instance.PropertyInspectorBrowseObjects(this, objList.ToArray());
            }

            // SetJobProps runs even when nothing changed, with undoType still Empty in that case.
            LECLibrary.Instance.SetJobProps(job, undoType);

            // The pending edits are cleared so that the getters recompute from the marks.
            this.newObjectLocation = null;
            this.newObjectSize = null;
            this.newObjectLength = null;
            this.newCharHeight = null;
            this.newStringRadius = null;

            // Scale, rotation and nudge amounts are not cleared, so the same amounts can be
            // applied again.
            return didSomething;
        }


        /// <summary>
        /// Builds a matrix that scales a mark about the centre of the given rectangle along the
        /// mark's own rotated axes. The steps are: move the centre to the origin, rotate by minus
        /// the mark's rotation, scale, rotate back, then move back. Factors come from an ObjSize as
        /// target size over rectangle size, or from an ObjScale as percent over 100; any other
        /// action leaves them at 1.
        /// </summary>
        private void BuildSizingTransform(ref WLMatrix mat, LECMark markObj, RectangleF currentClipRectangle, object action)
        {
            WLMatrix finalMat = new WLMatrix();
            WLMatrix tempMat = new WLMatrix();
            double rotation = markObj.ObjectRotation;
            double xScale = 1;
            double yScale = 1;

            if (action is ObjSize)
            {
                ObjSize newObjectSize = action as ObjSize;

                // Example: a 30 by 15 rectangle with a 60 by 15 target gives xScale 2 and yScale
                // 1.
                xScale = newObjectSize.Width / currentClipRectangle.Width;
                yScale = newObjectSize.Height / currentClipRectangle.Height;
            }
            else if (action is ObjScale)
            {
                ObjScale newObjectScale = action as ObjScale;

                xScale = newObjectScale.X / 100.0;
                yScale = newObjectScale.Y / 100.0;
            }

            finalMat.SetToIdentity();

            // The pivot is the rectangle's centre, so the centre stays fixed while the sides move.
            float centerX = (currentClipRectangle.Right - currentClipRectangle.Left) / 2.0f + currentClipRectangle.Left;
            float centerY = (currentClipRectangle.Bottom - currentClipRectangle.Top) / 2.0f + currentClipRectangle.Top;

            finalMat.ModifyMatrix(1.0, 1.0, -(double)centerX, -(double)centerY, 0.0);

            // The rotation steps are skipped for unrotated marks. For rotated marks, the scale
            // acts in the mark's own frame, so a rotated box stays rectangular instead of being
            // sheared.
            if (rotation != 0.0)
            {
                tempMat.SetToIdentity();
                tempMat.ModifyMatrix(1.0, 1.0, 0.0, 0.0, -rotation);
                finalMat *= tempMat;
            }

            tempMat.SetToIdentity();
            tempMat.ModifyMatrix(xScale, yScale, 0.0, 0.0, 0.0);
            finalMat *= tempMat;

            if (rotation != 0.0)
            {
                tempMat.SetToIdentity();
                tempMat.ModifyMatrix(1.0, 1.0, 0.0, 0.0, rotation);
                finalMat *= tempMat;
            }

            tempMat.SetToIdentity();
            tempMat.ModifyMatrix(1.0, 1.0, (double)centerX, (double)centerY, 0.0);
            finalMat *= tempMat;

            mat = finalMat;
        }


        /// <summary>
        /// Builds a matrix that rotates by the given angle about the rectangle's centre: move the
        /// centre to the origin, rotate, then move back. A zero angle returns at once and leaves
        /// mat as the caller passed it.
        /// </summary>
        private void BuildRotationTransform(ref WLMatrix mat, LECMark markObj, RectangleF currentClipRectangle, double rotation)
        {
            if (rotation == 0.0)
                return;

            WLMatrix finalMat = new WLMatrix();
            WLMatrix tempMat = new WLMatrix();

            finalMat.SetToIdentity();

            float centerX = (currentClipRectangle.Right - currentClipRectangle.Left) / 2.0f + currentClipRectangle.Left;
            float centerY = (currentClipRectangle.Bottom - currentClipRectangle.Top) / 2.0f + currentClipRectangle.Top;

            finalMat.ModifyMatrix(1.0, 1.0, -(double)centerX, -(double)centerY, 0.0);

            tempMat.SetToIdentity();
            tempMat.ModifyMatrix(1.0, 1.0, 0.0, 0.0, rotation);
            finalMat *= tempMat;

            tempMat.SetToIdentity();
            tempMat.ModifyMatrix(1.0, 1.0, (double)centerX, (double)centerY, 0.0);
            finalMat *= tempMat;

            mat = finalMat;
        }




        /// <summary>
        /// Descriptors cached by the constructor and edited in place by ManageBrowsableProps.
        /// </summary>
        System.ComponentModel.PropertyDescriptorCollection instanceProperties;

        /// <summary>
        /// Staged edits. Null means there is no edit; a non-null value is returned by its getter
        /// instead of data read from the marks, and DoTransforms applies it and then clears it.
        /// </summary>
        ObjLocation newObjectLocation = null;
        ObjSize newObjectSize = null;
        ObjLength newObjectLength = null;
        CharacterHeight newCharHeight = null;
        StringRadiusMetrics newStringRadius = null;
        /// <summary>
        /// Amounts for scale, rotation and nudge. They are loaded lazily from user settings and
        /// kept across DoTransforms calls.
        /// </summary>
        ObjScale applyObjectScale = null;
        ObjRotate applyObjectRotation = null;
        ObjLocation applyObjectNudge = null;

        /// <summary>
        /// Origin returned when no mark is selected. The getter overwrites it from a mark or from
        /// the settings.
        /// </summary>
        LocationOrigin2D locationOrigin = LocationOrigin2D.TopLeft;
        /// <summary>
        /// The marks being edited, filled by callers through this getter. DoTransforms passes the
        /// backing list by reference to DuplicateObjects.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        internal List<LECMark> ParentObjectList
        {
            get
            {
                return parentObjectList;
            }
        }

        /// <summary>
        /// Snapshots refreshed by the getters. Setters and DoTransforms use them as the base for
        /// deltas, ratios and comparisons.
        /// </summary>
        ObjLocation currentObjectLocation = new ObjLocation(0.0, 0.0);
        ObjLocation deltaObjectLocation = new ObjLocation(0.0, 0.0);
        ObjSize currentObjectSize = new ObjSize(0.0, 0.0);
        /// <summary>
        /// Union of the selected marks' clip rectangles, set by the ObjectSize and ApplyObjectScale
        /// getters and used as the pivot area for group transforms.
        /// </summary>
        RectangleF currentGroupRectangle = new RectangleF();
        ObjLength currentObjectLength = new ObjLength(0.0f);
        CharacterHeight currentCharHeight = new CharacterHeight(0.0f, 0.0f, 0.0f);
        StringRadiusMetrics currentStringRadius = new StringRadiusMetrics(0.0f, 0.0f, 0.0f);

        List<LECMark> parentObjectList = new List<LECMark>();

        bool listHasBitmap = false;
        [System.ComponentModel.Browsable(false)]
        internal bool ListHasBitmap
        {
            get { return listHasBitmap; }
            set { listHasBitmap = value; }
        }

        /// <summary>
        /// Selection flags set by the caller. They decide which properties ManageBrowsableProps
        /// shows and which branch DoTransforms takes.
        /// </summary>
        bool listHasSingleTextObject = false;
        [System.ComponentModel.Browsable(false)]
        internal bool ListHasSingleTextObject
        {
            get { return listHasSingleTextObject; }
            set { listHasSingleTextObject = value; }
        }

        bool listHasSingleRadialTextObject = false;
        [System.ComponentModel.Browsable(false)]
        internal bool ListHasSingleRadialTextObject
        {
            get { return listHasSingleRadialTextObject; }
            set { listHasSingleRadialTextObject = value; }
        }

        bool listHasSingleLineObject = false;
        [System.ComponentModel.Browsable(false)]
        internal bool ListHasSingleLineObject
        {
            get { return listHasSingleLineObject; }
            set { listHasSingleLineObject = value; }
        }

        /// <summary>
        /// When set, the ObjectSize and ApplyObjectScale setters keep the proportions between the
        /// two axes.
        /// </summary>
        bool listHasLockedAspectRatio = false;
        [System.ComponentModel.Browsable(false)]
        internal bool ListHasLockedAspectRatio
        {
            get { return listHasLockedAspectRatio; }
            set { listHasLockedAspectRatio = value; }
        }


    }
}

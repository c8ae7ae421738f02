/*
 * Applies geometric edits to marks in the job and starts marking runs. TransformObject turns a
 * requested edit into a matrix and a coarser transform kind, hands both to LECLibrary, then reads
 * the outline and fill vectors (or bitmap pixels) back into the mark so the local copy matches.
 * TransformObjectWithTool wraps that with an undo snapshot and a handle refresh. During a mouse
 * drag, TransformGroupWithMouse and BuildTransformMatrix instead change each selected mark's
 * outline directly and pass the last matrix to TrackMouseTransforms. GetExecutionTime sums
 * per-object timings, and ExecuteAll filters the object list before asking LECLibrary to run it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// LECJob encapsulates a marking job to be run on the laser system
    /// </summary>
    public sealed partial class LECJob : GlobalizedObject, IDisposable
    {
        /// <summary>
        /// Computes an object's new nodes applying a transform to the objects current
        /// nodes
        /// </summary>
        /// <param name="markObj">Object to update</param>
        /// <param name="transformType">kind of the transform</param>
        /// <param name="transformData">The value to apply when doing the transform
        /// (a matrix, location, size, scale or angle depending on the transform type).
        /// </param>
        private void TransformObject(LECMark markObj, TransformMode transformType, object transformData)
        {
            // User-control instances never reach the library, so the object is left as it is.
            if (IsUserControl) return;

            // The object's current rotation is read once. The scaling and fit cases use it to
            // scale along the object's own turned axes rather than the world axes.
            double rotation = markObj.ObjectRotation;
            WLMatrix mat = new WLMatrix();
            WLMatrix newMat = new WLMatrix();

            // The kind passed to the library is chosen per case and can differ from transformType:
            // for example, Scaling, ScalingWidth and ZoomToFit are all reported as Zoom, and
            // CenterMoveTo and LocationMoveTo as Translation.
            TransformMode localTransformType = TransformMode.Zoom;

            switch (transformType)
            {
                // A supplied matrix is used as given. An identity matrix returns early, so the
                // library call and the vector read-back below are skipped.
                case TransformMode.Matrix:
                    if (transformData is WLMatrix)
                    {
                        newMat = transformData as WLMatrix;
                        if (newMat.IsIdentity())
                            return;
                        mat.SetToIdentity();
                        mat = newMat;
                        localTransformType = TransformMode.ArbitraryTransform;
                    }
                    break;

                // The offset is the target point minus the centre of ClipRectangle. Example: Left
                // 10, Right 30, Top 0, Bottom 20 gives a centre of (20, 10), and a target of (25,
                // 10) gives an offset of (5, 0).
                case TransformMode.CenterMoveTo:
                    if (transformData is ObjLocation)
                    {
                        double xOffset = (transformData as ObjLocation).X -
                            ((markObj.ClipRectangle.Right - markObj.ClipRectangle.Left) / 2.0f +
                            markObj.ClipRectangle.Left);
                        double yOffset = (transformData as ObjLocation).Y -
                            ((markObj.ClipRectangle.Bottom - markObj.ClipRectangle.Top) / 2.0f +
                            markObj.ClipRectangle.Top);
                        // A zero offset leaves nothing to do, so the early return avoids a library
                        // round trip.
                        if (xOffset == 0.0 && yOffset == 0.0)
                            return;
                        mat.SetToIdentity();
                        mat.ModifyMatrix(1, 1, xOffset, yOffset, 0);
                        localTransformType = TransformMode.Translation;
                    }
                    break;
                // Like CenterMoveTo, but the reference point on ClipRectangle follows the object's
                // LocationOrigin, for example its left and bottom edges for BottomLeft.
                case TransformMode.LocationMoveTo:
                    if (transformData is ObjLocation)
                    {

                        double xOffset = 0, yOffset = 0;

                        // When LocationIsBoundingRect is set, both offsets stay 0 and the zero
                        // check below returns without moving the object. The same happens for any
                        // LocationOrigin value that no case handles.
                        if (!markObj.LocationIsBoundingRect)
                        {
                            switch (markObj.LocationOrigin)
                            {
                                case LocationOrigin2D.Center:
                                    xOffset = (transformData as ObjLocation).X -
                                        ((markObj.ClipRectangle.Right - markObj.ClipRectangle.Left) / 2.0f +
                                        markObj.ClipRectangle.Left);
                                    yOffset = (transformData as ObjLocation).Y -
                                        ((markObj.ClipRectangle.Bottom - markObj.ClipRectangle.Top) / 2.0f +
                                        markObj.ClipRectangle.Top);
                                    break;
                                case LocationOrigin2D.TopLeft:
                                    xOffset = (transformData as ObjLocation).X -
                                        markObj.ClipRectangle.Left;
                                    yOffset = (transformData as ObjLocation).Y -
                                        markObj.ClipRectangle.Top;
                                    break;
                                case LocationOrigin2D.lo_CenterLeft:
                                    xOffset = (transformData as ObjLocation).X -
                                        markObj.ClipRectangle.Left;
                                    yOffset = (transformData as ObjLocation).Y -
                                        ((markObj.ClipRectangle.Bottom - markObj.ClipRectangle.Top) / 2.0f +
                                        markObj.ClipRectangle.Top);
                                    break;
                                case LocationOrigin2D.BottomLeft:
                                    xOffset = (transformData as ObjLocation).X -
                                        markObj.ClipRectangle.Left;
                                    yOffset = (transformData as ObjLocation).Y -
                                        markObj.ClipRectangle.Bottom;
                                    break;
                                case LocationOrigin2D.BottomCenter:
                                    xOffset = (transformData as ObjLocation).X -
                                        ((markObj.ClipRectangle.Right - markObj.ClipRectangle.Left) / 2.0f +
                                        markObj.ClipRectangle.Left);
                                    yOffset = (transformData as ObjLocation).Y -
                                        markObj.ClipRectangle.Bottom;
                                    break;
                                case LocationOrigin2D.BottomRight:
                                    xOffset = (transformData as ObjLocation).X -
                                        markObj.ClipRectangle.Right;
                                    yOffset = (transformData as ObjLocation).Y -
                                        markObj.ClipRectangle.Bottom;
                                    break;
                                case LocationOrigin2D.lo_CenterRight:
                                    xOffset = (transformData as ObjLocation).X -
                                        markObj.ClipRectangle.Right;
                                    yOffset = (transformData as ObjLocation).Y -
                                        ((markObj.ClipRectangle.Bottom - markObj.ClipRectangle.Top) / 2.0f +
                                        markObj.ClipRectangle.Top);
                                    break;
                                case LocationOrigin2D.TopRight:
                                    xOffset = (transformData as ObjLocation).X -
                                        markObj.ClipRectangle.Right;
                                    yOffset = (transformData as ObjLocation).Y -
                                        markObj.ClipRectangle.Top;
                                    break;
                                case LocationOrigin2D.TopCenter:
                                    xOffset = (transformData as ObjLocation).X -
                                        ((markObj.ClipRectangle.Right - markObj.ClipRectangle.Left) / 2.0f +
                                        markObj.ClipRectangle.Left);
                                    yOffset = (transformData as ObjLocation).Y -
                                        markObj.ClipRectangle.Top;
                                    break;
                            }
                        }
                        if (xOffset == 0.0 && yOffset == 0.0)
                            return;
                        mat.SetToIdentity();
                        mat.ModifyMatrix(1, 1, xOffset, yOffset, 0);
                        localTransformType = TransformMode.Translation;
                    }
                    break;

                // The target ObjSize is turned into factors against BoundingRectangle. Example:
                // width 20 and target 30 gives xScale 1.5. A zero-sized side keeps a factor of 1,
                // which avoids dividing by zero, and unchanged factors return early.
                case TransformMode.Scaling:
                    if (transformData is ObjSize)
                    {
                        double xScale = (markObj.BoundingRectangle.Width == 0f) ? 1.0 : (transformData as ObjSize).Width / markObj.BoundingRectangle.Width;
                        double yScale = (markObj.BoundingRectangle.Height == 0f) ? 1.0 : (transformData as ObjSize).Height / markObj.BoundingRectangle.Height;
                        if (xScale == 1.0 && yScale == 1.0)
                            return;
                        mat.SetToIdentity();
                        float rotX = markObj.BoundingRectangle.Center.X;
                        float rotY = markObj.BoundingRectangle.Center.Y;
                        // The matrix is built in steps: move the bounding centre to the origin,
                        // undo the object's rotation, scale, reapply the rotation, then move back.
                        // Skipping the rotation steps would stretch a turned object along the
                        // world axes and skew it.
                        mat.ModifyMatrix(1, 1, -rotX, -rotY, 0);
                        if (rotation != 0.0)
                        {
                            newMat.SetToIdentity();
                            newMat.ModifyMatrix(1.0, 1.0, 0.0, 0.0, -rotation);
                            mat *= newMat;
                        }
                        newMat.SetToIdentity();
                        newMat.ModifyMatrix(xScale, yScale, 0, 0, 0);
                        mat *= newMat;
                        if (rotation != 0.0)
                        {
                            newMat.SetToIdentity();
                            newMat.ModifyMatrix(1.0, 1.0, 0.0, 0.0, rotation);
                            mat *= newMat;
                        }
                        newMat.SetToIdentity();
                        newMat.ModifyMatrix(1, 1, rotX, rotY, 0);
                        mat *= newMat;
                        localTransformType = TransformMode.Zoom;
                    }
                    break;

                // The float is a target width. A zero-width object (for example a vertical line)
                // has its height scaled by value / height instead. Example: height 10 and value 5
                // gives yScale 0.5. There is no unchanged-size early return here.
                case TransformMode.ScalingWidth:
                    if (transformData is float)
                    {
                        double xScale = 1.0;
                        double yScale = 1.0;
                        if (markObj.BoundingRectangle.Width == 0)
                            yScale = ((float)transformData / markObj.BoundingRectangle.Height);
                        else
                            xScale = ((float)transformData / markObj.BoundingRectangle.Width);
                        mat.SetToIdentity();
                        float rotX = markObj.BoundingRectangle.Center.X;
                        float rotY = markObj.BoundingRectangle.Center.Y;
                        mat.ModifyMatrix(1, 1, -rotX, -rotY, 0);
                        if (rotation != 0.0)
                        {
                            newMat.SetToIdentity();
                            newMat.ModifyMatrix(1.0, 1.0, 0.0, 0.0, -rotation);
                            mat *= newMat;
                        }
                        newMat.SetToIdentity();
                        newMat.ModifyMatrix(xScale, yScale, 0, 0, 0);
                        mat *= newMat;
                        if (rotation != 0.0)
                        {
                            newMat.SetToIdentity();
                            newMat.ModifyMatrix(1.0, 1.0, 0.0, 0.0, rotation);
                            mat *= newMat;
                        }
                        newMat.SetToIdentity();
                        newMat.ModifyMatrix(1, 1, rotX, rotY, 0);
                        mat *= newMat;
                        localTransformType = TransformMode.Zoom;
                    }
                    break;

                // The float is a uniform factor, applied about the bounding centre with the same
                // rotate, scale and rotate-back steps as Scaling.
                case TransformMode.Zoom:
                    if (transformData is float)
                    {
                        double scale = (float)transformData;
                        double scaleY = scale;
                        mat.SetToIdentity();
                        float rotX = markObj.BoundingRectangle.Center.X;
                        float rotY = markObj.BoundingRectangle.Center.Y;
                        mat.ModifyMatrix(1, 1, -rotX, -rotY, 0);
                        if (rotation != 0.0)
                        {
                            newMat.SetToIdentity();
                            newMat.ModifyMatrix(1.0, 1.0, 0.0, 0.0, -rotation);
                            mat *= newMat;
                        }
                        newMat.SetToIdentity();
                        newMat.ModifyMatrix(scale, scaleY, 0, 0, 0);
                        mat *= newMat;
                        if (rotation != 0.0)
                        {
                            newMat.SetToIdentity();
                            newMat.ModifyMatrix(1.0, 1.0, 0.0, 0.0, rotation);
                            mat *= newMat;
                        }
                        newMat.SetToIdentity();
                        newMat.ModifyMatrix(1, 1, rotX, rotY, 0);
                        mat *= newMat;
                        localTransformType = TransformMode.Zoom;
                    }
                    break;
                // The same uniform factor as Zoom, but with no move to the bounding centre before
                // or after it. The scale is therefore taken relative to the coordinate origin, and
                // the object's position scales along with its size.
                case TransformMode.ArbitraryTransform:
                    if (transformData is float)
                    {
                        double scale = (float)transformData;
                        double scaleY = scale;
                        mat.SetToIdentity();
                        mat.ModifyMatrix(scale, scaleY, 0, 0, 0);
                        localTransformType = TransformMode.ArbitraryTransform;
                    }
                    break;
                // The double angle is applied about the bounding centre. Unlike the scaling cases,
                // the object's stored rotation is not undone first, so the angle is added to the
                // current orientation.
                case TransformMode.Rotation:
                    if (transformData is double)
                    {
                        mat.SetToIdentity();
                        float rotX = markObj.BoundingRectangle.Center.X;
                        float rotY = markObj.BoundingRectangle.Center.Y;
                        mat.ModifyMatrix(1, 1, -rotX, -rotY, 0);
                        if ((double)transformData != 0.0)
                        {
                            newMat.SetToIdentity();
                            newMat.ModifyMatrix(1.0, 1.0, 0.0, 0.0, (double)transformData);
                            mat *= newMat;
                        }
                        newMat.SetToIdentity();
                        newMat.ModifyMatrix(1, 1, rotX, rotY, 0);
                        mat *= newMat;

                        rotation = (double)transformData;
                        localTransformType = TransformMode.Rotation;
                    }
                    break;
                // The object is shrunk only when one of its sides reaches MaxFieldSize. An object
                // smaller than the field on both axes is left unchanged; nothing is ever enlarged.
                case TransformMode.ZoomToFit:
                    if (markObj.BoundingRectangle.Width < MaxFieldSize.Width &&
                        markObj.BoundingRectangle.Height < MaxFieldSize.Height)
                        return;
                    double xRescale = 1.0;
                    double yRescale = 1.0;
                    // Both factors come from the longer side, which keeps the aspect ratio. The
                    // 1.0001 factor leaves the result just inside the field. Example: a width of
                    // 200 against a field width of 100 gives 100 / 200.02 ≈ 0.49995.
                    if (markObj.BoundingRectangle.Width > markObj.BoundingRectangle.Height)
                    {
                        xRescale = MaxFieldSize.Width / (markObj.BoundingRectangle.Width * 1.0001f);
                        yRescale = xRescale;
                    }
                    else
                    {
                        yRescale = MaxFieldSize.Height / (markObj.BoundingRectangle.Height * 1.0001f);
                        xRescale = yRescale;
                    }
                    if (xRescale == 1.0 && yRescale == 1.0)
                        return;
                    mat.SetToIdentity();
                    float rotRX = markObj.BoundingRectangle.Center.X;
                    float rotRY = markObj.BoundingRectangle.Center.Y;
                    mat.ModifyMatrix(1, 1, -rotRX, -rotRY, 0);
                    if (rotation != 0.0)
                    {
                        newMat.SetToIdentity();
                        newMat.ModifyMatrix(1.0, 1.0, 0.0, 0.0, -rotation);
                        mat *= newMat;
                    }
                    newMat.SetToIdentity();
                    newMat.ModifyMatrix(xRescale, yRescale, 0, 0, 0);
                    mat *= newMat;
                    if (rotation != 0.0)
                    {
                        newMat.SetToIdentity();
                        newMat.ModifyMatrix(1.0, 1.0, 0.0, 0.0, rotation);
                        mat *= newMat;
                    }
                    newMat.SetToIdentity();
                    newMat.ModifyMatrix(1, 1, rotRX, rotRY, 0);
                    mat *= newMat;
                    localTransformType = TransformMode.Zoom;
                    break;
                // Redundant and unlisted modes return before the library call, so the object and
                // its cached vectors stay as they are.
                case TransformMode.Redundant:
                    return;
                default:
                    return;
            }
            // The library applies the matrix to its own copy of the object. The reads below then
            // copy the new geometry back, so the mark's local vectors match the library again.
            LECLibrary.Instance.TransformLECObject(this, markObj, mat, localTransformType);

            // get the modified values and apply them
            float[] xVector = null;
            float[] yVector = null;
            byte[] pixels = null;
            Size size = new Size();
            // Outline vectors are always refreshed. The second refresh depends on the type:
            // bitmaps take their pixel buffer and size, and all other marks take fill vectors. The
            // same xVector and yVector references are reused for that fill read.
            LECLibrary.Instance.GetLECObjectVectors(this, markObj,
                VectorlistType.Outline, ref xVector, ref yVector);
            markObj.SetVectors(VectorlistType.Outline, ref xVector, ref yVector);
            if (markObj is LECBitmap)
            {
                LECLibrary.Instance.GetLECObjectPixels(this, markObj, ref pixels, ref size);
                markObj.SetPixels(ref pixels, size);
            }
            else
            {
                LECLibrary.Instance.GetLECObjectVectors(this, markObj,
                    VectorlistType.Fill, ref xVector, ref yVector);
                markObj.SetVectors(VectorlistType.Fill, ref xVector, ref yVector);
            }
        }

        /// <summary>
        /// Wraps TransformObject with undo support and a handle redraw. Pass suppressSnapshot =
        /// true when another step will record the undo state, so one user action does not leave two
        /// snapshots.
        /// </summary>
        private void TransformObjectWithTool(LECMark markObj, TransformMode transformType, object transformData, bool suppressSnapshot)
        {
            if (IsUserControl) return;
            if (transformType == TransformMode.Invalid)
                return;

            // local transforms
            TransformObject(markObj, transformType, transformData);

            // undo/redo state
            if (suppressSnapshot == false)
            {
                // The undo/redo state is derived from the requested transformType, not from the
                // kind TransformObject passed to the library.
                LECLibrary.Instance.SetJobProps(this, LECLibrary.Instance.ConvertToUndoRedoState(transformType));
            }

            // redisplay all of the handles
            PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
        }

        /// <summary>
        /// Compute a new node list from the mouse position in world
        /// units
        /// </summary>
        private void TransformGroupWithMouse(TransformMode type, object transformData)
        {
            // Invalid returns before any selected object is touched, and TrackMouseTransforms is
            // not called.
            if (type == TransformMode.Invalid)
                return;

            LECMark markObj = null;
            WLMatrix mat = new WLMatrix();
            WLMatrix matNew = new WLMatrix();

            // transform each object
            bool singleObj = (SelectedMarkableObjectCount == 1);
            // compute constraint rects
            BoundingRectF originalBR = SelectedObjectsBoundingRectangle;

            // Selected items that are not marks are skipped. Every mark is transformed by
            // TransformObjectOutline on its local outline, without going through LECLibrary.
            foreach (LECBase obj in selectedObjectList)
            {
                if (!(obj is LECMark))
                    continue;

                markObj = (obj as LECMark);

                // The line weight, density, speed and jump-speed modes make no geometric change
                // here.
                switch (type)
                {
                    case TransformMode.LineWeight:
                        break;
                    case TransformMode.LineDensity:
                        break;
                    case TransformMode.LineSpeed:
                        break;
                    case TransformMode.LineJumpSpeed:
                        break;
                    // A PointD is read as a world-space offset and applied to every selected mark
                    // in the same way.
                    case TransformMode.Translation:
                        if (transformData is PointD)
                        {
                            mat.SetToIdentity();
                            mat.ModifyMatrix(1.0, 1.0, ((PointD)transformData).X, ((PointD)transformData).Y, 0.0);
                            markObj.TransformObjectOutline(ref mat);
                        }
                        break;
                    case TransformMode.ScalingNorth:
                    case TransformMode.ScalingWest:
                    case TransformMode.ScalingSouth:
                    case TransformMode.ScalingEast:
                    case TransformMode.ScalingNorthEast:
                    case TransformMode.ScalingNorthWest:
                    case TransformMode.ScalingSouthWest:
                    case TransformMode.ScalingSouthEast:
                        // Every mark is scaled against originalBR, the selection's bounding
                        // rectangle taken before the loop. The selection therefore scales as one
                        // unit, and the rectangle does not shift as marks change.
                        if (transformData is PointD)
                        {
                            BuildTransformMatrix(originalBR, singleObj, markObj, ref mat, type);
                            // transform the node list by the accumulated matrix
                            markObj.TransformObjectOutline(ref mat);
                        }
                        break;
                    // Each mark turns about its own bounding centre. Undoing ObjectRotation and
                    // then applying the angle makes the net turn the angle minus the current
                    // rotation. Example: an object at 30 with a value of 45 turns by 15.
                    case TransformMode.Rotation:
                        if (transformData is double)
                        {
                            mat.SetToIdentity();

                            float rotX = markObj.BoundingRectangle.Center.X;
                            float rotY = markObj.BoundingRectangle.Center.Y;
                            mat.ModifyMatrix(1, 1, -rotX, -rotY, 0);
                            double rotation = markObj.ObjectRotation;
                            if (rotation != 0.0)
                            {
                                matNew.SetToIdentity();
                                matNew.ModifyMatrix(1.0, 1.0, 0.0, 0.0, -rotation);
                                mat *= matNew;
                            }
                            if ((double)transformData != 0.0)
                            {
                                matNew.SetToIdentity();
                                matNew.ModifyMatrix(1.0, 1.0, 0.0, 0.0, (double)transformData);
                                mat *= matNew;
                            }
                            matNew.SetToIdentity();
                            matNew.ModifyMatrix(1, 1, rotX, rotY, 0);
                            mat *= matNew;

                            // transform the node list by the accumulated matrix
                            markObj.TransformObjectOutline(ref mat);
                        }
                        break;
                }
            }
            // TrackMouseTransforms receives the matrix built for the last mark in the loop. If no
            // selected item is a mark, it receives the freshly constructed matrix.
            TrackMouseTransforms(ref mat);
        }
        /// <summary>
        /// Node editing acts on the single target from GetNodeEditTarget. With no target, this
        /// helper and the three that follow do nothing.
        /// </summary>
        void OffsetNodesWithMouse(PointD worldOffset)
        {
            LECMark lobj = GetNodeEditTarget();
            if (lobj == null) return;
            lobj.OffsetNodes(worldOffset);
        }
        void SlideNodesWithMouse(PointD worldOffset)
        {
            LECMark lobj = GetNodeEditTarget();
            if (lobj == null) return;
            // Unlike OffsetNodes, sliding also receives the world-to-screen matrix.
            lobj.SlideNodes(worldOffset, convertWorldToScreenMatrix);
        }
        /// <summary>
        /// Stash and restore are meant as a pair around a temporary node change. Both look up the
        /// node-edit target again, so they act on whatever target is current when each is called.
        /// </summary>
        private void stashPowerStateNodes()
        {
            LECMark lobj = GetNodeEditTarget();
            if (lobj == null) return;
            lobj.StashPowerStateNodes();
        }
        private void restorePowerStateNodes()
        {
            LECMark lobj = GetNodeEditTarget();
            if (lobj == null) return;
            lobj.RestorePowerStateNodes();
        }

        /// <summary>
        /// Builds a matrix transform based on an initial bounding box and a mouse position
        /// </summary>
        /// <param name="originalBR">first bounding box</param>
        /// <param name="singleObj">true if there's only one object</param>
        /// <param name="obj">the LECBase object use to base the transform on</param>
        /// <param name="mat">resulting matrix</param>
        void BuildTransformMatrix(BoundingRectF originalBR, bool singleObj, LECMark obj, ref WLMatrix mat,
            TransformMode dm)
        {
            // The matrix is built as: move to the rectangle centre, undo the rotation, move to the
            // fixed anchor, scale, move back from the anchor, redo the rotation, move back from
            // the centre. matDeltas shares only the first two steps and maps the mouse point into
            // the same unrotated frame.
            mat.SetToIdentity();
            WLMatrix matDeltas = new WLMatrix();
            matDeltas.SetToIdentity();
            WLMatrix matNew = new WLMatrix();
            matNew.SetToIdentity();

            int transformX = 0;
            int transformY = 0;
            bool wideMode = false;
            // are we in 'wide' mode (force differential)?
            bool constraintScaleOnly = (obj.GetTransformMode(dm) == TransformMode.ArbitraryTransform);
            if ((0 != (Control.ModifierKeys & Keys.Control)) || constraintScaleOnly)
            {
                switch (dm)
                {
                    case TransformMode.ScalingNorthEast:
                    case TransformMode.ScalingNorthWest:
                    case TransformMode.ScalingSouthWest:
                    case TransformMode.ScalingSouthEast:
                        wideMode = true;
                        break;
                    default:
                        break;
                }
            }

            // transform to the origin from the constraint rect
            transformX -= (int)originalBR.Center.X;
            // Centre coordinates are cut to whole units by the int cast. Example: a centre X of
            // 10.7 gives an offset of -10. The same cut values are used when moving back at the
            // end.
            transformY -= (int)originalBR.Center.Y;
            mat.SetMatrix(1, 0, 0, 1, transformX, transformY);
            matDeltas.SetMatrix(1, 0, 0, 1, transformX, transformY);

            PointD     transformedMousePos = this.worldMousePoint;

            // apply any rotation to the matrix (single object only)
            double rotation = obj.ObjectRotation;
            if (rotation != 0.0)
            {
                // Undoing rotation is done only for a single non-bitmap selection. A group, or a
                // bitmap, is scaled along the world axes.
                if (singleObj && !(obj is LECBitmap)) // not valid for bitmaps
                {
                    matNew.SetToIdentity();
                    matNew.ModifyMatrix(1, 1, 0, 0, -rotation);
                    mat *= matNew;
                    matDeltas *= matNew;
                }
            }
            matNew.SetToIdentity();
            // matDeltas is moved back by the centre offset after the unrotation. The mouse point
            // therefore stays in world coordinates and can be compared with the edges of
            // originalBR.
            matNew.ModifyMatrix(1, 1, -transformX, -transformY, 0);
            matDeltas *= matNew;
            // transform the mouse position too
            transformedMousePos = matDeltas.ApplyTransform(this.worldMousePoint);
            TransformMode tm = dm;
            // mod tm to scaling if wideMode
            if (wideMode)
                tm = TransformMode.Zoom;

            // This shift moves the edge or corner that stays fixed during the drag to the origin,
            // so scaling leaves it in place. Zoom, ArbitraryTransform and wide mode use no shift,
            // so they scale about the centre.
            switch (tm)
            {
                case TransformMode.Zoom:
                case TransformMode.ArbitraryTransform:
                    transformX = 0;
                    transformY = 0;
                    break;

                case TransformMode.ScalingNorthEast:
                    transformX = -(int)(originalBR.Width / 2.0);
                    transformY = -(int)(originalBR.Height / 2.0);
                    break;
                case TransformMode.ScalingNorth:
                    transformX = -(int)(originalBR.Width / 2.0);
                    transformY = 0;
                    break;
                case TransformMode.ScalingNorthWest:
                    transformX = -(int)(originalBR.Width / 2.0);
                    transformY = (int)(originalBR.Height / 2.0);
                    break;
                case TransformMode.ScalingWest:
                    transformX = 0;
                    transformY = (int)(originalBR.Height / 2.0);
                    break;
                case TransformMode.ScalingSouthWest:
                    transformX = (int)(originalBR.Width / 2.0);
                    transformY = (int)(originalBR.Height / 2.0);
                    break;
                case TransformMode.ScalingSouth:
                    transformX = (int)(originalBR.Width / 2.0);
                    transformY = 0;
                    break;
                case TransformMode.ScalingSouthEast:
                    transformX = (int)(originalBR.Width / 2.0);
                    transformY = -(int)(originalBR.Height / 2.0);
                    break;
                case TransformMode.ScalingEast:
                    transformX = 0;
                    transformY = -(int)(originalBR.Height / 2.0);
                    break;
            }
            matNew.SetToIdentity();
            matNew.ModifyMatrix(1, 1, transformX, transformY, 0);
            mat *= matNew;

            // apply the scale value: the location of the transform 
            double scaleX = 1;
            double scaleY = 1;
            // Each factor is the mouse's distance from the fixed edge divided by the original
            // size. Example with ScalingSouthEast, Left 0, Width 100, Top 0, Height 50 and the
            // mouse at (150, -25): scaleX = 150 / 100 = 1.5 and scaleY = 25 / 50 = 0.5.
            switch (dm)
            {
                case TransformMode.ScalingNorthEast:
                    scaleX = (-(transformedMousePos.X - originalBR.Right)) / originalBR.Width;
                    scaleY = (transformedMousePos.Y - originalBR.Top) / originalBR.Height;
                    break;
                case TransformMode.ScalingNorth:
                    scaleX = (-(transformedMousePos.X - originalBR.Right)) / originalBR.Width;
                    scaleY = 1.0;
                    break;
                case TransformMode.ScalingNorthWest:
                    scaleX = (-(transformedMousePos.X - originalBR.Right)) / originalBR.Width;
                    scaleY = (transformedMousePos.Y - originalBR.Bottom) / originalBR.Height;
                    break;
                case TransformMode.ScalingWest:
                    scaleX = 1.0;
                    scaleY = (transformedMousePos.Y - originalBR.Bottom) / originalBR.Height;
                    break;
                case TransformMode.ScalingSouthWest:
                    scaleX = (transformedMousePos.X - originalBR.Left) / originalBR.Width;
                    scaleY = (transformedMousePos.Y - originalBR.Bottom) / originalBR.Height;
                    break;
                case TransformMode.ScalingSouth:
                    scaleX = (transformedMousePos.X - originalBR.Left) / originalBR.Width;
                    scaleY = 1.0;
                    break;
                case TransformMode.ScalingSouthEast:
                    scaleX = (transformedMousePos.X - originalBR.Left) / originalBR.Width;
                    scaleY = (-(transformedMousePos.Y - originalBR.Top)) / originalBR.Height;
                    break;
                case TransformMode.ScalingEast:
                    scaleX = 1.0;
                    scaleY = (-(transformedMousePos.Y - originalBR.Top)) / originalBR.Height;
                    break;
            }
            // Absolute values keep the factors positive, so dragging past the fixed edge gives a
            // positive factor rather than a mirrored object.
            scaleX = Math.Abs(scaleX);
            scaleY = Math.Abs(scaleY);

            // Preserve Aspect Ratio unless <Shift> is held

            switch (dm)
            {
                case TransformMode.ScalingNorthEast:
                case TransformMode.ScalingNorthWest:
                case TransformMode.ScalingSouthWest:
                case TransformMode.ScalingSouthEast:
                case TransformMode.ArbitraryTransform:
                    // Without Shift, corner handles copy the larger factor to both axes. In the
                    // example above, both factors become 1.5. Edge handles keep their separate
                    // factors.
                    if ((0 == (Control.ModifierKeys & Keys.Shift)))
                    {
                        if (scaleX > scaleY)
                            scaleY = scaleX;
                        else
                            scaleX = scaleY;
                    }

                    break;
            }

            // A zero factor would make the matrix singular, so in that case the scale step is
            // skipped and the matrix holds only the moves and rotations.
            if (scaleX != 0 && scaleY != 0)
            { // a 0 would result in a matrix with a determinant of 0
                matNew.SetToIdentity();
                matNew.ModifyMatrix(scaleX, scaleY, 0, 0, 0);
                mat *= matNew;
            }

            // reset any transform
            tm = dm;
            if (wideMode)
                tm = TransformMode.Zoom;
            // This undoes the earlier anchor shift: each case here is the negation of the matching
            // earlier case.
            switch (tm)
            {
                case TransformMode.Zoom:
                case TransformMode.ArbitraryTransform:
                    transformX = 0;
                    transformY = 0;
                    break;

                case TransformMode.ScalingNorthEast:
                    transformX = (int)(originalBR.Width / 2.0);
                    transformY = (int)(originalBR.Height / 2.0);
                    break;
                case TransformMode.ScalingNorth:
                    transformX = (int)(originalBR.Width / 2.0);
                    transformY = 0;
                    break;
                case TransformMode.ScalingNorthWest:
                    transformX = (int)(originalBR.Width / 2.0);
                    transformY = -(int)(originalBR.Height / 2.0);
                    break;
                case TransformMode.ScalingWest:
                    transformX = 0;
                    transformY = -(int)(originalBR.Height / 2.0);
                    break;
                case TransformMode.ScalingSouthWest:
                    transformX = -(int)(originalBR.Width / 2.0);
                    transformY = -(int)(originalBR.Height / 2.0);
                    break;
                case TransformMode.ScalingSouth:
                    transformX = -(int)(originalBR.Width / 2.0);
                    transformY = 0;
                    break;
                case TransformMode.ScalingSouthEast:
                    transformX = -(int)(originalBR.Width / 2.0);
                    transformY = (int)(originalBR.Height / 2.0);
                    break;
                case TransformMode.ScalingEast:
                    transformX = 0;
                    transformY = (int)(originalBR.Height / 2.0);
                    break;

            }
            matNew.SetToIdentity();
            matNew.ModifyMatrix(1, 1, transformX, transformY, 0);
            mat *= matNew;

            // undo object rotation if we were asked to
            if (rotation != 0.0)
            {
                if (singleObj && !(obj is LECBitmap)) // not valid for bitmaps
                {
                    matNew.SetToIdentity();
                    matNew.ModifyMatrix(1, 1, 0, 0, rotation);
                    mat *= matNew;
                }
            }

            // transform back to world origin
            transformX = (int)originalBR.Center.X;
            transformY = (int)originalBR.Center.Y;
            matNew.ModifyMatrix(1, 1, transformX, transformY, 0);
            mat *= matNew;
        }
        /// <summary>
        /// Reports whether a mode is one of the eight handle scalings, Zoom or ArbitraryTransform.
        /// Every other mode returns false.
        /// </summary>
        bool TransformIsMouseScaling(TransformMode mode)
        {
            switch (mode)
            {
                case TransformMode.ScalingNorth:
                case TransformMode.ScalingWest:
                case TransformMode.ScalingSouth:
                case TransformMode.ScalingEast:
                case TransformMode.ScalingNorthEast:
                case TransformMode.ScalingNorthWest:
                case TransformMode.ScalingSouthWest:
                case TransformMode.ScalingSouthEast:
                case TransformMode.Zoom:
                case TransformMode.ArbitraryTransform:
                    return true;
            }
            return false;
        }

        // Returns accumulated mark, jump, and delay time for either all objects in the job or
        // only the selected objects.
        internal void GetExecutionTime(bool allObjects, ref double delays, ref double jumps, ref double marks)
        {
            // The outputs are zeroed first, so callers always get defined totals, including for
            // the product codes listed below, which return before any summing.
            delays = 0.0;
            jumps = 0.0;
            marks = 0.0;
            //We suppress displaying the run time.
            switch (LECLibrary.ProductCode)
            {
                case WinLaseProductCode.WinLase12:
                case WinLaseProductCode.WinLase27:
                case WinLaseProductCode.WinLase50:
                case WinLaseProductCode.WinLase56:
                case WinLaseProductCode.WinLase57:
                case WinLaseProductCode.WinLase59:
                case WinLaseProductCode.WinLase60:
                    return;
            }
            // Totals are plain sums of each object's stored DelayTime, JumpTime and MarkTime. No
            // item is skipped, even one that is not a mark or is on a layer that is not markable.
            if (allObjects)
            {
                foreach (LECBase obj in ObjectList)
                {
                    delays += obj.DelayTime;
                    jumps += obj.JumpTime;
                    marks += obj.MarkTime;
                }
            }
            else
            {
                foreach (LECBase obj in selectedObjectList)
                {
                    delays += obj.DelayTime;
                    jumps += obj.JumpTime;
                    marks += obj.MarkTime;
                }
            }
        }
        // Allows the UI to arm or disarm execution.
        public void UIExecutionArmed(bool armed)
        {
            //ignore all
            if (IsUserControl) return;
            // Arming is passed to the library unchanged, except for user-control instances, which
            // return before the call.
            LECLibrary.Instance.UIExecutionArmed(this, armed);
        }
        // ENTIRE JOB. GIGO.
        public LECResponse ExecuteAll(bool maskIO, bool repeat, bool cacheList, BaseDetectedDevice targetDevice)
        {
            // User-control instances report NONEXECUTABLE without building a list.
            if (IsUserControl) return LECResponse.NONEXECUTABLE;
            //filter out stuff we're not going to execute
            List<LECBase> executableObjects = new List<LECBase>();
            LECMark mark = null;
            // The out-of-bounds list is fetched once and matched by ObjectName, so any object
            // whose name is on it is dropped.
            List<string> oobObjects = ObjectOutOfBoundsList;
            foreach (LECBase obj in ObjectList)
            {
                // Only objects on markable layers are kept. Non-mark objects on those layers are
                // added without the further checks.
                if (obj.CurrentLayer.Markable)
                {
                    if (obj is LECMark)
                    {
                        mark = obj as LECMark;
                        // GetMarkedBoundary is called on every mark on a markable layer before the
                        // exclusion test, including marks that are then dropped.
                        mark.GetMarkedBoundary();
                        // A mark with both MarkOutline and MarkFill off has nothing to mark, so it
                        // is skipped just like an out-of-bounds mark.
                        if (oobObjects.Contains(obj.ObjectName) || (!mark.MarkOutline && !mark.MarkFill))
                            continue;
                    }
                    executableObjects.Add(obj);
                }
            }
            // An empty filtered list returns NOTHING_TO_BE_MARKED rather than calling the library
            // with an empty array.
            if (executableObjects.Count == 0) return LECResponse.NOTHING_TO_BE_MARKED;
            return LECLibrary.Instance.ExecuteLECObjects(targetDevice, this, executableObjects.ToArray(),
                maskIO, repeat);
        }
    }
}

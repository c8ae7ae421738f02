namespace CalriNo.MarkerLib.NET
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    using CalriNo.LocalizedStrings;
    using LECDefinitions;
    using LECCommonLib;

    public sealed partial class LECJob : GlobalizedObject, IDisposable
    {
        /// <summary>This defines the type of drawing mehtod we will use for a specific world vectors display
        /// object.
        /// None - the default, normal way:  just a vector view.
        /// TransformScale - actively transforming the size of the object - optimize by just drawing the objects bounding rectangle.
        /// TransformOther - actively transforming the hatch and/or rotation of the object - optimize by just drawing the objects bounding rectangle.
        /// ScreenGroup - we have a selected screen group and we are dragging it around - just draw its bounds rectangle.
        /// ObjectGroup - we have a selected object group and we are dragging it around - just draw its bounds rectangle.
        /// </summary>
        internal enum SpecialDrawing
        {
            /// <summary>The default - normal functioning.</summary>
            None = 0,
            /// <summary>We're scaling an LECMark object.</summary>
            TransformScale,
            /// <summary>We're transforming something with the LECMark object other than a scale.</summary>
            TransformOther,
            /// <summary>We're simply showing a selected screen group being moved.</summary>
            ScreenGroup,
            /// <summary>We're simply showing a selected object group being moved.</summary>
            ObjectGroup,
            /// <summary>We're showing a non-connected group - that we dragged to a place outside the job region.</summary>
            Orphan,
            /// <summary>We're editing the nodes of an object.</summary>
            NodeEdit,
            /// <summary>We're duplicating the object(s) withing their grid parent.</summary>
            ArrayCell
        }

        #region Public -functions
        /// <summary>
        /// Execute a group of objects and sends the group down to the marker
        /// </summary>
        /// <param name="maskIO">True if the Digital output for Mask is to be on</param>
        /// <param name="repeat">True if we are doing a repeat mark, i.e. there was only one canned /PC.
        ///   Scales as single lines and constructs the cache list appropriately.</param>
        /// <param name="cacheList">True if we are to cache the current list (must supply repeat etc.)</param>
        /// <param name="targetDevice">The scan head to send the job to.</param>
        /// <returns>The outcome.</returns>
        public LECResponse ExecuteGroup(bool maskIO, bool repeat, bool cacheList, BaseDetectedDevice targetDevice)
        {
            // Every public entry point here returns NotAvailable (or does nothing) when the job is
            // hosted as a user control, so no marker, preview or undo call is made from that mode.
            if (this.IsUserControl == true)
                return LECResponse.NotAvailable;

            List<LECBase> executedList = new List<LECBase>();
            LECMark markObj = null;
            // Read once before the loop; an object whose name is in this list is skipped, so it is
            // never sent to the scanner even if its layer is markable.
            List<string> outOfBoundsList = this.SelectedObjectOutOfBoundsList;

            // we'll create a new list from the selected object list if the particular layer we're marking on
            // (with its setting) says we should mark.
            foreach (LECBase theObject in this.selectedObjectList)
            {
                // Objects on a layer that is not markable are never sent, whatever their own
                // outline and fill settings say.
                if (theObject.CurrentLayer.Markable == true)
                {
                    // we'll check the outline/fill of .wlm objects (they're of type LECMark -no subobjects yet).
                    if (theObject is LECMark)
                    {
                        // Only LECMark objects get the bounds, out-of-bounds and outline/fill
                        // checks; any other markable object is added as it is.
                        markObj = theObject as LECMark;

                        // we've got to get the bounds first so that the outline properties are updated to the mark flags.
                        markObj.GetMarkedBoundary();

                        // we're out if the object is marked to be out of bounds, or it wouldn't have something to mark
                        if (outOfBoundsList.Contains(theObject.ObjectName) || (markObj.MarkOutline == false && markObj.MarkFill == false))
                            continue;
                    }
                    // Order is kept: objects reach the marker in the same order as the selected
                    // object list.
                    executedList.Add(theObject);
                }
            }

            // we're done if there's nothing to send to the scanner.
            if (executedList.Count == 0)
            {
                // An empty list is reported as NoMarkableObj and nothing is sent. This covers no
                // selection, only unmarkable layers, or every mark filtered out.
                return LECResponse.NoMarkableObj;
            }

            // maskIO and repeat are passed on to the marker, but cacheList is not used in this
            // method.
            return LECLibrary.Instance.ExecuteLECObjects(targetDevice, this, executedList.ToArray(), maskIO, repeat);
        }
        /// <summary>
        /// Abort a job
        /// </summary>
        /// <returns>The result of the job abort</returns>
        public LECResponse AbortJob()
        {
            // Aborting is left entirely to the library singleton; this job only gates the call.
            if (this.IsUserControl == true)
                return LECResponse.NotAvailable;

            return LECLibrary.Instance.AbortJob();
        }
        /// <summary>
        /// Starts a preview by sending a speed and a PreviewMode to the marker.
        /// </summary>
        /// <param name="targetDevice">The target scan head to whom the preview will execute.</param>
        /// <param name="speed">The preview speed.</param>
        /// <param name="objectsToPreview">The LEC objects to preview.</param>
        /// <param name="shape">The preview mode shape.</param>
        /// <returns>The result of marker's execution.</returns>
        public LECResponse ExecutePreview(BaseDetectedDevice targetDevice, int speed, MarkExecution.PreviewObjects objectsToPreview, PreviewMode shape)
        {
            if (this.IsUserControl == true)
                return LECResponse.NotAvailable;

            // Unlike ExecuteGroup, the preview list does no bounds or outline/fill filtering;
            // layer markability is the only test.
            List<LECBase> previewObjList = new List<LECBase>();

            // Defaults to the selection. Only PreviewObjects.All switches to the whole object
            // list.
            List<LECBase> IterationList = this.selectedObjectList;

            // we'll create a new list from the selected object list if the particular layer
            // (with its setting) says we should mark.
            if (objectsToPreview == MarkExecution.PreviewObjects.All)
                IterationList = this.objectList;
            // Layer markability is checked again here because both source lists can hold objects
            // on unmarkable layers.
            foreach (LECBase theObject in IterationList)
            {
                if (theObject.CurrentLayer.Markable == true)
                {
                    previewObjList.Add(theObject);
                }
            }
            // The speed and shape are passed through unchanged; no range check is done here.
            return LECLibrary.Instance.ExecuteLECObjectPreview(targetDevice, speed, shape, this, previewObjList.ToArray());
        }
        /// <summary>
        /// Transforms an open preview, as in raising it off the part.
        /// </summary>
        /// <param name="speed">new speed.</param>
        /// <param name="mode">mode as in Horizontal, Vertical, etc.</param>
        /// <param name="matrix">Transformation matrix.</param>
        /// <returns>The result of the preview transfrom</returns>
        public LECResponse TransformPreview(int speed, PreviewMode mode, WLMatrix matrix)
        {
            // Acts on the preview already running on the marker; this job's object lists are not
            // used.
            if (this.IsUserControl == true)
                return LECResponse.NotAvailable;

            return LECLibrary.Instance.TransformPreview(speed, mode, matrix);
        }
        /// <summary>
        /// Gets the matrix used to transform the preview.
        /// </summary>
        /// <param name="matrix">Transformation matrix populated here.</param>
        /// <returns>The return value of the call</returns>
        public LECResponse GetPreviewTransform(ref WLMatrix matrix)
        {
            // matrix is filled by the library. When the job is a user control it is left as the
            // caller passed it.
            if (this.IsUserControl == true)
                return LECResponse.NotAvailable;

            return LECLibrary.Instance.GetPreviewTransform(ref matrix);
        }
        /// <summary>
        /// Stops the preview that is currently executing.
        /// </summary>
        /// <returns>The result of the preview abort.</returns>
        public LECResponse AbortPreview()
        {
            // Stops whichever preview the library is running; no device argument is needed.
            if (this.IsUserControl == true)
                return LECResponse.NotAvailable;

            return LECLibrary.Instance.AbortPreview();
        }
        /// <summary>
        /// Undoes or redoes the last job change, then restores the selection state and mouse mode.
        /// </summary>
        public void Undo_Redo(LECJobEventType t)
        {
            // Undo and redo are ignored for a user-control job, and the cursor and selection are
            // left unchanged.
            if (IsUserControl == true)
                return;

            // The wait cursor is shown only while the library call runs. It is not reset in a
            // finally block, so an exception from Undo or Redo would leave it showing.
            Cursor.Current = Cursors.WaitCursor;
            // Any event type other than OnJobUndo or OnJobRedo changes no data, but the selection
            // reset and mouse-mode event below still run.
            if (t == LECJobEventType.OnJobUndo)
            {
                LECLibrary.Instance.Undo(this);
            }
            else if (t == LECJobEventType.OnJobRedo)
            {
                LECLibrary.Instance.Redo(this);
            }
            Cursor.Current = Cursors.Default;
            // After the restore, the old selection may point at objects that were replaced, so
            // handles, selected objects and nodes are all cleared before the mode event is raised.
            grabHandles.handleState = GrabHandles.GrabHandleState.Off;
            ClearSelectedObjects(false);
            ClearSelectedNodes();
            // The current mouse mode is reported again so listeners can match the restored job:
            // node edit, inflection edit, or the arrow mode for anything else.
            if (mousePointerMode == MouseMode.NodeEdit)
            {
                LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnNodeEditMouseMode, new LECJob[] { this }, null));
            }
            else if (mousePointerMode == MouseMode.InflectionEdit)
            {
                LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnInflectionEditMouseMode, new LECJob[] { this }, null));
            }
            else
            {
                LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnArrowMouseMode, new LECJob[] { this }, null));
            }
            // The selection is rebuilt from the list only after the events, and then the mouse
            // mode is set again so nodes are redrawn.
            SynchronizeSelectedObjectsWithSelectedObjectList();
            SetMousePointerMode(mousePointerMode, false); // this needed to show nodes again.
            // Done last so the screen matrices match the restored objects before the next paint.
            UpdateDrawingMatrices();
        }
        #endregion

        #region Internal -implementations
        /// <summary>
        /// Only LECMark objects are transformed. A null object, or any other type, is ignored and
        /// leaves Dirty and events unchanged.
        /// </summary>
        internal void OnObjectApplyTransform(object sender, LECTransformEventArgs e)
        {
            // A null object does nothing: no invalidation and no Dirty flag.
            if (e.obj == null)
            {
                return;
            }
            if (e.obj is LECMark)
            {
                // <tag 42>
                // For when we change the scale of an object and move it at the same time
                // we invalidate the region the whole selected clipping rectangle area
                // anytime the object we transformed belongs to the selected object group.
                // This forces the objects (if they overlap with the handles) to be reRendered.
                // We do this for all transforms except the NodeEdit - which doesn't allow selected
                // object transformations.
                if (grabHandles.handleState == GrabHandles.GrabHandleState.On)
                {
                    // The invalidate happens before the transform so the old handle area is
                    // redrawn.
                    drawingControl.Invalidate( SelectedObjectsClipRectangleWithHandles, false);
                }
                // The region where the drag started is converted to screen space so the object's
                // old position gets erased.
                System.Drawing.Rectangle previousObjectRegion = new Rectangle();
                // The conversion uses the current world-to-screen matrix. If that matrix changes
                // between drag start and here, the erased area moves with it.
                drawingutils.WorldRectToScreenRect(convertWorldToScreenMatrix, WorldStartDragClipRectangle, ref previousObjectRegion);
                // An empty rectangle is skipped, so nothing is invalidated when there was no drag
                // start region.
                if (!previousObjectRegion.IsEmpty)
                {
                    // A 4-pixel margin on each side covers the pen width and anti-aliasing at the
                    // edge. For example, a 100x50 area becomes 108x58 with its origin moved by
                    // (-4,-4).
                    previousObjectRegion.Inflate(4, 4);
                    this.drawingControl.Invalidate(previousObjectRegion, false);
                }
                // </tag>
                TransformObjectWithTool(e.obj as LECMark, e.type, e.transformData, e.suppressSnapshot);

                // <tag 42>
                // Force the selection to be invalidated to redraw the handles and center cross.
                // Although this may seem overkill to do this here since we are going to call update at
                // the end of this method we need to do this because we need to make sure that we
                // eliminate all paint bit masks in the clipping rectangle before we actually update,
                // relaling on the underlying painting engine to tell us what's an isn't in there after
                // an Invalidate/Update combination is really overkill.
                drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
                // </tag>
                Dirty = true;
                // The event is raised after Dirty is set, so handlers already see the job as
                // modified.
                LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectTransform, new LECBase[] { e.obj as LECBase }, this));
            }
        }
        #endregion


    }

    /// <summary>
    /// Chooses the import and export filter for a file by its extension or format, and runs the
    /// polyline optimizers.
    /// </summary>
    public static class filtermanager
    {

        #region private static variables

        /// <summary>
        /// Shared static state; any access from more than one thread would share this list.
        /// </summary>
        private static List<float[]> vectorListArray = new List<float[]>();

        #endregion

        #region public static variables

        public static string unusedString = String.Empty;

        #endregion

        #region internal-static -methods

        /// <summary>
        /// Returns the file format version and measurement unit implied by the file corresponding to the
        /// file name passed.
        /// </summary>
        /// <param name="fileName">The name of the file in question.'</param>
        /// <param name="libraryVersion">The version of the library used to create it.</param>
        /// <param name="fileVersion">File version.</param>
        /// <param name="measurementUnits">The nominal files measurement units.</param>
        /// <param name="errorString">Any error description may be returned here - if the function returns an error.</param>
        /// <returns>Returns the positive or negative result of the call.</returns>
        internal static LECResponse GetFileFormat(string fileName,
            out string libraryVersion,
            out GraphicFileFormat fileVersion,
            out FileMeasurementUnits measurementUnits,
            out string errorString)
        {
            // initialize to unknown.
            fileVersion = GraphicFileFormat.Unknown;
            // The out values are set to Unknown first, so every early return leaves them defined.
            measurementUnits = FileMeasurementUnits.Unknown;

            // nothing to return...
            libraryVersion = String.Empty;

            // check file existence...
            if (!File.Exists(fileName))
            {
                // A missing file is checked before the extension, so it always gives
                // FilterFileMissing whatever its type.
                errorString = LocStr.GetLocStr(3450/*The input file could not be found.*/);
                return LECResponse.FilterFileMissing;
            }

            // get the file extension
            string extens = Path.GetExtension(fileName).ToLower();
            // Extension checks use the lowercased form, so ".PNG" and ".png" are treated the same.
            if (LECLibrary.Instance.OkToImport(extens) == false)
            {
                // on error just return
                errorString = String.Empty; // Not an error!
                // A disabled type returns NotDefined with an empty error string, so callers should
                // not show it as a failure.
                return LECResponse.NotDefined;
            }

            LECResponse response;

            switch (extens)
            {
                // Raster types go to a new BitmapFilter. This overload does not set
                // libraryVersion, so it stays empty.
                case ".bmp":
                case ".gif":
                case ".jpg":
                case ".png":
                case ".tif":
                    // A new filter instance is used for this version query, but ImportFile uses
                    // BitmapFilter.Instance.
                    BitmapFilter bmpFiltInstance = new BitmapFilter();
                    response = bmpFiltInstance.GetVersion(fileName, out fileVersion, out measurementUnits);
                    if (response != LECResponse.Success)
                    {
                        // If we're not able to get to it.
                        errorString = bmpFiltInstance.LastError;
                        return response;
                    }
                    break;

                // The DXF/DWG filter is a shared singleton, so its LastError is from the most
                // recent call on that instance.
                case ".dxf":
                case ".dwg":
                    response = DXFDWGFilter.Instance.GetVersion(fileName, out libraryVersion, out fileVersion, out measurementUnits);
                    if (response != LECResponse.Success)
                    {
                        // If we're not able to get to it.
                        errorString = DXFDWGFilter.Instance.LastError;
                        return response;
                    }
                    break;

                // AI and PDF use the same filter and also report a library version.
                case ".ai":
                case ".pdf":
                    AIFilter AIInstance = new AIFilter();
                    response = AIInstance.GetVersion(fileName, out libraryVersion, out fileVersion, out measurementUnits);
                    if (response != LECResponse.Success)
                    {
                        // If we're not able to get to it.
                        errorString = AIInstance.LastError;
                        return response;
                    }
                    break;

                case ".cdr":
                    CDRFilter CDRInstance = new CDRFilter();
                    response = CDRInstance.GetVersion(fileName, out libraryVersion, out fileVersion, out measurementUnits);
                    if (response != LECResponse.Success)
                    {
                        // If we're not able to get to it.
                        errorString = CDRInstance.LastError;
                        return response;
                    }
                    break;

                // PLT, EMF, WMF, EX2, WLO and MCL do not return a library version; it stays empty.
                case ".plt":
                    PLTFilter PLTInstance = new PLTFilter();
                    response = PLTInstance.GetVersion(fileName, out fileVersion, out measurementUnits);
                    if (response != LECResponse.Success)
                    {
                        // If we're not able to get to it.
                        errorString = PLTInstance.LastError;
                        return response;
                    }
                    break;

                case ".emf":
                    EMFFilter EMFInstance = new EMFFilter();
                    response = EMFInstance.GetVersion(fileName, out fileVersion, out measurementUnits);
                    if (response != LECResponse.Success)
                    {
                        // If we're not able to get to it.
                        errorString = EMFInstance.LastError;
                        return response;
                    }
                    break;

                // WMF goes through EMFFilter.
                case ".wmf":
                    EMFFilter WMFInstance = new EMFFilter();
                    response = WMFInstance.GetVersion(fileName, out fileVersion, out measurementUnits);
                    if (response != LECResponse.Success)
                    {
                        // If we're not able to get to it.
                        errorString = WMFInstance.LastError;
                        return response;
                    }
                    break;

                case ".ex2":
                    EX2Filter EX2Instance = new EX2Filter();
                    response = EX2Instance.GetVersion(fileName, out fileVersion, out measurementUnits);
                    if (response != LECResponse.Success)
                    {
                        // If we're not able to get to it.
                        errorString = EX2Instance.LastError;
                        return response;
                    }
                    break;

                case ".wlo":
                    WLOFilter WLOInstance = new WLOFilter();
                    response = WLOInstance.GetVersion(fileName, out fileVersion, out measurementUnits);
                    if (response != LECResponse.Success)
                    {
                        // If we're not able to get to it.
                        errorString = WLOInstance.LastError;
                        return response;
                    }
                    break;

                case ".mcl":
                    MCLFilter MCLInstance = new MCLFilter();
                    response = MCLInstance.GetVersion(fileName, out fileVersion, out measurementUnits);
                    if (response != LECResponse.Success)
                    {
                        // If we're not able to get to it.
                        errorString = MCLInstance.LastError;
                        return response;
                    }
                    break;

                // An extension can be allowed by OkToImport and still have no filter here; that
                // case gives FilterNotFound.
                default:
                    errorString = LocStr.GetLocStr(2990/*There is no filter available for this type of file.*/);
                    return LECResponse.FilterNotFound;

            }
            // errorString is set to empty on success so it is always assigned.
            errorString = String.Empty;
            return LECResponse.Success;
        }

        /// <summary>
        /// Reads a file with appropriate filter based on its extension.
        ///        Dots, vectors and hatches will be returned by nonNull reference parameters.
        /// </summary>
        /// <param name="fileName">Full file name.</param>
        /// <param name="kFactor">The kFactor of the scanner.</param>
        /// <param name="importUnits">The measurement units of the input file -if it's unknown.</param>
        /// <param name="flattening">The precision at which we flatten the input.</param>
        /// <param name="getThreeD">If the file type supports it we'll let the caller know that he'll have to deal with Z values.</param>
        /// <param name="hasDots">The file had dots.</param>
        /// <param name="hasVectors">The file had vectors.</param>
        /// <param name="newVectors">reference to store any vectors found.</param>
        /// <param name="errorString">Any error message.</param>
        /// <returns>Returns the positive or negative result of the call.</returns>
        internal static LECResponse ImportFile(string fileName,
                                         double kFactor,
                                         FileMeasurementUnits importUnits,
                                         int flattening,
                                         bool getThreeD,
            /* Out -but we need them -to initialize the argument*/ ref bool hasDots,
            /* Out -but we need them -to initialize the argument*/ ref bool hasVectors,
            /* Out -but we need them ------------------to initialize the argument*/ ref float[] newVectors,
                                         out string errorString)
        {
            // check file existence...
            if (!File.Exists(fileName))
            {
                // hasDots, hasVectors and newVectors keep the caller's values on every early
                // return, which is why they are ref and not out.
                errorString = LocStr.GetLocStr(3450/*The input file could not be found.*/);
                return LECResponse.FilterFileMissing;
            }
            // get the file extension
            string extens = Path.GetExtension(fileName).ToLower();
            // A disabled type returns NotDefined with no error text, the same as in GetFileFormat.
            if (LECLibrary.Instance.OkToImport(extens) == false) 
            {
                // on error just return
                errorString = String.Empty; // Not an error!
                return LECResponse.NotDefined;
            }

            LECResponse response;

            switch (extens)
            {
                case ".dxf":
                case ".dwg":
                    // The last ref argument of the DXF/DWG reader is not used after the call.
                    // false is passed for its fifth argument whatever getThreeD is, so getThreeD
                    // is not used by this method.
                    int unused = 0;
                    response = DXFDWGFilter.Instance.ReadFile(fileName, kFactor, importUnits, flattening, false, ref hasDots, ref hasVectors, ref unused);
                    if (response != LECResponse.Success)
                    {
                        // If we're not able to get to it.
                        errorString = DXFDWGFilter.Instance.LastError;
                        return response;
                    }
                    // The DXF/DWG reader sets hasDots and hasVectors itself; the vectors are then
                    // taken from the singleton.
                    newVectors = DXFDWGFilter.Instance.GetVectorList();
                    break;

                // Raster extensions are not listed here, so they fall to the default and give
                // FilterNotFound from this overload.
                case ".ai":
                case ".pdf":
                    AIFilter AIInstance = new AIFilter();
                    // kFactor and flattening are only passed to the DXF/DWG, AI/PDF and CDR
                    // readers; the other formats ignore them.
                    response = AIInstance.ReadFile(fileName, kFactor, flattening, ref newVectors);
                    if (response == LECResponse.Success)
                    {
                        // AI/PDF, CDR, PLT, EMF and WMF imports always report vectors only.
                        hasDots = false;
                        hasVectors = true;
                    }
                    else
                    {
                        // If we're not able to get to it.
                        errorString = AIInstance.LastError;
                        return response;
                    }

                    break;

                case ".cdr":
                    CDRFilter CDRInstance = new CDRFilter();
                    response = CDRInstance.ReadFile(fileName, kFactor, flattening, ref newVectors);
                    if (response == LECResponse.Success)
                    {
                        hasDots = false;
                        hasVectors = true;
                    }
                    else
                    {
                        // If we're not able to get to it.
                        errorString = CDRInstance.LastError;
                        return response;
                    }

                    break;

                case ".plt":
                    response = PLTFilter.Instance.ReadFile(fileName, ref newVectors);
                    if (response == LECResponse.Success)
                    {
                        hasDots = false;
                        hasVectors = true;
                    }
                    else
                    {
                        // If we're not able to get to it.
                        errorString = PLTFilter.Instance.LastError;
                        return response;
                    }

                    break;

                case ".emf":
                    response = EMFFilter.Instance.ReadFile(fileName, ref newVectors);
                    if (response == LECResponse.Success)
                    {

                        hasDots = false;
                        hasVectors = true;
                    }
                    else
                    {
                        // If we're not able to get to it.
                        errorString = EMFFilter.Instance.LastError;
                        return response;
                    }

                    break;

                // WMF is read through the EMF filter singleton.
                case ".wmf":
                    response = EMFFilter.Instance.ReadFile(fileName, ref newVectors);
                    if (response == LECResponse.Success)
                    {
                        hasDots = false;
                        hasVectors = true;
                    }
                    else
                    {
                        // If we're not able to get to it.
                        errorString = EMFFilter.Instance.LastError;
                        return response;
                    }

                    break;

                case ".ex2":
                    response = EX2Filter.Instance.ReadFile(fileName, ref newVectors);
                    if (response == LECResponse.Success)
                    {
                        // EX2 is the only format that reports dots and no vectors.
                        hasDots = true;
                        hasVectors = false;
                    }
                    else
                    {
                        // If we're not able to get to it.
                        errorString = EX2Filter.Instance.LastError;
                        return response;
                    }
                    break;

                case ".wlo":
                    // For WLO and MCL, hasDots and hasVectors keep the caller's values even on
                    // success.
                    response = WLOFilter.Instance.ReadFile(fileName, ref newVectors);
                    if (response != LECResponse.Success)
                    {
                        // If we're not able to get to it.
                        errorString = WLOFilter.Instance.LastError;
                        return response;
                    }
                    break;

                case ".mcl":
                    response = MCLFilter.Instance.ReadFile(fileName, ref newVectors);
                    if (response != LECResponse.Success)
                    {
                        // If we're not able to get to it.
                        errorString = MCLFilter.Instance.LastError;
                        return response;
                    }
                    break;

                default:
                    errorString = LocStr.GetLocStr(2990/*There is no filter available for this type of file.*/);
                    return LECResponse.FilterNotFound;
            }

            // errorString is set to empty on success so it is always assigned.
            errorString = String.Empty;
            return LECResponse.Success;
        }

        /// <summary>
        /// Reads an image file with appropriate filter based on its extension.
        /// </summary>
        /// <param name="fileName">Full file name.</param>
        /// <param name="b">Optionally null bitmap reference.</param>
        /// <param name="errorString">Any error message.</param>
        /// <returns>Returns the positive or negative result of the call.</returns>
        internal static LECResponse ImportFile(string fileName, ref Bitmap b, out string errorString)
        {
            // errorString is set at the start so every path through this overload leaves it
            // assigned.
            errorString = String.Empty;

            // check file existence...
            if (!File.Exists(fileName))
            {
                errorString = LocStr.GetLocStr(3450/*The input file could not be found.*/);
                return LECResponse.FilterFileMissing;
            }
            // get the file extension
            string extens = Path.GetExtension(fileName).ToLower();
            // A disabled type returns NotDefined with no error text, as in the vector overload.
            if (LECLibrary.Instance.OkToImport(extens) == false)
            {
                // on error just return
                errorString = String.Empty; // Not an error!
                return LECResponse.NotDefined;
            }

            LECResponse response;

            switch (extens)
            {
                case ".bmp":
                case ".gif":
                case ".jpg":
                case ".png":
                case ".tif":
                    // b may be null when it comes in; the filter fills it through the ref
                    // parameter.
                    response = BitmapFilter.Instance.ReadFile(fileName, ref b);
                    if (response != LECResponse.Success)
                    {
                        // If we're not able to get to it.
                        errorString = BitmapFilter.Instance.LastError;
                        return response;
                    }
                    else
                    {
                        // Both branches return, so nothing runs after the switch for raster files.
                        return response;
                    }
                // Vector extensions are not handled by this overload and give FilterNotFound.
                default:
                    errorString = LocStr.GetLocStr(2990/*There is no filter available for this type of file.*/);
                    return LECResponse.FilterNotFound;
            }
        }

        #endregion

        #region public-static -methods

        /// <summary>
        /// Export file with appropriate filter based on its format.
        /// </summary>
        /// <param name="fileName">Full file name.</param>
        /// <param name="fileFormat">The format of the output file.</param>
        /// <param name="exportUnits">The measurement units of the output file -used only by certain supported output file formats.</param>
        /// <param name="vectors">The vector array.</param>
        /// <param name="errorString">Any error message.</param>
        /// <returns>Returns the success or failure code of the call.</returns>
        internal static LECResponse ExportFile(string fileName,
            GraphicFileFormat fileFormat,
            FileMeasurementUnits exportUnits,
            ref float[] vectors,
            out string errorString)
        {
            // With full export disabled, only the MarkLib format may be written; any other format
            // returns NotDefined with no error text.
            if ((LECLibrary.Instance.ExportAllEnabled == false) && (fileFormat != GraphicFileFormat.MarkLib))
            {
                errorString = String.Empty; // Not an error!
                return LECResponse.NotDefined;
            }

            LECResponse response;

            switch (fileFormat)
            {
                // The MarkLib format is written by the WLO filter.
                case GraphicFileFormat.MarkLib:
                    response = WLOFilter.Instance.WriteFile(fileName, ref vectors);
                    if (response != LECResponse.Success)
                    {
                        // If we're not able to get to it.
                        errorString = WLOFilter.Instance.LastError;
                        return response;
                    }
                    break;

                // MCL is the only other format that can be exported.
                case GraphicFileFormat.MCL:
                    response = MCLFilter.Instance.WriteFile(fileName, ref vectors);
                    if (response != LECResponse.Success)
                    {
                        // If we're not able to get to it.
                        errorString = MCLFilter.Instance.LastError;
                        return response;
                    }
                    break;

                // Other formats give FilterNotFound, even when full export is enabled.
                default:
                    errorString = LocStr.GetLocStr(2990/*There is no filter available for this type of file.*/);
                    return LECResponse.FilterNotFound;
            }
            errorString = String.Empty;
            return LECResponse.Success;
        }

        /// <summary>
        /// Attempts to reconnect preview open (at least) polylines.
        /// </summary>
        /// <param name="vectors">The input vectors.</param>
        /// <param name="optimizedvectors">The output -that gets allocated - containing the optimized vectors.</param>
        /// <param name="gapDistance">The gap distance at which we compress.  This is in hundreths of mils.</param>
        /// <param name="forceClosePolylines">Force toopen polylines to be closed.</param>
        /// <returns>Always returns success.</returns>
        internal static LECResponse ReconnectPolylines(ref float[] vectors, ref float[] optimizedvectors, int gapDistance, bool forceClosePolylines)
        {
            // The gap is divided by 10 before it is passed on. For example, gapDistance 25 becomes
            // 2.5f. Integer input means only whole steps of 0.1 in the unit the reconnect logic
            // gets.
            optimizedvectors = PolyLinePen.ReconnectPolys(vectors, (float)gapDistance / (float)10, forceClosePolylines);
            return LECResponse.Success;
        }
        /// <summary>
        /// Attempts to remove any overlapping segments of polylines. This includes polylines in
        /// the same or different sets -but in the circumstance of these being identical - in the same direction.
        /// </summary>
        /// <param name="vectors">The input vectors.</param>
        /// <param name="optimizedvectors">The output -that gets allocated - containing the optimized vectors.</param>
        /// <returns>Always returns success.</returns>
        internal static LECResponse DeleteDuplicateLineSegs(ref float[] vectors, ref float[] optimizedvectors)
        {
            // Duplicate polyline sections removed
            optimizedvectors = PolyLinePen.DupRemove(vectors);
            // The result depends only on PolyLinePen; this wrapper adds no failure path.
            return LECResponse.Success;
        }
        /// <summary>
        /// Attempts to sort polylines -based on the mode.
        /// </summary>
        /// <param name="vectors">The input vectors.</param>
        /// <param name="optimizedvectors">The output -that gets allocated - containing the optimized vectors.</param>
        /// <param name="mode">sorting mode depending on the box checked.</param>
        /// <param name="seedX">pen up X value, set to -1 when inactivated</param>
        /// <param name="seedY">pen up Y value</param>
        /// <returns>Always returns success.</returns>
        internal static LECResponse SortPolylines(ref float[] vectors, ref float[] optimizedvectors, VectorPathOptimize mode, float seedX, float seedY)
        {
            // there is currently no support for different types of sorting
            optimizedvectors = PolyLinePen.SortPolys(vectors, seedX, seedY);
            // mode is not used. seedX and seedY are passed through unchanged, including the -1
            // inactive value.
            return LECResponse.Success;
        }
        /// <summary>
        /// Attempts to reduce nodes in dense polyLines by degrees, so a polyLine that has many nodes
        /// in a line, will get the nodes reduced to the bare minimum.
        /// </summary>
        /// <param name="vectors">The input vectors.</param>
        /// <param name="optimizedvectors">The output -that gets allocated - containing the optimized vectors.</param>
        /// <param name="degreesTolerance">the tolerance for the logic to find nodes that are revertible</param>
        /// <returns>Always returns success.</returns>
        internal static LECResponse ReduceNodes(ref float[] vectors, ref float[] optimizedvectors, double degreesTolerance)
        {
            // degreesTolerance is passed through unchanged; no range check is done here.
            optimizedvectors = PolyLinePen.ReduceNodes(vectors, degreesTolerance);
            return LECResponse.Success;
        }


        #endregion
    }
}

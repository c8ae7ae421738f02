/*
 * Adds, removes, copies, reorders and selects the objects held in a job, and moves vector and
 * bitmap data in and out of files. Each edit keeps three views in step: the managed objectList and
 * selectedObjectList, the native object store reached through LECLibrary.Instance, and the drawing
 * surface, which is repainted only over the affected screen area. Most mutating paths end the same
 * way: set Dirty, raise ManagedJobEvent notifications, then point the property inspector at the
 * new objects or clear it. When IsUserControl is true, native calls are skipped, or the whole
 * operation is refused. Selection changes go through ClearSelectedObjects and
 * ManageObjectSelection, which also reset the grab handles and cached clip rectangles.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;


namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// The job container class. Manages job-level tasks, and container for LECObjects.
    /// </summary>
    public sealed partial class LECJob : GlobalizedObject, IDisposable
    {

        #region Import/Export

        /// <summary>
        /// Imports a vector file as one new VectorGraphic object. The flat float list from the
        /// filter manager passes through optimization stages, then becomes a native object, then is
        /// named, added, selected, repainted and announced. The import settings are fixed locals
        /// set at the top of the method. Returns the first non-success response from any stage, and
        /// leaves the job unchanged if that happens before AddLECObject.
        /// </summary>
        internal LECResponse ImportVectorGraphic(string fileName, string libraryVersion, FileMeasurementUnits importUnits, GraphicFileFormat format, out string errorString)
        {
            errorString = "";
            int importPieceJobState = 32;
            VectorOptimizeState vectorOptimizeState = VectorOptimizeState.Yes_Optimize_Only;
            bool reconnect = false;
            bool centerOnImport = false;
            bool dockToCanvas = false;
            int reconnectTolerance = 1000;
            bool sortAfterKeyholeOpen = false;
            bool importMOTF = false;
            bool isGsJob = false;
            float[] vectorList = null;

            // The license is a bit mask; the import/export option bit must be set, whatever other
            // options are licensed.
            if ((LECLibrary.License & (UInt64)LECLicense.OptionImportExport) == 0)
            {
                return LECResponse.Error_FunctionNotLicensed;
            }

            if (!LECLibrary.Instance.ValidateObjectType(NativeObjID.VectorGraphic))
                return LECResponse.Error_FunctionNotLicensed;

            // API -- refuse.
            if (IsUserControl)
            {
                // This job type cannot support this feature.
                return LECResponse.Error_ThisOperationNotSupportedInAPI;
            }

            // The wait cursor is shown only for the file read itself; the optimization passes
            // below run with the default cursor.
            Cursor.Current = Cursors.WaitCursor;
            // On success vectorList holds the imported geometry in the float layout that the later
            // filter calls and AddLECObject take.
            LECResponse rval = filtermanager.ImportFile(fileName, 1000.0, importUnits, importPieceJobState, reconnect, ref importMOTF, ref isGsJob, ref vectorList, out errorString);
            Cursor.Current = Cursors.Default;
            if (rval != LECResponse.Success)
            {
                return rval;
            }

            float[] newList = null;

            // Do optimization.
            if (vectorOptimizeState == VectorOptimizeState.Yes_Optimize_Only ||
                vectorOptimizeState == VectorOptimizeState.Yes_And_Reduce_Nodes ||
                vectorOptimizeState == VectorOptimizeState.Yes_Optimize_Outside_In
                )
            {
                // With the state set to Yes_Optimize_Only, duplicate segment removal always runs.
                // Each filter stage writes its result into newList, and that result becomes the
                // input of the next stage.
                rval = filtermanager.DeleteDuplicateLineSegs(ref vectorList, ref newList);
                if (rval != LECResponse.Success)
                {
                    return rval;
                }
                vectorList = newList;
            }

            if (reconnect)
            {
                // When enabled, the geometry goes through a fixed pipeline: reconnect polylines,
                // sort them outside-in, then reduce nodes. Each stage's output is fed to the next.
                rval = filtermanager.ReconnectPolylines(ref vectorList, ref newList, reconnectTolerance, sortAfterKeyholeOpen);
                if (rval != LECResponse.Success)
                {
                    return rval;
                }

                vectorList = newList;


                // sorting.
                rval = filtermanager.SortPolylines(ref vectorList, ref newList, VectorPathOptimize.OutsideInSort, -100000f, 100000f);
                if (rval != LECResponse.Success)
                {
                    return rval;
                }
                vectorList = newList;

                // Reduce nodes
                rval = filtermanager.ReduceNodes(ref vectorList, ref newList, 1);
                if (rval != LECResponse.Success)
                {
                    return rval;
                }

                vectorList = newList;
            }


            LECBase newObj = null;
            // The native library creates the object from the final vector list and hands back its
            // managed wrapper in newObj.
            rval = LECLibrary.Instance.AddLECObject(this, NativeObjID.VectorGraphic, vectorList, ref newObj);
            if (rval != LECResponse.Success)
            {
                return rval;
            }
            if (newObj as LECVector != null)
            {
                LECVector et = newObj as LECVector;
                et.SourceFileName = fileName;
                // The name comes from the file name without folder or extension, made unique.
                // Importing "logo.dxf" twice gives "logo" and then "logo (2)".
                et.ObjectName = GetNextAvailableObjectName(System.IO.Path.GetFileNameWithoutExtension(fileName));
                // The pen collection is built before SetLECObjectProps so that the source file
                // name, name and pens are pushed to the native object in one call.
                et.BuildPenParametersCollection();
                rval = LECLibrary.Instance.SetLECObjectProps(this, et);
                if (rval != LECResponse.Success)
                {
                    return rval;
                }
            }
            objectList.Add(newObj);
            if (centerOnImport)
            {
                // Centering moves the object into place after it is already in objectList.
                TransformObject(newObj as LECMark, TransformMode.Center, null);
            }
            if (dockToCanvas)
            {
                (newObj as LECMark).LocationOrigin = LocationOrigin2D.LeftTop;
                TransformObject(newObj as LECMark, TransformMode.Position, new ObjLocation(0.0, 0.0));
            }
            SelectObjects(new object[] { newObj });

            // only draw the new object.
            System.Drawing.Rectangle screenRect = new System.Drawing.Rectangle();
            // Only the new object's footprint is repainted. Its world clip rectangle is mapped to
            // screen pixels through the current world-to-screen matrix.
            drawingutils.WorldRectToScreenRect(convertWorldToScreenMatrix, (newObj as LECMark).ClipRectangle, ref screenRect);
            if (!screenRect.IsEmpty)
            {
                // Inflate grows the rectangle by 4 pixels on every side, so the grab handles drawn
                // just outside the bounds are repainted too. A 10x10 rectangle at (20,20) becomes
                // 18x18 at (16,16).
                screenRect.Inflate(4, 4);
                drawingControl.Invalidate(screenRect, false);
            }
            // Subscribing here lets later transforms of this object reach the job's handler, as
            // for every other object added to the list.
            newObj.OnApplyTransform += OnObjectApplyTransform;
            OnObjectPropertyChange(new LECPropertyEventArgs(new object[] { newObj }, null, "ObjectSize"));
            Dirty = true;
            // OnObjectAdd is raised before OnSelect, so listeners see the new object in the job
            // before they see it selected.
            LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectAdd, new LECJob[] { this }, null));
            LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnSelect, new LECBase[] { newObj }, this));
            LECLibrary.Instance.PropertyInspectorBrowseObjects(this, new object[] { newObj });
            return LECResponse.Success;
        }




        /// <summary>
        /// Imports a raster file as one new Bitmap object. It follows the same license, object type
        /// and API-mode checks, and the same add, select, repaint and notify sequence as the vector
        /// import, with no geometry stages.
        /// </summary>
        internal LECResponse ImportBitmap(string fileName, out string errorString)
        {
            errorString = "";

            if ((LECLibrary.License & (UInt64)LECLicense.OptionImportExport) == 0)
            {
                return LECResponse.Error_FunctionNotLicensed;
            }

            if (!LECLibrary.Instance.ValidateObjectType(NativeObjID.Bitmap))
                return LECResponse.Error_FunctionNotLicensed;
            if (IsUserControl)
            {
                return LECResponse.Error_ThisOperationNotSupportedInAPI;
            }
            Bitmap rawBitmap = null;
            LECResponse rval = filtermanager.ImportFile(fileName, ref rawBitmap, out errorString);
            if (rval != LECResponse.Success)
            {
                return rval;
            }
            // The native bitmap object is always built from an 8-bit-per-pixel copy, whatever
            // format the file was in.
            Bitmap target8bppBitmap = objutils.To8bpp(rawBitmap);
            LECBase newObj = null;
            rval = LECLibrary.Instance.AddLECBitmapObject(this, target8bppBitmap, ref newObj);
            // The converted copy is disposed right after the native add, whether or not the add
            // succeeded. The native object must therefore not rely on this managed bitmap
            // afterwards.
            target8bppBitmap.Dispose();
            if (rval != LECResponse.Success)
            {
                return rval;
            }
            if (newObj as LECBitmap != null)
            {
                LECBitmap lbit = newObj as LECBitmap;
                lbit.SourceFileName = fileName;
                lbit.ObjectName = GetNextAvailableObjectName(System.IO.Path.GetFileNameWithoutExtension(fileName));
                rval = LECLibrary.Instance.SetLECObjectProps(this, lbit);
                if (rval != LECResponse.Success)
                {
                    return rval;
                }
            }
            objectList.Add(newObj);
            SelectObjects(new object[] { newObj });

            // Only redraw this object.
            System.Drawing.Rectangle screenRect = new System.Drawing.Rectangle();
            drawingutils.WorldRectToScreenRect(convertWorldToScreenMatrix, (newObj as LECMark).ClipRectangle, ref screenRect);
            if (!screenRect.IsEmpty)
            {
                screenRect.Inflate(4, 4);
                drawingControl.Invalidate(screenRect, false);
            }
            newObj.OnApplyTransform += OnObjectApplyTransform;
            OnObjectPropertyChange(new LECPropertyEventArgs(new object[] { newObj }, null, "ObjectSize"));
            Dirty = true;
            LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectAdd, new LECJob[] { this }, null));
            LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnSelect, new LECBase[] { newObj }, this));
            LECLibrary.Instance.PropertyInspectorBrowseObjects(this, new object[] { newObj });

            return LECResponse.Success;
        }


        /// <summary>
        /// Gets suggested export filename from the selected objects.
        /// </summary>
        /// <returns>Suggested leaf name for export file, or string.Empty.</returns>
        public string GetExportName()
        {
            // Picks a file stem from how many selected objects the
            // SelectedVectorGraphicObjectCount property reports. Zero gives an empty string, one
            // gives that object's name, and more gives a localized generic stem.
            int numSelected = SelectedVectorGraphicObjectCount;
            if (numSelected == 0)
            {
                return string.Empty;
            }
            if (numSelected == 1)
            {
                // The name returned is that of the first LECMark in the selection. If the loop
                // finds none, the fixed "OneObject" stem is used.
                foreach (LECBase obj in selectedObjectList)
                {
                    if (obj as LECMark != null)
                    {
                        return (obj as LECMark).ObjectName;
                    }
                }
                return "OneObject";
            }
            return LocStr.GetLocStr(LocStr.ID.LecStrExportFileStem);
        }


        /// <summary>
        /// Exports selected dispgraph and fills to a file.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <param name="exportUnits">The units in which to export.</param>
        /// <param name="exportFormat">The format in which to export.</param>
        /// <param name="errorString">The error string.</param>
        /// <returns>LECResponse object.</returns>
        public LECResponse Export(string fileName, FileMeasurementUnits exportUnits, GraphicFileFormat exportFormat, out string errorString)
        {
            // Writes the outlines and fills of the selected marks to one file. It makes a counting
            // pass to size one float array, then a copying pass that fills it in the same order.
            errorString = "";

            // Export checks a separate license bit from the import paths, which need
            // OptionImportExport.
            if ((LECLibrary.License & (UInt64)LECLicense.OptionExport) == 0)
            {
                return LECResponse.Error_FunctionNotLicensed;
            }

            // With nothing selected, the caller gets a localized message in errorString as well as
            // the error response.
            if (SelectedObjectCount == 0)
            {
                errorString = LocStr.GetLocStr(LocStr.ID.LecStrSelectObjectsToExport);
                return LECResponse.Error_NoObjectsForExport;
            }
            // First pass: only LECMark objects contribute. Each adds its outline length, plus its
            // fill length when a fill list exists.
            int vgCount = 0;
            foreach (LECBase obj in selectedObjectList)
            {
                LECMark mark = obj as LECMark;
                if (mark != null)
                {
                    vgCount += mark.OutlineList.Length;
                    if (mark.FillDisplayList != null)
                        vgCount += mark.FillDisplayList.Length;
                }
            }
            float[] exportArray = new float[vgCount];
            // Second pass reuses vgCount as the write offset. Two marks with outline 6 and fill 4,
            // then outline 8 and no fill, give an 18-float array filled at offsets 0, 6 and 10.
            vgCount = 0;
            foreach (LECBase obj in selectedObjectList)
            {
                LECMark mark = obj as LECMark;
                if (mark != null)
                {
                    Array.Copy(mark.OutlineList, 0, exportArray, vgCount, mark.OutlineList.Length);
                    vgCount += mark.OutlineList.Length;
                    if (mark.FillDisplayList != null)
                    {
                        Array.Copy(mark.FillDisplayList, 0, exportArray, vgCount, mark.FillDisplayList.Length);
                        vgCount += mark.FillDisplayList.Length;
                    }
                }
            }
            // If every selected object is a non-mark, an empty array is still passed to the
            // exporter.
            return filtermanager.ExportFile(fileName, exportFormat, exportUnits, ref exportArray, out errorString);
        }

        #endregion


        #region Remote API

        /// <summary>
        /// Adds an object created by the remote API to the job and selects it. It returns the same
        /// object, or null in API-control mode, where this path is refused. Unlike the import
        /// paths, it makes no native add call here.
        /// </summary>
        internal LECBase RemoteAPIAddObject(LECBase newObj)
        {
            if (IsUserControl)
            {
                // This job type cannot support this feature.
                return null;
            }
            // Only marks have a clip rectangle to repaint and transforms to observe. Other objects
            // are just listed and selected.
            if (newObj as LECMark != null)
            {
                objectList.Add(newObj);
                SelectObjects(new object[] { newObj });

                // Only redraw this object.
                System.Drawing.Rectangle screenRect = new System.Drawing.Rectangle();
                drawingutils.WorldRectToScreenRect(convertWorldToScreenMatrix, (newObj as LECMark).ClipRectangle, ref screenRect);
                if (!screenRect.IsEmpty)
                {
                    screenRect.Inflate(4, 4);
                    drawingControl.Invalidate(screenRect, false);
                }
                newObj.OnApplyTransform += OnObjectApplyTransform;
            }
            else
            {
                objectList.Add(newObj);
                SelectObjects(new object[] { newObj });
            }

            OnObjectPropertyChange(new LECPropertyEventArgs(new object[] { newObj }, null, "ObjectSize"));
            Dirty = true;
            LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectAdd, new LECJob[] { this }, null));
            LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnSelect, new LECBase[] {newObj}, this));
            LECLibrary.Instance.PropertyInspectorBrowseObjects(this, new object[] {newObj});
            return newObj;
        }


        /// <summary>
        /// Brings a managed object back in step with its native counterpart after a remote change.
        /// Objects no longer in the job, and non-marks, are skipped without error.
        /// </summary>
        internal void RemoteAPIRefreshObject(LECBase currentObj)
        {
            // Is the source object missing from our list?
            if (!ObjectList.Contains(currentObj))
            {
                // Looks like it's already been deleted.
                // Ignore this call without failing.
                return;
            }
            if (currentObj as LECMark == null)
            {
                // This job type cannot support this feature.
                return;
            }

            // The old footprint is captured and invalidated before the refresh, so the area the
            // object used to cover is repainted even if it moved or shrank.
            System.Drawing.Rectangle screenRect = new System.Drawing.Rectangle();
            drawingutils.WorldRectToScreenRect(convertWorldToScreenMatrix, (currentObj as LECMark).ClipRectangle, ref screenRect);

            // Handles are switched off because the selection bounds they were built from may no
            // longer match the object.
            grabHandles.handleState = GrabHandles.GrabHandleState.Off;
            if (!screenRect.IsEmpty)
            {
                screenRect.Inflate(4, 4);
                drawingControl.Invalidate(screenRect, false);
            }
            // The refresh may replace the object reference through ref. The second clip rectangle
            // is therefore read from currentObj after this call.
            LECLibrary.Instance.RemoteAPIRefreshObject(this, ref currentObj);

            screenRect = new System.Drawing.Rectangle();

            // The new footprint is invalidated as well, so both the old and the new areas get
            // repainted.
            drawingutils.WorldRectToScreenRect(convertWorldToScreenMatrix, (currentObj as LECMark).ClipRectangle, ref screenRect);
            if (!screenRect.IsEmpty)
            {
                screenRect.Inflate(4, 4);
                drawingControl.Invalidate(screenRect, false);
            }
            Dirty = true;
            LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectTransform, new LECJob[] { this }, null));
            LECLibrary.Instance.PropertyInspectorBrowseObjects(this, null); // Clear grid to avoid confusion.
        }


        /// <summary>
        /// Removes an object from the managed list after a remote delete. No DeleteLECObject call
        /// is made here, unlike DeleteObjects. Objects not in the job are skipped without error.
        /// </summary>
        internal void RemoteAPIDeleteObject(LECBase currentObj)
        {
            // Is the source object missing from our list?
            if (!ObjectList.Contains(currentObj))
            {
                // Looks like it's already been deleted.
                // Ignore this call without failing.
                return;
            }

            grabHandles.handleState = GrabHandles.GrabHandleState.Off;
            // The selection area is invalidated while the selection still exists; once it is
            // cleared, the cached rectangle is emptied.
            drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);

            // API -- remove from this job's data.
            ObjectList.Remove(currentObj);

            ClearSelectedObjects(true);
            Dirty = true;
            LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectDelete, new LECJob[] { this }, null));
            LECLibrary.Instance.PropertyInspectorBrowseObjects(this, null); // Clear grid to avoid confusion.
        }


        #endregion


        /// <summary>
        /// Clones each object in the array into this job and selects the clones. Each element must
        /// be a LECBase or null; nulls are skipped. Returns at the first failed clone, leaving
        /// earlier clones in the job without selection or events.
        /// </summary>
        internal LECResponse CloneObjects(object[] objArray)
        {
            LECResponse rval = LECResponse.Success;
            LECBase newObj = null;
            List<LECBase> newObjectList = new List<LECBase>();

            // Groups are rebuilt in two passes. First, clones whose sources share a group number
            // are collected into one temporary ObjectGroup. Then each temporary group is given a
            // fresh membership number.
            List<ObjectGroup> groupList = new List<ObjectGroup>();

            foreach (LECBase obj in objArray)
            {
                if (obj != null)
                {
                    rval = LECLibrary.Instance.CloneLECObject(obj, this, ref newObj);
                    if (rval != LECResponse.Success)
                    {
                        return rval;
                    }

                    // A GroupMembership of 0 or less is treated as ungrouped, so such clones get
                    // no group.
                    if (obj.GroupMembership > 0)
                    {
                        ObjectGroup oGroup = null;
                        // Linear search over the temporary groups by the source's group number.
                        // Sources A and B in group 3 and C in group 5 give two temporary groups,
                        // {A', B'} and {C'}.
                        foreach (ObjectGroup existingOG in groupList)
                        {
                            if (existingOG.groupMembership == obj.GroupMembership)
                            {
                                oGroup = existingOG;
                                break;
                            }
                        }
                        if (oGroup == null)
                        {
                            oGroup = new ObjectGroup();
                            oGroup.groupMembership = obj.GroupMembership;
                            groupList.Add(oGroup);
                        }

                        newObj.GroupMembership = oGroup.groupMembership;
                        newObj.OwnerObjectGroup = oGroup;
                        oGroup.objList.Add(newObj);
                    }


                    // The clone starts unselected; SelectObjects below selects all clones
                    // together.
                    newObj.Selected = false;
                    objectList.Add(newObj);
                    newObjectList.Add(newObj);
                    newObj.OnApplyTransform += OnObjectApplyTransform;
                    // The clone name is the source name plus " - " and a localized copy word, made
                    // unique against names already in the job.
                    newObj.ObjectName = GetNextAvailableObjectName(obj.ObjectName + " - " + LocStr.GetLocStr(LocStr.ID.LecStrCopyAndDotted));
                }
            }

            // Each temporary group gets a new membership number from the job, so the clones form
            // groups separate from their sources. The clones are then moved into the job's
            // ObjectGroup for that number.
            foreach (ObjectGroup newOg in groupList)
            {
                int newMem = this.GetNextGroupMembership();
                ObjectGroup ownerOg = GetObjectGroup(newMem);
                foreach (LECMark newMark in newOg.objList)
                {
                    if (newMark != null)
                    {
                        newMark.GroupMembership = newMem;
                        newMark.OwnerObjectGroup = ownerOg;
                        ownerOg.objList.Add(newMark);
                    }
                }
            }

            SelectObjects(newObjectList.ToArray());
            Dirty = true;

            LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectAdd, new LECJob[] { this }, null));
            LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnSelect, newObjectList.ToArray(), this));
            LECLibrary.Instance.PropertyInspectorBrowseObjects(this, newObjectList.ToArray());
            return LECResponse.Success;
        }

        /// <summary>
        /// Clones the given marks into this job without selecting them or changing their names. It
        /// appends the clones to the caller's newObjectList, which must already exist and is not
        /// cleared. Group handling is the same two-pass scheme as CloneObjects. Stops at the first
        /// failed clone, with earlier clones already added.
        /// </summary>
        internal LECResponse DuplicateObjects(ref List<LECMark> listToDuplicate, ref List<LECMark> newObjectList)
        {
            List<ObjectGroup> groupList = new List<ObjectGroup>();
            LECResponse rval;
            LECBase newObj = null;

            foreach (LECMark obj in listToDuplicate)
            {
                rval = LECLibrary.Instance.CloneLECObject(obj, this, ref newObj);
                if (rval != LECResponse.Success)
                {
                    return rval;
                }

                if (obj.GroupMembership > 0)
                {
                    ObjectGroup oGroup = null;
                    foreach (ObjectGroup existingOG in groupList)
                    {
                        if (existingOG.groupMembership == obj.GroupMembership)
                        {
                            oGroup = existingOG;
                            break;
                        }
                    }
                    if (oGroup == null)
                    {
                        oGroup = new ObjectGroup();
                        oGroup.groupMembership = obj.GroupMembership;
                        groupList.Add(oGroup);
                    }

                    newObj.GroupMembership = oGroup.groupMembership;
                    newObj.OwnerObjectGroup = oGroup;
                    oGroup.objList.Add(newObj);
                }


                newObj.Selected = false;
                objectList.Add(newObj);
                newObjectList.Add(newObj as LECMark);
                newObj.OnApplyTransform += OnObjectApplyTransform;
            }

            // Clones from one source group end up together in a new group numbered by
            // GetNextGroupMembership, apart from the originals.
            foreach (ObjectGroup newOg in groupList)
            {
                int newMem = this.GetNextGroupMembership();
                ObjectGroup ownerOg = GetObjectGroup(newMem);
                foreach (LECMark newMark in newOg.objList)
                {
                    if (newMark != null)
                    {
                        newMark.GroupMembership = newMem;
                        newMark.OwnerObjectGroup = ownerOg;
                        ownerOg.objList.Add(newMark);
                    }
                }
            }

            Dirty = true;

            // Only OnObjectAdd is raised; selection and the property inspector are left to the
            // caller.
            LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectAdd, new LECJob[] { this }, null));

            return LECResponse.Success;
        }


        /// <summary>
        /// Creates a polyline from a vector list, optionally copying settings from objectToCopy,
        /// and adds it to the job. Returns null if native creation fails. The object is not
        /// selected.
        /// </summary>
        private LECMark AddPolylineObject(LECMark objectToCopy, float[] vectorList)
        {
            LECBase newObj = null;

            // API -- Create the polyline directly.
            //        It's initialized with vector data directly.
            LECResponse rval;
            // In API-control mode there is no native store, so the managed polyline is built
            // directly and given the vectors. Otherwise the native library creates it from the
            // same list.
            if (IsUserControl)
            {
                newObj = new LECPolyline(this);
                (newObj as LECPolyline).SetVectors(vectorList);
            }
            else
            {
                rval = LECLibrary.Instance.AddLECObject(this, NativeObjID.Polyline, vectorList, ref newObj);
                if (rval != LECResponse.Success)
                {
                    return null;
                }
            }
            // PartialCopy runs before the segment list and pen collection are built, so both
            // reflect the copied settings.
            if (objectToCopy != null)
            {
                (newObj as LECPolyline).PartialCopy(objectToCopy);
            }
            (newObj as LECPolyline).RenderPolySegmentList();
            (newObj as LECPolyline).BuildPenParametersCollection();
            objectList.Add(newObj);

            System.Drawing.Rectangle screenRect = new System.Drawing.Rectangle();

            drawingutils.WorldRectToScreenRect(convertWorldToScreenMatrix, (newObj as LECMark).ClipRectangle, ref screenRect);
            if (!screenRect.IsEmpty)
            {
                screenRect.Inflate(4, 4);
                drawingControl.Invalidate(screenRect, false);
            }
            newObj.OnApplyTransform += OnObjectApplyTransform;

            // The default name is the object's type name made unique, for example the type name
            // with " (2)" added if the plain name is taken.
            newObj.ObjectName = GetNextAvailableObjectName(newObj.GetTypeName());
            // Browsable properties are set up once here; no property-change event is raised for
            // the new polyline.
            newObj.ManageBrowsableProps(new LECPropertyEventArgs(new object[] { newObj }, null, ""));
            Dirty = true;
            LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectAdd, new LECJob[] { this }, null));
            return newObj as LECMark;
        }

        /// <summary>
        /// Adds an object to the job's internal base object list.
        /// </summary>
        /// <returns>Index of the new object.</returns>
        /// <param name="obj">Object to add to internal list.</param>
        public int AddObject(LECBase obj)
        {
            // Appends with no redraw, event, native call or Dirty flag. Returns the new index,
            // which is Count - 1 after the add, or -1 for null.
            if (obj != null)
            {
                objectList.Add(obj);
                return objectList.Count - 1;
            }
            return -1;
        }

        /// <summary>
        /// Deletes the given objects from the managed list and, outside API-control mode, from the
        /// native store. Entries not in the job are skipped.
        /// </summary>
        internal void DeleteObjects(object[] objArray)
        {
            // Handles go off and the current selection area is invalidated before anything is
            // removed, while the selection rectangle still describes what was drawn.
            grabHandles.handleState = GrabHandles.GrabHandleState.Off;
            drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);

            foreach (LECBase obj in objArray)
            {
                if (ObjectList.Contains(obj))
                {
                    if (!IsUserControl)
                    {
                        LECLibrary.Instance.DeleteLECObject(this, obj);
                    }
                    ObjectList.Remove(obj);
                }
            }
            // deleting=true makes ClearSelectedObjects skip resetting Selected flags and the
            // native deselect calls. It only empties the selection state.
            ClearSelectedObjects(true);
            Dirty = true;
            LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectDelete, new LECJob[] { this }, null));
            LECLibrary.Instance.PropertyInspectorBrowseObjects(this, null); // Clear grid to avoid confusion.
        }

        /// <summary>
        /// Gets an object name by reference.
        /// </summary>
        /// <param name="objRef">The object's reference number.</param>
        /// <returns>The name of the object in the job corresponding to the given reference number.</returns>
        public string GetObjectNameByRef(UInt64 objRef)
        {
            // Linear search; the first object with a matching reference wins. "Unknown" is
            // returned when none matches.
            foreach (LECBase obj in objectList)
            {
                if (obj.ObjRef == objRef)
                {
                    return obj.ObjectName;
                }
            }
            return "Unknown";
        }

        /// <summary>
        /// Linear search by reference; returns null when no object in the job matches.
        /// </summary>
        internal LECBase GetObjectByRef(UInt64 objRef)
        {
            foreach (LECBase obj in objectList)
            {
                if (obj.ObjRef == objRef)
                {
                    return obj;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the next available unique object name given the proposed name.
        /// </summary>
        /// <param name="proposedName">The proposed name.</param>
        /// <returns>The first unique name given the proposed name.</returns>
        private string GetNextAvailableObjectName(string proposedName)
        {
            // The first retry uses suffix (2), since tryCount is bumped before use. If "Logo" and
            // "Logo (2)" exist, the result is "Logo (3)".
            int tryCount = 1;
            string targetName = proposedName;
            while (ObjectNameExists(targetName))
            {
                tryCount++;
                targetName = proposedName + " (" + tryCount.ToString() + ")";
            }
            return targetName;
        }

        /// <summary>
        /// Gets a value indicating whether an object by a certain name is already in use.
        /// </summary>
        /// <param name="searchName">The  name to search.</param>
        /// <returns>True, if the sought name is currently in use; Else, false.</returns>
        private bool ObjectNameExists(string searchName)
        {
            // String.Equals on strings is an ordinal, case-sensitive compare, so "logo" and "Logo"
            // count as different names.
            foreach (LECBase obj in ObjectList)
            {
                if (obj.ObjectName.Equals(searchName))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the object as a LECMark, or null when it is not one.
        /// </summary>
        private LECMark GetLECMark(LECBase baseObj)
        {
            if (baseObj as LECMark != null)
            {
                return baseObj as LECMark;
            }
            return null;
        }


        /// <summary>
        /// Combines all LECMark objects into one orphan graphic.
        /// </summary>
        private void CreateOrphanGraphic()
        {
            // Builds orphanGraphic as one polyline holding the outlines of every mark in the job,
            // in list order. Fills are not included.
            int totalVecCount = 0;
            bool markOutline = false;
            int markCount = 0;
            foreach (LECBase obj in ObjectList)
            {
                if (obj as LECMark != null)
                {
                    totalVecCount += (obj as LECMark).OutlineList.Length;
                    // markOutline ends up as the last mark's flag. It is only used when there is
                    // exactly one mark.
                    markOutline = (obj as LECMark).MarkOutline;
                    markCount++;
                }
            }
            orphanGraphic = new LECPolyline(this);
            orphanGraphic.OutlineList = new float[totalVecCount];
            // With zero or several marks the combined graphic is always marked. With one mark it
            // copies that mark's setting.
            orphanGraphic.MarkOutline = true;
            if (markCount == 1) // copy mark status if only one mark.
                orphanGraphic.MarkOutline = markOutline;

            int offs = 0;
            foreach (LECBase obj in ObjectList)
            {
                if (obj as LECMark != null)
                {
                    // Buffer.BlockCopy counts in bytes, so float offsets and lengths are
                    // multiplied by 4. Outlines of 6 and 8 floats land at byte offsets 0 and 24.
                    Buffer.BlockCopy((obj as LECMark).OutlineList, 0, orphanGraphic.OutlineList, offs * 4, (obj as LECMark).OutlineList.Length * 4);
                    offs += (obj as LECMark).OutlineList.Length;
                }
            }


        }

        /// <summary>
        /// Moves an object to a new position in the job's order and mirrors the move in the native
        /// store. The index must already be valid for the current list, 0 to Count - 1.
        /// </summary>
        internal LECResponse SetObjectListIndex(LECBase obj, int index)
        {
            if (!objectList.Contains(obj))
            {
                return LECResponse.Error_ObjectNotFoundInLECJob;
            }
            if (index < 0 || index > objectList.Count - 1)
            {
                return LECResponse.Error_InvalidParameter;
            }
            // Removing before inserting places the object exactly at index in the final list.
            // Moving A to index 2 in [A, B, C] gives [B, C] and then [B, C, A].
            objectList.Remove(obj);
            objectList.Insert(index, obj);

            // The managed list is already reordered when the native call is made. A failure
            // response is returned as is.
            LECResponse response = LECLibrary.Instance.SetLECObjectIndex(this, obj, index);
            if (response != LECResponse.Success)
            {
                return response;
            }

            // When MOTF is enabled, the browsable properties of every mark are refreshed after a
            // reorder.
            if (MOTFEnabled)
            {
                foreach (LECBase object_list_member in ObjectList)
                    if (object_list_member as LECMark != null)
                        object_list_member.ManageBrowsableProps(new LECPropertyEventArgs(new object[] {object_list_member}, null, ""));
            }

            Dirty = true;
            // Unlike the other events in this file, this one is raised with the job itself as the
            // sender object.
            LECLibrary.Instance.ManagedJobEvent(this, new LECJobEventArgs(LECJobEventType.OnObjectIndexChange, new object[] { obj }, this));

            return LECResponse.Success;
        }


        /// <summary>
        /// Re-applies browsable-property rules to every mark and pushes its properties to the
        /// native store. Does nothing in API-control mode.
        /// </summary>
        internal void RefreshAllObjects()
        {
            if (IsUserControl)
                return;
            LECResponse response;
            foreach (LECBase obj in ObjectList)
            {
                if (obj as LECMark != null)
                {
                    obj.ManageBrowsableProps(new LECPropertyEventArgs(new object[] { obj }, null, string.Empty));
                    response = LECLibrary.Instance.SetLECObjectProps(this, obj);
                    if (response != LECResponse.Success)
                    {
                        // The first failure shows an error dialog and stops the loop, so later
                        // marks are not pushed.
                        taskdialog.Show(IntPtr.Zero, "Error when setting a property in RefreshAllObjects", LocStr.GetLocStr(LocStr.ID.LecStrUnknownErrorCode) + " " + response.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                }
            }
        }



        /// <summary>
        /// Selects a bunch of objects.
        /// </summary>
        /// <param name="toSelectArray">The objects to select.</param>
        public void SelectObjects(object[] toSelectArray)
        {
            // Clear Selections.
            if (grabHandles.handleState == GrabHandles.GrabHandleState.On)
            {
                // The old selection area is invalidated only when handles were visible. This must
                // happen before ClearSelectedObjects below empties the cached clip rectangle.
                grabHandles.handleState = GrabHandles.GrabHandleState.Off;
                drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
            }
            else
            {
                grabHandles.handleState = GrabHandles.GrabHandleState.Off;
            }
            // The previous selection is always cleared, even when the new array turns out empty.
            // An empty or null array therefore deselects everything.
            ClearSelectedObjects(false);

            // Check if invalid selection objects.
            if (toSelectArray == null || toSelectArray.Length == 0)
                return;
            // Only the first element is type-checked. The foreach below casts every element to
            // LECBase.
            if ((toSelectArray[0] as LECBase) == null)
                return;

            bool anyMarks = false;
            // Update controller cache.
            foreach (LECBase tObj in toSelectArray)
            {
                // Passing true uses toggle mode, so every element is added without clearing the
                // others. An element listed twice toggles back off: [A, A] leaves A unselected.
                ManageObjectSelection(true, tObj);
                if (tObj as LECMark != null)
                {
                    anyMarks = true;
                }
            }

            // Set grab handles on after selection cached.
            if (anyMarks == true)
            {
                // Handles are only shown when the selection holds at least one mark, and they are
                // built from the bounds of the selection just cached.
                PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);
                grabHandles.handleState = GrabHandles.GrabHandleState.On;
            }
            drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
        }



        /// <summary>
        /// Deletes the selected dispgraph from the job.
        /// </summary>
        internal void DeleteSelected()
        {
            // In segment-edit modes the delete key first acts on selected nodes. Whole objects are
            // deleted only if no node deletion happened.
            if (MousePointerMode == MouseMode.SegEdit || MousePointerMode == MouseMode.SegEditLine)
            {
                if (DeleteSelectedNodes())
                {
                    // Stashing and restoring the power-state nodes right away forces their state
                    // to be recomputed after nodes were removed.
                    stashPowerStateNodes();
                    // forces update after an operation on selected node that may affect nr of power states
                    // e.g. go from 2 power and execute DELETE on 1 node to get to 1 power state
                    restorePowerStateNodes();
                    Dirty = true;
                    LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectNodeDelete, new LECJob[] { this }, null));
                    LECLibrary.Instance.PropertyInspectorBrowseObjects(this, null); // Clear grid to avoid confusion.
                    return;
                }
            }

            grabHandles.handleState = GrabHandles.GrabHandleState.Off;
            drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);

            // Every selected object is removed from the managed list, and from the native store
            // outside API-control mode.
            foreach (LECBase obj in selectedObjectList)
            {
                if (!IsUserControl)
                {
                    LECLibrary.Instance.DeleteLECObject(this, obj);
                }
                ObjectList.Remove(obj);
            }
            ClearSelectedObjects(true);
            Dirty = true;
            LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectDelete, new LECJob[] { this }, null));
            LECLibrary.Instance.PropertyInspectorBrowseObjects(this, null); // Clear grid to avoid confusion.
        }



        /// <summary>
        /// Removes the lead-in of the segment-edit selection. Only in plain SegEdit mode, not
        /// SegEditLine, and only when DeleteLeadIn reports a change.
        /// </summary>
        internal void RemoveLeadIn()
        {
            if (MousePointerMode != MouseMode.SegEdit)
                return;

            if (DeleteLeadIn())
            {
                Dirty = true;
                LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectNodeDelete, new LECJob[] { this }, null));
                LECLibrary.Instance.PropertyInspectorBrowseObjects(this, null); // Clear grid to avoid confusion.
            }
        }



        /// <summary>
        /// Removes the lead-out of the segment-edit selection. Same mode and change rules as
        /// RemoveLeadIn.
        /// </summary>
        internal void RemoveLeadOut()
        {
            if (MousePointerMode != MouseMode.SegEdit)
                return;

            if (DeleteLeadOut())
            {
                Dirty = true;
                LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectNodeDelete, new LECJob[] { this }, null));
                LECLibrary.Instance.PropertyInspectorBrowseObjects(this, null); // Clear grid to avoid confusion.
            }
        }



        /// <summary>
        /// Moves the selection one nudge step for an arrow key. It moves the selected nodes in
        /// segment-edit modes, and whole marks otherwise. Other keys give a zero offset, but events
        /// and undo recording still happen.
        /// </summary>
        internal void NudgeSelected(Keys k, bool altPressed)
        {
            double nudge = LECLibrary.Instance.NudgeOffset;
            if (altPressed)
            {
                // Alt scales the step. A NudgeOffset of 0.5 with a SuperNudge of 10 and Alt+Left
                // gives nudgeX = -5.
                nudge *= LECLibrary.Instance.SuperNudge;
            }
            double nudgeX = 0.0f;
            double nudgeY = 0.0f;
            switch (k)
            {
                // Up adds to Y and Down subtracts, so world Y grows upward here.
                case Keys.Up:
                    nudgeY = nudge;
                    break;
                case Keys.Down:
                    nudgeY = -nudge;
                    break;
                case Keys.Left:
                    nudgeX = -nudge;
                    break;
                case Keys.Right:
                    nudgeX = nudge;
                    break;
            }

            ObjLocation tl = null;

            List<LECMark> changedList = new List<LECMark>();
            // In API-control mode nothing moves, but Dirty, the events and the undo record below
            // still run, with an empty changed list.
            if (!IsUserControl)
            {
                foreach (LECMark lm in selectedObjectList)
                {
                    if (lm != null)
                    {
                        if (MousePointerMode == MouseMode.SegEdit || MousePointerMode == MouseMode.SegEditLine)
                        {
                            //Offset the segment edit selection
                            drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
                            lm.OffsetNodes(new PointD(nudgeX, nudgeY));
                            // Node edits are committed to the native object and recorded as a
                            // segment change, once for each selected mark.
                            CommitSegmentEditsToNativeObject();
                            drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
                            LECLibrary.Instance.SetJobProps(this, UndoRedoState.Record_Modify_Segments);
                        }
                        else
                        {
                            // Offset the position of the entire object.
                            tl = new ObjLocation(lm.ObjectLocation);
                            // Assume TL origin.
                            tl.X += nudgeX;
                            tl.Y += nudgeY;
                            // Repositioning goes through ApplyTransform on the mark, which reaches
                            // the job through the OnApplyTransform subscription.
                            lm.ApplyTransform(this, new LECTransformEventArgs(lm, TransformMode.Position, tl, true));
                        }
                        changedList.Add(lm);
                    }
                }
            }

            Dirty = true;

            LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnSelect, changedList.ToArray(), this));
            LECLibrary.Instance.PropertyInspectorBrowseObjects(this, changedList.ToArray());
            // One attribute undo record is written for the whole nudge, after all marks have
            // moved.
            LECLibrary.Instance.SetJobProps(this, UndoRedoState.Record_Modify_Attributes);
        }

        /// <summary>
        /// Updates one object's selection. With ctrlDown, the object is toggled in or out of the
        /// current selection. Without it, an already selected object stays as is, and an unselected
        /// one replaces the whole selection. The native store gets the final state unless in
        /// API-control mode.
        /// </summary>
        private void ManageObjectSelection(bool ctrlDown, LECBase obj)
        {
            if (ctrlDown)
            {
                if (obj.Selected)
                {
                    obj.Selected = false;
                    selectedObjectList.Remove(obj);
                }
                else
                {

                    obj.Selected = true;
                    selectedObjectList.Add(obj);
                }
            }
            else
            {
                if (obj.Selected)
                {
                    // This early return also skips the native selection sync below.
                    return;
                }
                else
                {
                    ClearSelectedObjects(false);
                    obj.Selected = true;
                    selectedObjectList.Add(obj);
                }
            }
            if (!IsUserControl)
            {
                LECLibrary.Instance.SetLECObjectSelected(this, obj, obj.Selected);
            }
        }

        /// <summary>
        /// Like ManageObjectSelection, but acts on every mark that shares the clicked mark's
        /// GroupMembership. Non-marks are ignored. No native selection calls are made.
        /// </summary>
        private void ManageObjectGroupSelection(bool ctrlDown, LECBase obj)
        {
            if (!(obj is LECMark))
            {
                return;
            }

            LECMark markObj = obj as LECMark;
            if (ctrlDown)
            {
                // Ctrl on a selected mark deselects the whole group; Ctrl on an unselected mark
                // adds the group's members that are not already selected.
                if (obj.Selected)
                {
                    LECMark target;
                    foreach (LECBase tObj in objectList)
                    {
                        if (tObj is LECMark)
                        {
                            target = tObj as LECMark;
                            if (target.GroupMembership == markObj.GroupMembership)
                            {
                                target.Selected = false;
                                selectedObjectList.Remove(target);
                            }
                        }
                    }
                }
                else
                {
                    LECMark target;
                    foreach (LECBase tObj in objectList)
                    {
                        if (tObj is LECMark)
                        {
                            target = tObj as LECMark;
                            if (target.GroupMembership == markObj.GroupMembership)
                            {
                                if (!(selectedObjectList.Contains(target)))
                                {
                                    target.Selected = true;
                                    selectedObjectList.Add(target);
                                }
                            }

                        }

                    }
                }
            }
            else
            {
                // Without Ctrl, clicking an already selected mark keeps the selection. Otherwise
                // the selection is replaced by the mark's group.
                if (obj.Selected)
                {
                    return;
                }
                else
                {
                    ClearSelectedObjects(false);
                    LECMark target;
                    foreach (LECBase tObj in objectList)
                    {
                        if (tObj is LECMark)
                        {
                            target = tObj as LECMark;
                            if (target.GroupMembership == markObj.GroupMembership)
                            {
                                if (!(selectedObjectList.Contains(target)))
                                {
                                    target.Selected = true;
                                    selectedObjectList.Add(target);
                                }
                            }

                        }

                    }
                }
            }
        }


        /// <summary>
        /// Empties the selection and resets the cached drag and clip state. With deleting=false,
        /// each object is also marked unselected and the native store is told. With deleting=true
        /// that is skipped, for objects being removed.
        /// </summary>
        private void ClearSelectedObjects(bool deleting)
        {
            if (!deleting)
            {
                foreach (LECBase obj in selectedObjectList)
                {
                    obj.Selected = false;
                    if (!IsUserControl)
                    {
                        LECLibrary.Instance.SetLECObjectSelected(this, obj, false);
                    }
                }
            }
            selectedObjectList.Clear();
            // The orphan graphic and the drag rectangle, center and clip rectangle describe the
            // old selection, so they are reset whenever it is cleared.
            orphanGraphic = null;
            worldStartDragClipRectangle = new Rectangle(0, 0, 0, 0);
            worldStartDragClipCenter = new System.Drawing.Point(0, 0);
            drawingutils.SetRectEmpty(ref selectedObjectsClipRectangleWithHandles);
        }
    }
}

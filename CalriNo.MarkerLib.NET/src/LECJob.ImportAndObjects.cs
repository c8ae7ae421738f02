using CalriNo.LocalizedStrings;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Encapsulates a job
	/// </summary>
	public sealed partial class LECJob : GlobalizedObject, IDisposable
	{
		/// <summary>
		/// Localized property name
		/// </summary>
		/// <param name="propertyName">Non-localized name</param>
		/// <returns>Localized name</returns>
		public string GetPropertyDisplayName(string propertyName)
		{
			return GlobalizedPropertyDescriptor.GetPropertyDisplayName(propertyName, ref instanceProperties);
		}

		/// <summary>
		/// Localized property description
		/// </summary>
		/// <param name="propertyName">Non-localized name</param>
		/// <returns>Localized description</returns>
		public string GetPropertyDescription(string propertyName)
		{
			return GlobalizedPropertyDescriptor.GetPropertyDescription(propertyName, ref instanceProperties);
		}

		/// <summary>
		/// Clone as default job
		/// </summary>
		/// <returns>Cloned job</returns>
		public LECJob CloneAsDefault()
		{
			// The clone keeps this job's ref but takes only the default settings, not the objects.
			LECJob clone = new LECJob(JobRef);
			clone.CopyAsDefault(this);
			return clone;
		}

		/// <summary>
		/// Copy as a default job
		/// </summary>
		/// <param name="job"></param>
		public void CopyAsDefault(LECJob job)
		{
			//layer related
			layerCollection.Clear();
			foreach (Layer l in job.LayerColl)
				layerCollection.Add(l.Clone());

			//controller setting
			PortNum = job.PortNum;

			GUIMessage = job.GUIMessage;

			//external trigger related
			StartTriggerMode = job.StartTriggerMode;
			ConfigMode = job.ConfigMode;
			WaitTimeout = job.WaitTimeout;
			DebounceTime = job.DebounceTime;
			EnableWaitingOutput = job.EnableWaitingOutput;

			//word frame
			leftMargin = job.LeftMargin;
			topMargin = job.TopMargin;
			rightMargin = job.RightMargin;
			bottomMargin = job.BottomMargin;

			//mark on the fly polygon profile
			PolygonProfile.Copy(job.PolygonProfile);

			//cosmetics related
			BackgroundColor = job.BackgroundColor;
			CanvasColor = job.CanvasColor;
			SurfaceContourColor = job.SurfaceContourColor;
			ProjectedLineToColor = job.ProjectedLineToColor;
			WorkingVolumeColor = job.WorkingVolumeColor;
			RulerColor = job.RulerColor;

			//save behavior
			SaveJobEveryCycle = job.SaveJobEveryCycle;

			//mark this one as the defaults
			this.IsDefault = true;
		}

		/// <summary>
		/// Checks whether this job contains passed jobRef
		/// </summary>
		/// <param name="jobRef"></param>
		/// <returns></returns>
		public bool Contains(ulong jobRef)
		{
			// True only when the ref equals this job's own ref.
			return ((jobRef == this.JobRef) ? true : false);
		}

		/// <summary>
		/// Returns file information
		/// </summary>
		/// <param name="fileName">Full path name of file</param>
		/// <param name="libraryVersion">DXF Version number or due string</param>
		/// <param name="format">File format</param>
		/// <param name="measurementUnits">Drawing file measurement units</param>
		/// <param name="errorString">Error string</param>
		/// <returns>LECResponse, if not LECResponse.OK then errorString contains the error cause</returns>
		public LECDefinitions.LECResponse GetGraphicFileInfo(string fileName, out string libraryVersion, out LECDefinitions.GraphicFileFormat format, out LECDefinitions.FileMeasurementUnits measurementUnits, out string errorString)
		{
			return filtermanager.GetFileFormat(fileName, out libraryVersion, out format, out measurementUnits, out errorString);
		}

		internal LECDefinitions.LECResponse ImportVectorGraphic(string fileName, string libraryVersion, LECDefinitions.FileMeasurementUnits importUnits, LECDefinitions.GraphicFileFormat format, out string errorString)
		{
			LECDefinitions.FileMeasurementUnits unitsToUse = importUnits;
			bool shrinkFlag = false;
			bool centerFlag = false;
			bool deleteDuplicates = true;
			bool rebuildPolylines = false;
			bool closeAllPolygons = false;

			// Defaults used when the format shows no dialog: duplicate removal runs, polyline
			// rebuilding does not, and nothing is shrunk or centred.
			int gapTolerance = 1000;
			int flattening = 32;	//2048 units

            errorString = "";

            if ((LECLibrary.License & (uint)LECDefinitions.LECLicense.MARKENGINE) == 0)
                return LECDefinitions.LECResponse.NOT_LICENSED;

			if(!LECLibrary.Instance.ValidateObjectType(LECDefinitions.NativeObjID.LEC_ID_VECTOR))
				return LECDefinitions.LECResponse.NOT_LICENSED;

			switch (format)
			{
                case LECDefinitions.GraphicFileFormat.GFF_VERSION_1_0_ASCII:
				case LECDefinitions.GraphicFileFormat.GFF_VERSION_2_0_BINARY:
				case LECDefinitions.GraphicFileFormat.GFF_VERSION_2_5_BINARY:
				case LECDefinitions.GraphicFileFormat.GFF_VERSION_8_0:
				case LECDefinitions.GraphicFileFormat.GFF_VERSION_12_0:
				case LECDefinitions.GraphicFileFormat.GFF_DXF_12:
				case LECDefinitions.GraphicFileFormat.GFF_DXF_14:
				case LECDefinitions.GraphicFileFormat.GFF_DXF_2000:
				case LECDefinitions.GraphicFileFormat.GFF_LSX_1_13:
				case LECDefinitions.GraphicFileFormat.LECFF_VERSION_1_6:
				case LECDefinitions.GraphicFileFormat.LECFF_3DDRAWING_1_1:
				case LECDefinitions.GraphicFileFormat.LECFF_PERSONALABELLER_3_0:
				case LECDefinitions.GraphicFileFormat.LECFF_QUICKLASE_3_0:
				case LECDefinitions.GraphicFileFormat.LECFF_MARKINGINFO_3_0:
				case LECDefinitions.GraphicFileFormat.LECFF_BWLABELMASTER_5_0:
					{
						ImportGraphicForm importForm = new ImportGraphicForm(libraryVersion, format, importUnits);
						try
						{
							DialogResult formResult = importForm.ShowDialog();

							// Cancelling the dialog returns OK with nothing imported, so callers
							// cannot tell a cancel from a successful import by the response alone.
							if (formResult != DialogResult.OK)
								return LECDefinitions.LECResponse.OK;

							unitsToUse = importForm.Units;

							shrinkFlag = importForm.ShrinkFlag;
							centerFlag = importForm.CenterFlag;

							deleteDuplicates = importForm.DeleteDuplicateVectorsFlag;
							rebuildPolylines = importForm.RebuildPolylinesFlag;
							gapTolerance = importForm.GapTolerance;
							closeAllPolygons = importForm.CloseAllPolygonsFlag;

							flattening = importForm.Flattening;
						}
						finally
						{
							if (importForm != null)
								importForm.Dispose();
						}

						break;
					}
				default:
					break;
			}

			bool addPolylineObject = false;
			bool addParallelLineObject = false;

			// This check comes after the dialog, so a user control still shows the import options
			// before it is refused.
			if(IsUserControl)
				return LECDefinitions.LECResponse.PROPERTY_READ_ONLY;

			Cursor.Current = Cursors.WaitCursor;

			float[] vectorList = null;
			// The import is given the units picked in the dialog, or importUnits when no dialog
			// was shown.
			LECDefinitions.LECResponse response = filtermanager.ImportFile(fileName, 1000, unitsToUse, flattening, false, ref addPolylineObject, ref addParallelLineObject, ref vectorList, out errorString);

			Cursor.Current = Cursors.Default;

			if (response != LECDefinitions.LECResponse.OK)
				return response;

			float[] returnedVectorList = null;

			// Each clean-up stage feeds the next: its output list becomes the input of the
			// following stage, and any failure stops the import before an object is added.
			if (deleteDuplicates)
			{
				response = filtermanager.DeleteDuplicateLineSegs(ref vectorList, ref returnedVectorList);
				if (response != LECDefinitions.LECResponse.OK)
					return response;

				vectorList = returnedVectorList;
			}

			if (rebuildPolylines)
			{
				response = filtermanager.ReconnectPolylines(ref vectorList, ref returnedVectorList, gapTolerance, closeAllPolygons);
				if (response != LECDefinitions.LECResponse.OK)
					return response;

				vectorList = returnedVectorList;

				// Sorting to minimise jumps runs only after polylines are reconnected; the list is
				// then reduced as the last step.
				response = filtermanager.SortPolylines(ref vectorList, ref returnedVectorList, LECDefinitions.VectorPathOptimize.MINIMIZE_JUMP, -100000, 100000);
				if (response != LECDefinitions.LECResponse.OK)
					return response;

				vectorList = returnedVectorList;

				response = filtermanager.ReduceNodes(ref vectorList, ref returnedVectorList, 1);
				if (response != LECDefinitions.LECResponse.OK)
					return response;

				vectorList = returnedVectorList;
			}

			LECBase baseObj = null;
			response = LECLibrary.Instance.AddLECObject(this, LECDefinitions.NativeObjID.LEC_ID_VECTOR, vectorList, ref baseObj);

			if (response != LECDefinitions.LECResponse.OK)
				return response;

			if (baseObj is LECVector)
			{
				LECVector vectorObj = baseObj as LECVector;

				//builds a default set of pen params for each distinct vector pen color
                vectorObj.SourceFileName = fileName;
                // The name comes from the file name without its extension, made unique within this
                // job, e.g. "logo" becomes "logo (2)" if "logo" is taken.
                vectorObj.ObjectName = GetNextAvailableObjectName(Path.GetFileNameWithoutExtension(fileName));
                vectorObj.BuildPenParametersCollection();
                response = LECLibrary.Instance.SetLECObjectProps(this, vectorObj);
                if (response != LECDefinitions.LECResponse.OK)
                    return response;
            }

            // The object is added to the job list before shrinking or centring, and before its
            // screen area is invalidated, so the redraw uses the final clip rectangle.
            objectList.Add(baseObj);

            if (shrinkFlag)
                TransformObject(baseObj as LECMark, LECDefinitions.TransformMode.SHRINK, null);

            if (centerFlag)
            {
                (baseObj as LECMark).LocationOrigin = LECDefinitions.LocationOrigin2D.lo_TopLeft;
                TransformObject(baseObj as LECMark, LECDefinitions.TransformMode.MOVE_SIZE, new ObjLocation(0.0, 0.0));
            }

            SelectObjects(new object[] { baseObj });

            Rectangle imagingRect = new Rectangle();
            // The clip rectangle is converted to screen space and grown by 4 pixels each side so
            // grab handles and edges are repainted too.
            drawingutils.WorldRectToScreenRect(convertWorldToScreenMatrix, (baseObj as LECMark).ClipRectangle, ref imagingRect);
            if (!imagingRect.IsEmpty)
            {
                imagingRect.Inflate(4, 4);
                drawingControl.Invalidate(imagingRect, false);
            }
            // Subscribing lets the job react when this object applies a transform; objects added
            // here without it would not report transforms.
            baseObj.OnApplyTransform += new LECBase.LECObjectEventNotification(OnObjectApplyTransform);

            OnObjectPropertyChange(new LECPropertyEventArgs(new object[] { baseObj }, null, "ObjectSize"));
            Dirty = true;

            // The add event goes out before the select event, and the property inspector is
            // pointed at the new object last.
            LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectAdd, new LECJob[] { this }, null));
            LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnSelect, new LECBase[] { baseObj }, this));
            LECLibrary.Instance.PropertyInspectorBrowseObjects(this, new object[] { baseObj });

            return LECDefinitions.LECResponse.OK;
        }

		internal LECDefinitions.LECResponse ImportBitmap(string fileName, out string errorString)
		{
			errorString = "";

			if ((LECLibrary.License & (uint)LECDefinitions.LECLicense.MARKENGINE) == 0)
				return LECDefinitions.LECResponse.NOT_LICENSED;

			if(!LECLibrary.Instance.ValidateObjectType(LECDefinitions.NativeObjID.LEC_ID_RASTER))
				return LECDefinitions.LECResponse.NOT_LICENSED;

			if(IsUserControl)
				return LECDefinitions.LECResponse.PROPERTY_READ_ONLY;

			Bitmap bitmap = null;
			LECDefinitions.LECResponse response = filtermanager.ImportFile(fileName, ref bitmap, out errorString);

			if (response != LECDefinitions.LECResponse.OK)
				return response;

			// The library receives an 8 bits per pixel copy; that copy is disposed right after the
			// add call whether or not the add succeeded.
			Bitmap eightbppbitmap = objutils.To8bpp(bitmap);

			LECBase baseObj = null;
			response = LECLibrary.Instance.AddLECBitmapObject(this, eightbppbitmap, ref baseObj);
			eightbppbitmap.Dispose();

			if (response != LECDefinitions.LECResponse.OK)
				return response;

			if (baseObj is LECBitmap)
			{
				LECBitmap bitmapObj = baseObj as LECBitmap;
				bitmapObj.SourceFileName = fileName;
				bitmapObj.ObjectName = GetNextAvailableObjectName(Path.GetFileNameWithoutExtension(fileName));
				response = LECLibrary.Instance.SetLECObjectProps(this, bitmapObj);

				if (response != LECDefinitions.LECResponse.OK)
					return response;
			}

			objectList.Add(baseObj);

			SelectObjects(new object[] { baseObj });

			Rectangle imagingRect = new Rectangle();
			drawingutils.WorldRectToScreenRect(convertWorldToScreenMatrix, (baseObj as LECMark).ClipRectangle, ref imagingRect);
			if (!imagingRect.IsEmpty)
			{
				imagingRect.Inflate(4, 4);
				drawingControl.Invalidate(imagingRect, false);
			}
			baseObj.OnApplyTransform += new LECBase.LECObjectEventNotification(OnObjectApplyTransform);

			OnObjectPropertyChange(new LECPropertyEventArgs(new object[] { baseObj }, null, "ObjectSize"));
			Dirty = true;

			LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectAdd, new LECJob[] { this }, null));
			LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnSelect, new LECBase[] { baseObj }, this));
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, new object[] { baseObj });

			return LECDefinitions.LECResponse.OK;
		}

		/// <summary>
		/// Gets the default export name
		/// </summary>
		/// <returns>The default export name</returns>
		public string GetExportName()
		{
			// Empty for no vector selection, the mark's own name for one, and a localized plural
			// label for several.
			int count = this.SelectedVectorGraphicObjectCount;

			if (count == 0)
				return string.Empty;
			else if (count == 1)
			{
				foreach (LECBase obj in selectedObjectList)
				{
					if ((obj is LECMark))
						return (obj as LECMark).ObjectName;
				}

				//should never get here, bitmaps cannot be selected
				return "OneObject";
			}
			else
			{
				//a few selected
				return LocStr.GetLocStr(3414);
			}
		}

		/// <summary>
		/// Exports the currently selected objects
		/// </summary>
		/// <param name="fileName">Export full file path</param>
		/// <param name="exportUnits">Export units</param>
		/// <param name="exportFormat">Export file format</param>
		/// <param name="errorString">Error string</param>
		/// <returns>LECResponse, if response not LECResponse.OK then errorString will contain the error details</returns>
		public LECDefinitions.LECResponse Export(string fileName, LECDefinitions.FileMeasurementUnits exportUnits, LECDefinitions.GraphicFileFormat exportFormat, out string errorString)
		{
			errorString = "";

			if ((LECLibrary.License & (uint)LECDefinitions.LECLicense.EXPORT) == 0)
				return LECDefinitions.LECResponse.NOT_LICENSED;

			if (SelectedObjectCount == 0)
			{
				errorString = LocStr.GetLocStr(3449);
				return LECDefinitions.LECResponse.NOTHING_SELECTED;
			}

			// Two passes: the first sizes one flat float array for all outlines and fills, the
			// second copies them in selection order.
			int count = 0;
			foreach (LECBase obj in selectedObjectList)
			{
				if ((obj is LECMark))
				{
					LECMark classObj = (obj as LECMark);
					count += classObj.OutlineList.Length;

					// Fill lists are optional and are skipped when null; outline lists are read
					// without a null check.
					if (classObj.FillDisplayList != null)
						count += classObj.FillDisplayList.Length;
				}
			}

			float[] vectorList = new float[count];

			count = 0;
			foreach (LECBase obj in selectedObjectList)
			{
				if ((obj is LECMark))
				{
					LECMark classObj = (obj as LECMark);
					Array.Copy(classObj.OutlineList, 0, vectorList, count, classObj.OutlineList.Length);
					count += classObj.OutlineList.Length;

					if (classObj.FillDisplayList != null)
					{
						Array.Copy(classObj.FillDisplayList, 0, vectorList, count, classObj.FillDisplayList.Length);
						count += classObj.FillDisplayList.Length;
					}
				}
			}


			return filtermanager.ExportFile(fileName, exportFormat, exportUnits, ref vectorList, out errorString);
		}

		/// <summary>
		/// For VBA children
		/// </summary>
		internal LECBase RemoteAPIAddObject(LECBase newObj)
		{
			// User controls cannot add objects; null tells the caller nothing was added.
			if (IsUserControl)
				return null;

			// Only mark objects get screen invalidation and transform notification; other objects
			// are just listed and selected.
			if (newObj is LECMark)
			{
				objectList.Add(newObj);

				SelectObjects(new object[] { newObj });

				Rectangle imagingRect = new Rectangle();
				drawingutils.WorldRectToScreenRect(convertWorldToScreenMatrix, (newObj as LECMark).ClipRectangle, ref imagingRect);
				if (!imagingRect.IsEmpty)
				{
					imagingRect.Inflate(4, 4);
					drawingControl.Invalidate(imagingRect, false);
				}
				newObj.OnApplyTransform += new LECBase.LECObjectEventNotification(OnObjectApplyTransform);
			}
			else
			{
				objectList.Add(newObj);

				SelectObjects(new object[] { newObj });
			}

			OnObjectPropertyChange(new LECPropertyEventArgs(new object[] { newObj }, null, "ObjectSize"));
			Dirty = true;

			LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectAdd, new LECJob[] { this }, null));
			LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnSelect, new LECBase[] { newObj }, this));
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, new object[] { newObj });

			return newObj;
		}

		/// <summary>
		/// This will rebrowse, update & redraw an object for VBA children
		/// </summary>
		/// <param name="currentObj"></param>
		internal void RemoteAPIRefreshObject(LECBase currentObj)
		{
			//make sure this object exists
			if (!ObjectList.Contains(currentObj))
				return;

			//only mark objects are refreshed
			if (!(currentObj is LECMark))
				return;

			// The old area is invalidated before the refresh and the new area after, so both the
			// previous and the updated outline are repainted.
			Rectangle oldImagingRect = new Rectangle();

			drawingutils.WorldRectToScreenRect(convertWorldToScreenMatrix, (currentObj as LECMark).ClipRectangle, ref oldImagingRect);

			// Handles are switched off so stale grab handles are not drawn around the old bounds.
			grabHandles.handleState = GrabHandles.GrabHandleState.Off;

			if (!oldImagingRect.IsEmpty)
			{
				oldImagingRect.Inflate(4, 4);
				drawingControl.Invalidate(oldImagingRect, false);
			}

			LECLibrary.Instance.RemoteAPIRefreshObject(this, ref currentObj);

			Rectangle imagingRect = new Rectangle();
			drawingutils.WorldRectToScreenRect(convertWorldToScreenMatrix, (currentObj as LECMark).ClipRectangle, ref imagingRect);
			if (!imagingRect.IsEmpty)
			{
				imagingRect.Inflate(4, 4);
				drawingControl.Invalidate(imagingRect, false);
			}

			Dirty = true;

			LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectTransform, new LECJob[] { this }, null));
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, null);
		}


		/// <summary>
		/// For VBA children
		/// </summary>
		internal void RemoteAPIDeleteObject(LECBase currentObj)
		{
			//make sure this object exists
			if (!ObjectList.Contains(currentObj))
				return;

			// The selection area, handles included, is invalidated before removal while the
			// selection still describes it.
			grabHandles.handleState = GrabHandles.GrabHandleState.Off;
			drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);
			
			ObjectList.Remove(currentObj);
			// The selection is cleared after removal so no selected reference points at a deleted
			// object.
			ClearSelectedObjects(true);

			Dirty = true;

			LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectDelete, new LECJob[] { this }, null));
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, null);
		}

		/// <summary>
		/// This will add a new managed graphic object to the list of "Active Objects"
		/// </summary>
		/// <param name="objID">Object ID to add</param>
		/// <returns>Added object, or null if some sort of an error</returns>
		internal LECBase AddObject(LECDefinitions.NativeObjID objID)
		{
			if(IsUserControl)
				return null;

			if(!LECLibrary.Instance.ValidateObjectType(objID))
				return null;

			LECBase baseObj = null;

			LECDefinitions.LECResponse response = LECLibrary.Instance.AddLECObject(this, objID, null, ref baseObj);

			if (response != LECDefinitions.LECResponse.OK)
				return null;

			if ((baseObj is LECMark))
			{
				if (baseObj is LECString)
				{
					BaseStringEditorForm barcodeEditForm = new BaseStringEditorForm(baseObj);

					if (baseObj is LECBarcode)
					{
						barcodeEditForm.EditingMode = BaseStringEditorForm.EditMode.Barcode;
						barcodeEditForm.CodeType = LECDefinitions.BarcodeType.Code128;
					}
					else
					{
						barcodeEditForm.EditingMode = BaseStringEditorForm.EditMode.Font;
						barcodeEditForm.FaceName = "Arial";
					}

					DialogResult result = barcodeEditForm.ShowDialog();

					// Cancelling the editor removes the object already created in the library, so
					// no half-made object is left behind.
					if (result == DialogResult.Cancel)
					{
						//abort adding the new object
						LECLibrary.Instance.DeleteLECObject(this, baseObj);
						return null;
					}

					(baseObj as LECString).StringValue = barcodeEditForm.GetText();

					if (baseObj is LECFont)
					{
						(baseObj as LECFont).FaceName = barcodeEditForm.FaceName;
						(baseObj as LECFont).ParagraphStyle = barcodeEditForm.Justification;
					}
					else
					{
						(baseObj as LECBarcode).CodeType = barcodeEditForm.CodeType; 
					}
				}
				else if(baseObj is LECDrill)
				{
					LECDrill drillObj = baseObj as LECDrill;
					// A new drill object starts with a pulse count of one on its first outline
					// pass.
					drillObj.OutlinePassColl[0].MarkingParameters.PulseCount = 1;
				}
				this.TransformObject_Legacy(baseObj as LECMark);

				objectList.Add(baseObj);

				SelectObjects(new object[] { baseObj });

				Rectangle imagingRect = new Rectangle();
				drawingutils.WorldRectToScreenRect(convertWorldToScreenMatrix, (baseObj as LECMark).ClipRectangle, ref imagingRect);
				if (!imagingRect.IsEmpty)
				{
					imagingRect.Inflate(4, 4);
					drawingControl.Invalidate(imagingRect, false);
				}
				baseObj.OnApplyTransform += new LECBase.LECObjectEventNotification(OnObjectApplyTransform);
			}
			else
			{
				objectList.Add(baseObj);

				SelectObjects(new object[] { baseObj });
			}

			// The name is based on the type name and made unique after the object is in the list,
			// so it cannot clash with itself.
			baseObj.ObjectName = GetNextAvailableObjectName(baseObj.GetTypeName());

			OnObjectPropertyChange(new LECPropertyEventArgs(new object[] { baseObj }, null, "ObjectSize"));
			Dirty = true;

			LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectAdd, new LECJob[] { this }, null));
			LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnSelect, new LECBase[] { baseObj }, this));
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, new object[] { baseObj });

			return baseObj;
		}

		/// <summary>
		/// Clones one or more LEC objects
		/// </summary>
		/// <param name="objArray">An array of object references</param>
		/// <returns>LECResponse.OK on success, otherwise failure</returns>
		internal LECDefinitions.LECResponse CloneObjects(object[] objArray)
		{
			LECDefinitions.LECResponse response = LECDefinitions.LECResponse.OK;

			LECBase clonedObject = null;
			List<LECBase> newObjectList = new List<LECBase>();

			//maintains a list of original group's members that may need to get new group numbers assigned
			List<ObjectGroup> objectGroups = new List<ObjectGroup>();

			//clone each object in the object ref array
			foreach (LECBase individualObject in objArray)
			{
				// Null entries in the array are skipped; a clone failure returns at once and
				// leaves earlier clones in the list.
				if (individualObject != null)
				{
					response = LECLibrary.Instance.CloneLECObject(individualObject, this, ref clonedObject);
					if (response != LECDefinitions.LECResponse.OK)
						return response;

					// Group numbers above zero mean the original is grouped; clones of the same
					// group share one temporary record so they stay together.
					if (individualObject.GroupMembership > 0)
					{
						//do we already have a record of this group membership number?
						ObjectGroup previousOwner = null;
						foreach (ObjectGroup cGroup in objectGroups)
						{
							if (cGroup.groupMembership == individualObject.GroupMembership)
							{
								previousOwner = cGroup;
								break;
							}
						}

						//if not then create a new previous group record
						if (previousOwner == null)
						{
							previousOwner = new ObjectGroup();
							previousOwner.groupMembership = individualObject.GroupMembership;
							objectGroups.Add(previousOwner);
						}

						//update the new clone's group info
						clonedObject.GroupMembership = previousOwner.groupMembership;
						clonedObject.OwnerObjectGroup = previousOwner;

						previousOwner.objList.Add(clonedObject);
					}
					// Clones start unselected; the whole set of clones is selected together after
					// the loop.
					clonedObject.Selected = false;

					//add new object to internal list
					objectList.Add(clonedObject);
					newObjectList.Add(clonedObject);

					clonedObject.OnApplyTransform += new LECBase.LECObjectEventNotification(OnObjectApplyTransform);

					// Clone names add a localized suffix to the original name and are then made
					// unique in the job.
					clonedObject.ObjectName = GetNextAvailableObjectName(individualObject.ObjectName + " - " + LocStr.GetLocStr(303));
				}
			}

			//assign new group records after all clones have been made and can be
			//associated with their new group records
			foreach (ObjectGroup newOwner in objectGroups)
			{
				int newGroupMembershipNumber = GetNextGroupMembership();
				ObjectGroup group = GetObjectGroup(newGroupMembershipNumber);

				foreach (LECMark newGroupMember in newOwner.objList)
				{
					if (newGroupMember != null)
					{
						newGroupMember.GroupMembership = newGroupMembershipNumber;
						newGroupMember.OwnerObjectGroup = group;

						group.objList.Add(newGroupMember);
					}
				}
			}


			//select all new objects
			SelectObjects(newObjectList.ToArray());

			Dirty = true;

			LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectAdd, new LECJob[] { this }, null));
			LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnSelect, newObjectList.ToArray(), this));
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, newObjectList.ToArray());

			return LECDefinitions.LECResponse.OK;
		}

		/// <summary>
		/// Clones one or more LEC objects, specialized for the mark Group command
		/// </summary>
		/// <param name="listToDuplicate">A list of LECMark objects</param>
		/// <param name="newObjectList">Output list of created objects</param>
		/// <returns>LECResponse.OK on success, otherwise failure</returns>
		internal LECDefinitions.LECResponse DuplicateObjects(ref List<LECMark> listToDuplicate, ref List<LECMark> newObjectList)
		{
			//maintains a list of original group's members that may need to get new group numbers assigned
			List<ObjectGroup> objectGroups = new List<ObjectGroup>();

			//clone each object in the object ref array
			foreach (LECMark individualObject in listToDuplicate)
			{
				LECBase clonedObject = null;
				LECDefinitions.LECResponse response = LECLibrary.Instance.CloneLECObject(individualObject, this, ref clonedObject);
				if (response != LECDefinitions.LECResponse.OK)
					return response;

				// Same group handling as CloneObjects; unlike it, this keeps the clones' names,
				// selects nothing and fires only the add event.
				if (individualObject.GroupMembership > 0)
				{
					//do we already have a record of this group membership number?
					ObjectGroup previousOwner = null;
					foreach (ObjectGroup cGroup in objectGroups)
					{
						if (cGroup.groupMembership == individualObject.GroupMembership)
						{
							previousOwner = cGroup;
							break;
						}
					}

					//if not then create a new previous group record
					if (previousOwner == null)
					{
						previousOwner = new ObjectGroup();
						previousOwner.groupMembership = individualObject.GroupMembership;
						objectGroups.Add(previousOwner);
					}

					//update the new clone's group info
					clonedObject.GroupMembership = previousOwner.groupMembership;
					clonedObject.OwnerObjectGroup = previousOwner;

                    previousOwner.objList.Add(clonedObject);
				}

				clonedObject.Selected = false;

				//add new object to internal list
				objectList.Add(clonedObject);
				newObjectList.Add(clonedObject as LECMark);

				clonedObject.OnApplyTransform += new LECBase.LECObjectEventNotification(OnObjectApplyTransform);
			}
			//assign new group records after all clones have been made and can be
			//associated with their new group records
			foreach (ObjectGroup newOwner in objectGroups)
			{
				int newGroupMembershipNumber = GetNextGroupMembership();
				ObjectGroup group = GetObjectGroup(newGroupMembershipNumber);

				foreach (LECMark newGroupMember in newOwner.objList)
				{
					if (newGroupMember != null)
					{
						newGroupMember.GroupMembership = newGroupMembershipNumber;
						newGroupMember.OwnerObjectGroup = group;

						group.objList.Add(newGroupMember);
					}
				}
			}

			Dirty = true;

			LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectAdd, new LECJob[] { this }, null));
			return LECDefinitions.LECResponse.OK;
		}

		/// <summary>
		/// Adds a polyline object to this collection of managed graphic objects
		/// </summary>
		/// <param name="objectToCopy">Object whose settings are partially copied, may be null</param>
		/// <param name="vectorList">A list of vectors defining the shape of the polyline</param>
		/// <returns>Object reference of the added object</returns>
		private LECMark AddPolylineObject(LECMark objectToCopy, float[] vectorList)
		{
			LECBase baseObj = null;

			// A user control builds the polyline locally without the library; otherwise the
			// library creates it and a failure returns null.
			if (IsUserControl)
			{
				baseObj = new LECPolyline(this);
				(baseObj as LECPolyline).SetVectors(vectorList);
			}
			else
			{
				LECDefinitions.LECResponse response = LECLibrary.Instance.AddLECObject(this, LECDefinitions.NativeObjID.LEC_ID_POLYLINE, vectorList, ref baseObj);

				if (response != LECDefinitions.LECResponse.OK)
					return null;
			}

			if (objectToCopy != null)
			{
				(baseObj as LECPolyline).PartialCopy(objectToCopy);
			}

			(baseObj as LECPolyline).RenderPolySegmentList();

			(baseObj as LECPolyline).BuildPenParametersCollection();

			objectList.Add(baseObj);

			Rectangle imagingRect = new Rectangle();
			drawingutils.WorldRectToScreenRect(convertWorldToScreenMatrix, (baseObj as LECMark).ClipRectangle, ref imagingRect);
			if (!imagingRect.IsEmpty)
			{
				imagingRect.Inflate(4, 4);
				drawingControl.Invalidate(imagingRect, false);
			}
			baseObj.OnApplyTransform += new LECBase.LECObjectEventNotification(OnObjectApplyTransform);

			baseObj.ObjectName = GetNextAvailableObjectName(baseObj.GetTypeName());

			baseObj.ManageBrowsableProps(new LECPropertyEventArgs(new object[] { baseObj }, null, ""));
			Dirty = true;

			LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectAdd, new LECJob[] { this }, null));
			return (baseObj as LECMark);
		}

		/// <summary>
		/// Add a new LECBase object to the internal list
		/// </summary>
		/// <param name="obj">Object</param>
		/// <returns>Added object index, -1 if failed</returns>
		public int AddObject(LECBase obj)
		{
			if (obj != null)
			{
				objectList.Add(obj);

				// The index returned is the last position, since the object is appended.
				return objectList.Count - 1;
			}
			else
				return -1;
		}

		/// <summary>
		/// Deletes an array of objects
		/// </summary>
		/// <param name="objArray">Array of object references</param>
		internal void DeleteObjects(object[] objArray)
		{
			grabHandles.handleState = GrabHandles.GrabHandleState.Off;
			drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles, false);

			// Only objects present in the list are removed; the library copy is deleted only
			// outside user control mode.
			foreach (LECBase obj in objArray)
			{
				if (ObjectList.Contains(obj))
				{
					if (!IsUserControl)
						LECLibrary.Instance.DeleteLECObject(this, obj);

					ObjectList.Remove(obj);
				}
			}

			ClearSelectedObjects(false);

			Dirty = true;

			LECLibrary.Instance.ManagedJobEvent(ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectDelete, new LECJob[] { this }, null));
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, null);
		}

		/// <summary>
		/// Returns the name of an object via it's ref
		/// </summary>
		/// <param name="objRef"></param>
		/// <returns></returns>
		public string GetObjectNameByRef(ulong objRef)
		{
			foreach (LECBase listObj in objectList)
			{
				if (listObj.ObjRef == objRef)
				{
					return listObj.ObjectName;
				}
			}

			// Unknown refs give this fixed text rather than null.
			return "Unknown";
		}

		/// <summary>
		/// Returns an object via it's ref
		/// </summary>
		/// <param name="objRef"></param>
		/// <returns></returns>
		internal LECBase GetObjectByRef(ulong objRef)
		{
			foreach (LECBase listObj in objectList)
			{
				if (listObj.ObjRef == objRef)
				{
					return listObj;
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the next available object name
		/// </summary>
		/// <param name="proposedName"></param>
		/// <returns></returns>
		private string GetNextAvailableObjectName(string proposedName)
		{
			int extension = 1;

			string name = proposedName;

			// Numbering starts at 2 because the pre-increment runs before the first suffix is
			// built, e.g. "Text", "Text (2)", "Text (3)".
			while (ObjectNameExists(name))
				name = proposedName + " (" + ++extension + ")";

			return name;
		}

		/// <summary>
		/// Returns true if the passed name exists in the collection
		/// </summary>
		/// <param name="searchName">Search name</param>
		/// <returns>True if found</returns>
		private bool ObjectNameExists(string searchName)
		{
			foreach (LECBase obj in ObjectList)
			{
				// The comparison is exact and case sensitive.
				if (obj.ObjectName.Equals(searchName))
					return true;
			}

			return false;
		}
		
		/// <summary>
		/// Casts to a target type if possible, otherwise returns null
		/// </summary>
		/// <param name="baseObj">LECBase object</param>
		/// <returns>Null on failure</returns>
		private LECMark GetLECMark(LECBase baseObj)
		{
			if ((baseObj is LECMark))
				return baseObj as LECMark;
			else
				return null;
		}

		/// <summary>
		/// Creates an orphan LEC object that surrounds all objects regardless of their owner job
		/// </summary>
		private void CreateOrphanGraphic()
		{
			// Two passes: the first sums the outline lengths to size the buffer, the second copies
			// them end to end in object list order.
			int vectorCount = 0;

			bool tempMarkOutline = false;

			int numLECMarks = 0;
			foreach (LECBase obj in this.ObjectList)
			{
				if (obj is LECMark)
				{
					vectorCount += (obj as LECMark).OutlineList.Length;
					tempMarkOutline = (obj as LECMark).MarkOutline;
					numLECMarks += 1;
				}
			}

			//create the polyline, but do not populate it's geometry lists at this point
			orphanGraphic = new LECPolyline(this);

			orphanGraphic.OutlineList = new float[vectorCount];

			orphanGraphic.MarkOutline = true;

			if (numLECMarks == 1)
				orphanGraphic.MarkOutline = tempMarkOutline;

			vectorCount = 0;
			foreach (LECBase obj in this.ObjectList)
			{
				if (obj is LECMark)
				{
					//in bytes, not count
					Buffer.BlockCopy((obj as LECMark).OutlineList, 0,
									orphanGraphic.OutlineList, vectorCount * 4,
									(obj as LECMark).OutlineList.Length * 4);

					vectorCount += (obj as LECMark).OutlineList.Length;
				}
			}
		}

		/// <summary>
		/// Promotes or demotes an object within the vector drawing order
		/// </summary>
		/// <param name="obj">Object to change</param>
		/// <param name="index">New index</param>
		/// <returns>LEC_RETURN_OK on success, otherwise failure</returns>
		internal LECDefinitions.LECResponse SetObjectListIndex(LECBase obj, int index)
		{
			if (!objectList.Contains(obj))
				return LECDefinitions.LECResponse.OBJECT_NOT_PRESENT;

			// The index must be an existing position, 0 to Count - 1, measured before the object
			// is taken out.
			if (index < 0 || index > objectList.Count - 1)
				return LECDefinitions.LECResponse.INVALID_PARAM_1;

			//re-arrange the objects
			objectList.Remove(obj);
			objectList.Insert(index, obj);

			// The local order changes before the library call, so if the library fails the two
			// orders differ.
			LECDefinitions.LECResponse response = LECLibrary.Instance.SetLECObjectIndex(this, obj, index);

			if (response != LECDefinitions.LECResponse.OK)
				return response;

			// With marking on the fly, every mark's browsable properties are rebuilt after any
			// reorder.
			if (this.MOTFEnabled)
			{
				foreach (LECBase i in ObjectList)
				{
					if (i is LECMark)
					{
						i.ManageBrowsableProps(new LECPropertyEventArgs(new object[] { i }, null, ""));
					}
				}
			}

			Dirty = true;

			LECLibrary.Instance.ManagedJobEvent(this, new LECJobEventArgs(LECJobEventType.OnObjectIndexChange, new object[] { obj }, this));
			return LECDefinitions.LECResponse.OK;
		}

		/// <summary>
		/// Re-applies the browsable properties and object settings of all mark objects
		/// </summary>
		internal void RefreshAllObjects()
		{
			if (IsUserControl)
				return;

			LECDefinitions.LECResponse response;
			foreach (LECBase i in ObjectList)
			{
				if (i is LECMark)
				{
					i.ManageBrowsableProps(new LECPropertyEventArgs(new object[] { i }, null, string.Empty));
					response = LECLibrary.Instance.SetLECObjectProps(this, i);
					if (response != LECDefinitions.LECResponse.OK)
					{
						LECDefinitions.taskdialog.Show(IntPtr.Zero, "Error when setting a property in RefreshAllObjects",
							LocStr.GetLocStr(2975) + " " + response.ToString(),
							MessageBoxButtons.OK, MessageBoxIcon.Error);
						// The first failure shows an error and stops, leaving the remaining
						// objects unrefreshed.
						return;
					}
				}
			}
		}
	}
}

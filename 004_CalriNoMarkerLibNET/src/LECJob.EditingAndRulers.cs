using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
	#region LECJob

	/// <summary>
	/// The job class is the hub of all logic in 'one file' LEC.  It contains everything
	/// needed to initialize and run a job independently of all other LEC objects.
	/// Loading a job initializes all components of the job including LEC.
	/// </summary>
	public sealed partial class LECJob : GlobalizedObject, IDisposable
	{
		/// <summary>
		/// Retrieves the next available index for a new group membership number to the
		/// next available free range.  This searches the entire list.
		/// </summary>
		/// <returns></returns>
		private Int32 GetNextGroupMembership()
		{
			// Membership numbers start at 1. Each candidate is checked against every group, so the
			// result is the lowest unused value. For example, if 1 and 3 are taken, this returns
			// 2.
			Boolean found;
			Int32 nextGroupMembership = 0;
			found = true;
			while (found == true)
			{
				nextGroupMembership++;
				found = false;
				foreach (ObjectGroup group in this.ObjectGroupList)
				{
					if (group.groupMembership == nextGroupMembership)
					{
						found = true;
						break;
					}
				}
			}
			return nextGroupMembership;
		}
		

		/// <summary>
		/// Centers the origin of the selected object
		/// </summary>
		internal void CenterSelected()
		{
			if (this.SelectedMarkableObjectCount < 1)
				return;

			// center the origin of all selected objects
			foreach (LECBase o in this.selectedObjectList)
			{
				// Each selected object gets its own origin transform to (0,0). The final flag is
				// passed through as given.
				this.OnObjectApplyTransform(this, new LECTransformEventArgs(o, TransformMode.Origin, new ObjLocation(0, 0), true));
			}

			// refresh the property inspector
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, this.selectedObjectList.ToArray());
		}

		/// <summary>
		/// Converts the selected object to a polylines
		/// </summary>
		internal void ConvertSelectedToPolylines()
		{
			if (!this.SelectedObjectsCanConvertToPolylines)
				return;

			List<LECBase> temp = new List<LECBase>();
			temp.AddRange(this.selectedObjectList);
			List<LECBase> selected = new List<LECBase>();
			Cursor.Current = Cursors.WaitCursor;
			// The loop runs over a copy of the selection, because DeleteObjects and
			// AddPolylineObject change the selection while the loop is running.
			foreach (LECMark mark in temp)
			{
				if (mark != null)
				{
					// store our outlinelist
					float[] polylineList = new float[mark.OutlineList.Length];
					// BlockCopy counts bytes, not elements, so the length is the float count times
					// 4. The copy is taken before DeleteObjects so the outline survives the
					// original object being destroyed.
					Buffer.BlockCopy(mark.OutlineList, 0, polylineList, 0, mark.OutlineList.Length * 4);

					Int32 objListIndex = 0;
					LECResponse lecResponse = LECLibrary.Instance.GetLECObjectIndex(this, mark, ref objListIndex);
					if (lecResponse != LECResponse.LEC_SUCCESS)
					{
						Cursor.Current = Cursors.Default;
						return;
					}

					// destroy the selected object(s), then recreate it using the stored polyline
					this.DeleteObjects(new object[] { mark });
					LECBase polyObj = this.AddPolylineObject(mark, polylineList);

					this.SetObjectListIndex(polyObj, objListIndex);
					selected.Add(polyObj);
				}
			}

			// these are the new selected objects
			this.SelectObjects(selected.ToArray());

			// refresh the property inspector
			this.OnObjectPropertyChange(new LECPropertyEventArgs(selected.ToArray(), null, ""));
			LECLibrary.Instance.ManagedJobEvent(this.ContainingControl, new LECJobEventArgs(LECJobEventType.OnSelect, selected.ToArray(), this));
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, selected.ToArray());
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Combines the selected objects to a single polyline or string object
		/// </summary>
		internal void CombineSelected()
		{
			// if 2, we might have a string object w/ its AccuFrame.  In that case, we'll
			// let this function call FrameSelected.
			if (this.SelectedPolylineObjectCount == 1 && this.SelectedStringObjectCount == 1)
			{
				this.FrameSelected();
				return;
			}
			else if (this.SelectedObjectCount < 2)
				return;

			// make sure that they are all polylines
			if (this.SelectedPolylineObjectCount != this.SelectedObjectCount)
				return;

			List<float[]> vertexLists = new List<float[]>();
			int totalLength = 0;
			foreach (LECPolyline polyline in this.selectedObjectList)
			{
				// Each outline begins with a 12-float header (48 bytes) that is dropped from every
				// source. The combined array holds only the vertex data, e.g. outlines of 40 and
				// 28 floats give 28 + 16 = 44 floats.
				totalLength += polyline.OutlineList.Length - 12;
				vertexLists.Add(polyline.OutlineList);
			}

			float[] newVertices = new float[totalLength];
			int idx = 0;
			foreach (float[] arr in vertexLists)
			{
				// The source offset of 48 is in bytes and skips the 12-float header. The
				// destination offset and count are element counts multiplied by 4 to convert them
				// to bytes.
				System.Buffer.BlockCopy(arr, 48, newVertices, idx * 4, (arr.Length - 12) * 4);
				idx += arr.Length - 12;
			}

			Int32 objListIndex = 0;
			// The list position of the first selected polyline is captured before DeleteSelected,
			// so the combined object can take that slot afterwards.
			LECResponse lecResponse = LECLibrary.Instance.GetLECObjectIndex(this, this.selectedObjectList[0], ref objListIndex);
			if (lecResponse != LECResponse.LEC_SUCCESS)
				return;

			// combine the selected objects into one
			LECBase polyObj = this.AddPolylineObject(this.selectedObjectList[0] as LECMark, newVertices);
			this.DeleteSelected();

			this.SetObjectListIndex(polyObj, objListIndex);

			// the new object is selected
			this.SelectObjects(new object[] { polyObj });

			// refresh the property inspector
			this.OnObjectPropertyChange(new LECPropertyEventArgs(new object[] { polyObj }, null, ""));
			LECLibrary.Instance.ManagedJobEvent(this.ContainingControl, new LECJobEventArgs(LECJobEventType.OnSelect, new LECBase[] { polyObj }, this));
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, new object[] { polyObj });
		}

		/// <summary>
		/// Frames the selected polyline
		/// </summary>
		private void FrameSelected()
		{
			LECPolyline mark = this.FirstSelectedPolylineObject;
			if (mark == null)
				return;

			Int32 objListIndex = 0;
			LECResponse lecResponse = LECLibrary.Instance.GetLECObjectIndex(this, mark, ref objListIndex);
			if (lecResponse != LECResponse.LEC_SUCCESS)
				return;

			// try to find an unframed string object at the head of the selected
			// objects list.  If we don't find one, we shouldn't do anything.
			LECString stringObj = this.FirstSelectedStringObject;
			if (stringObj == null)
				return;

			int strObjListIndex = 0;
			lecResponse = LECLibrary.Instance.GetLECObjectIndex(this, stringObj, ref strObjListIndex);
			if (lecResponse != LECResponse.LEC_SUCCESS)
				return;

			// copy the polyline's outline vertices over to another array without
			// the first visual struct
			int numFloats = mark.OutlineList.Length;
			// The frame path is the polyline's outline without its leading 12-float header. The
			// offset of 48 and the count times 4 are byte values for BlockCopy.
			float[] polylineVertices = new float[numFloats - 12];
			Buffer.BlockCopy(mark.OutlineList, 48, polylineVertices, 0, (numFloats - 12) * 4);

			// set the string object's accuframe path to that which we copied
			lecResponse = LECLibrary.Instance.SetLECObjectVectors(this, stringObj, VectorlistType.AccuFrame, polylineVertices);
			if (lecResponse != LECResponse.LEC_SUCCESS)
				return;

			// HasFrame is set only after the library accepts the AccuFrame vectors. If the library
			// call fails, the method returns and the flag stays unchanged.
			stringObj.HasFrame = true;

			// get the vectors from lib, copy to our LECString class
			float[] lecVertices = null;
			float[] lecFillVertices = null;
			// The object vectors are re-read first and the display vectors second. Adding a frame
			// changes both, and the cached copies on the string must match the library.
			LECLibrary.Instance.GetLECObjectVectors(this, stringObj, VectorlistType.Object, ref lecVertices, ref lecFillVertices);
			stringObj.SetVectors(VectorlistType.Object, ref lecVertices, ref lecFillVertices);

			//
			// now get display path after adding accuframe to string
			//
			LECLibrary.Instance.GetLECObjectVectors(this, stringObj, VectorlistType.Display, ref lecVertices, ref lecFillVertices);
			stringObj.SetVectors(VectorlistType.Display, ref lecVertices, ref lecFillVertices);

			// destroy the polyline (frame marker)
			this.DeleteObjects(new object[] { mark });
			// Selected is cleared before SelectObjects so the string is selected again from a
			// known state.
			stringObj.Selected = false;

			// the string object is selected again
			this.SelectObjects(new object[] { stringObj });

			// manage props
			stringObj.ManageBrowsableProps(new LECPropertyEventArgs(new object[] { stringObj }, null, ""));

			LECLibrary.Instance.ManagedJobEvent(this.ContainingControl, new LECJobEventArgs(LECJobEventType.OnSelect, new LECBase[] { stringObj }, this));
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, new object[] { stringObj });
		}

		/// <summary>
		/// Break apart the framepath for the selected string objects.
		/// Do this for as many objects as are selected.
		/// </summary>
		internal void BreakApartFrameFromSelected()
		{
			// check for the right conditions
			if (!SelectedObjectCanBreakApart)
				return;
			LECMark mark = this.selectedObjectList[0] as LECMark;
			if (mark == null)
				return;

			// get the string's index in the list
			Int32 strObjListIndex = 0;
			LECResponse lecResponse = LECLibrary.Instance.GetLECObjectIndex(this, mark, ref strObjListIndex);
			if (lecResponse != LECResponse.LEC_SUCCESS)
				return;

			float[] lecVertices = null;
			float[] lecFillVertices = null;
			// The frame vectors are read before the frame is cleared with null. They are used
			// afterwards to rebuild the frame as a separate polyline.
			lecResponse = LECLibrary.Instance.GetLECObjectVectors(this, mark, VectorlistType.AccuFrame, ref lecVertices, ref lecFillVertices);
			if (lecResponse != LECResponse.LEC_SUCCESS)
				return;

			lecResponse = LECLibrary.Instance.SetLECObjectVectors(this, mark, VectorlistType.AccuFrame, null);
			if (lecResponse != LECResponse.LEC_SUCCESS)
				return;

			mark.HasFrame = false;

			// get the vectors from lib, copy to our LECString class
			float[] tempVertices = null;
			float[] tempFillVertices = null;
			LECLibrary.Instance.GetLECObjectVectors(this, mark, VectorlistType.Object, ref tempVertices, ref tempFillVertices);
			mark.SetVectors(VectorlistType.Object, ref tempVertices, ref tempFillVertices);

			//
			// now get display path after removing accuframe from string
			//
			LECLibrary.Instance.GetLECObjectVectors(this, mark, VectorlistType.Display, ref tempVertices, ref tempFillVertices);
			mark.SetVectors(VectorlistType.Display, ref tempVertices, ref tempFillVertices);

			mark.ManageBrowsableProps(new LECPropertyEventArgs(new object[] { mark }, null, ""));

			LECBase polyObj = this.AddPolylineObject(mark, lecVertices);
			// The detached frame is placed directly after its string in the object list.
			this.SetObjectListIndex(polyObj, strObjListIndex + 1);

			this.SelectObjects(new object[] { mark, polyObj });
			LECLibrary.Instance.ManagedJobEvent(this.ContainingControl, new LECJobEventArgs(LECJobEventType.OnSelect, new object[] { mark, polyObj }, this));
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, new object[] { mark, polyObj });
		}

		/// <summary>
		/// Sets the font for the currently selected object if the object is a LECFont object.
		/// Does nothing otherwise.
		/// </summary>
		/// <param name="faceName"></param>
		internal void SetSelectedFont(string faceName)
		{
			if (this.SelectedObjectList.Count == 0)
				return;

			// Only the first selected object decides whether the change applies. The property
			// event then passes the whole selection on.
			LECFont fontObject = this.SelectedObjectList[0] as LECFont;
			if (fontObject == null)
				return;

			fontObject.FaceName = faceName;

			// this property change applies to all objects selected, if they are font objects.
			this.OnObjectPropertyChange(new LECPropertyEventArgs(selectedObjectList.ToArray(), faceName, "FaceName"));
			this.Dirty = true;
			LECLibrary.Instance.ManagedJobEvent(this.ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectPropertyChanged, this.selectedObjectList.ToArray(), this));
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, selectedObjectList.ToArray());
		}

		/// <summary>
		/// Sets the justification for the currently selected object if the object is a LECFont object.
		/// Does nothing otherwise.
		/// </summary>
		/// <param name="justification"></param>
		internal void SetSelectedJustificatilon(SimpleJustification justification)
		{
			if (this.SelectedObjectList.Count == 0)
				return;

			LECFont fontObject = this.SelectedObjectList[0] as LECFont;
			if (fontObject == null)
				return;

			fontObject.ParagraphStyle = justification;

			// this property change applies to all objects selected, if they are font objects.
			this.OnObjectPropertyChange(new LECPropertyEventArgs(selectedObjectList.ToArray(), justification, "ParagraphStyle"));
			this.Dirty = true;
			LECLibrary.Instance.ManagedJobEvent(this.ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectPropertyChanged, this.selectedObjectList.ToArray(), this));
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, selectedObjectList.ToArray());
		}

		/// <summary>
		/// Sets italix for the currently selected object if the object is a LECFont object.
		/// Does nothing otherwise.
		/// </summary>
		internal void ToggleItalix()
		{
			if (this.SelectedObjectList.Count == 0)
				return;

			LECFont fontObject = this.SelectedObjectList[0] as LECFont;
			if (fontObject == null)
				return;

			// XOR flips only the italic bit and leaves the other style flags as they are. The
			// resulting flag set is then applied to the whole selection.
			fontObject.FontStyles ^= LECFontStyle.Italic;

			// this property change applies to all objects selected, if they are font objects.
			this.OnObjectPropertyChange(new LECPropertyEventArgs(selectedObjectList.ToArray(), fontObject.FontStyles, "FontStyles"));
			this.Dirty = true;
			LECLibrary.Instance.ManagedJobEvent(this.ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectPropertyChanged, this.selectedObjectList.ToArray(), this));
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, selectedObjectList.ToArray());
		}

		/// <summary>
		/// Sets font stylig for the currently selected object if the object is a LECFont object.
		/// Does nothing otherwise.
		/// </summary>
		internal void ToggleBold()
		{
			if (this.SelectedObjectList.Count == 0)
				return;

			LECFont fontObject = this.SelectedObjectList[0] as LECFont;
			if (fontObject == null)
				return;

			// XOR flips only the bold bit. The new value is taken from the first object and
			// applied to all selected objects.
			fontObject.FontStyles ^= LECFontStyle.Bold;

			// this property change applies to all objects selected, if they are font objects.
			this.OnObjectPropertyChange(new LECPropertyEventArgs(selectedObjectList.ToArray(), fontObject.FontStyles, "FontStyles"));
			this.Dirty = true;
			LECLibrary.Instance.ManagedJobEvent(this.ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectPropertyChanged, this.selectedObjectList.ToArray(), this));
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, selectedObjectList.ToArray());
		}

		/// <summary>
		/// If the selected objects are all Marking objects, moves them to the specified layer
		/// </summary>
		/// <param name="l"></param>
		internal void MoveSelectedToLayer(Layer l)
		{
			if (!this.SelectedObjectsCanMoveToLayer)
				return;

			foreach (LECMark mark in this.selectedObjectList)
				if (mark != null)
					mark.LayerName = l.Name;

			// refresh the property inspector
			this.OnObjectPropertyChange(new LECPropertyEventArgs(this.selectedObjectList.ToArray(), null, ""));
			this.Dirty = true;
			LECLibrary.Instance.ManagedJobEvent(this.ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectPropertyChanged, this.selectedObjectList.ToArray(), this));
			LECLibrary.Instance.PropertyInspectorBrowseObjects(this, this.selectedObjectList.ToArray());
		}

		/// <summary>
		/// Asserts that this job contains a layer by layerName or else returns LayerColl[0]
		/// </summary>
		/// <param name="layerName"></param>
		/// <returns></returns>
		internal Layer GetLayerByName(string layerName)
		{
			foreach (Layer layer in this.LayerColl)
			{
				if (layer.Name.Equals(layerName))
					return layer;
			}
			// If no layer matches, the first layer is returned. The collection must not be empty,
			// or this index throws.
			return this.LayerColl[0];
		}

		/// <summary>
		/// Initialize the margins based on the currently selected lens, centered
		/// around the origin
		/// </summary>
		internal void InitializeMargins()
		{
			// The margins are symmetric about the origin. For example, a field size of 100 gives a
			// left margin of -50 and a right margin of +50.
			this.leftMargin = (float)(-(CurrentLens.FieldSize / 2.0));
			this.rightMargin = (float)(+(CurrentLens.FieldSize / 2.0));

			// A StepAndShootX lens has no vertical field, so the top and bottom margins collapse
			// to 0.
			if (CurrentLens.DeflectionType == DeflectionSystemType.StepAndShootX)
			{
				this.topMargin = 0.0f;
				this.bottomMargin = 0.0f;
			}
			else
			{
				this.topMargin = (float)(+(CurrentLens.FieldSize / 2.0));
				this.bottomMargin = (float)(-(CurrentLens.FieldSize / 2.0));
			}
		}

		/// <summary>
		/// Snap the margins based on the currently selected lens and visible objects
		/// </summary>
		internal void SnapMargins()
		{
			RectangleF objectFRect = this.AllObjectsClipFRectangleNoHandles;
			float leftMarg = (float)(-(CurrentLens.FieldSize / 2.0));
			float rightMarg = (float)(+(CurrentLens.FieldSize / 2.0));
			// The vertical margins are clamped to the lens field even when the objects extend
			// beyond it.
			float topMarg = (float)(Math.Min(objectFRect.Bottom, (+(CurrentLens.FieldSize / 2.0))));
			float bottomMarg = (float)(Math.Max(objectFRect.Top, (-(CurrentLens.FieldSize / 2.0))));
			if (CurrentLens.DeflectionType == DeflectionSystemType.StepAndShootX)
			{
				topMarg = 0.0f;
				// For StepAndShootX the bottom follows the objects' extent without clamping to the
				// field.
				bottomMarg = objectFRect.Top;
			}

			// Each margin is rounded inward to a whole unit and then shifted by one. For example,
			// with a field of 100 the left margin becomes ceil(-50)+1 = -49 and the right becomes
			// floor(50)-1 = 49. The top and bottom use the same rule on their own values.
			this.leftMargin = (float)(Math.Ceiling(leftMarg) + 1);
			this.rightMargin = (float)(Math.Floor(rightMarg) - 1);
			this.topMargin = (float)(Math.Ceiling(topMarg) + 1);
			this.bottomMargin = (float)(Math.Floor(bottomMarg) - 1);
			this.Dirty = true;
			LECLibrary.Instance.ManagedJobEvent(this.ContainingControl, new LECJobEventArgs(LECJobEventType.OnJobPropertyChanged, new LECJob[] { this }, null));
			this.drawingControl.Invalidate();
		}

		/// <summary>
		/// Resets the margins of the job to the lens default.
		/// Usually handled when the lens is changed.
		/// </summary>
		internal void ResetMargins()
		{
			this.InitializeMargins();
			this.drawingControl.Invalidate();
		}

		#region Event Handlers

		/// <summary>
		/// Propagates a job's change notification to LEC.
		/// Called by LECJobPropertyChangeEventHandler in LECJob through LECLibrary.
		/// </summary>
		/// <param name="e"></param>
		internal void OnJobPropertyChange(LECPropertyEventArgs e)
		{
			this.Dirty = true;

			// update the childrens' properties without invoking delegates
			this.ManageBrowsableProps(e);
			this.ApplyDrawingSurfaceColor();
			this.RefreshObjectDrawingPens();
			this.drawingControl.Invalidate();
			LECLibrary.Instance.ManagedJobEvent(this.ContainingControl, new LECJobEventArgs(LECJobEventType.OnJobPropertyChanged, new LECJob[] { this }, null));
		}

		/// <summary>
		/// Propagates an object's change notification to LEC.
		/// Called by LECObjectPropertyChangeEventHandler in LECJob through LECLibrary.
		/// </summary>
		/// <param name="e"></param>
		public void OnObjectPropertyChange(LECPropertyEventArgs e)
		{
			this.Dirty = true;

			this.drawingControl.Invalidate();

			//
			// setup vars for influence delegates
			//
			RectangleF updateRect = new RectangleF();

			//
			// process the onpropertychanged delegates if in scope and passed the focus test, 
			//  but only for the changed location, not the name, etc.
			//
			this.OnGroupPropertyChange(e, this.convertWorldToScreenMatrix, this.SuppressSnapshot(e.propertyName), ref updateRect);

			// invalidate the rect if it is there
			if (!updateRect.IsEmpty)
			{
				Rectangle screenUpdateRect = new Rectangle();
				drawingutils.WorldRectToScreenRect(this.convertWorldToScreenMatrix, updateRect, ref screenUpdateRect);
				SizeF grabHSize = this.grabHandles.ScreenHandleSize;
				// The screen rectangle is grown by the handle size so the grab handles around the
				// changed area are repainted too.
				screenUpdateRect.Inflate((int)grabHSize.Width, (int)this.grabHandles.ScreenHandleSize.Height);

				// for antialiasing hinted edges
				screenUpdateRect.Inflate(4, 4);
				this.drawingControl.Invalidate(screenUpdateRect);
			}


			LECLibrary.Instance.ManagedJobEvent(this.ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectPropertyChanged, new LECJob[] { this }, null));
		}

		/// <summary>
		/// Propagates an object's change notification to LEC for all objects in the group.
		/// Called by LECObjectPropertyChangeEventHandler in LECJob through LECLibrary.
		/// </summary>
		/// <param name="e"></param>
		private void OnGroupPropertyChange(LECPropertyEventArgs e, Matrix worldToScreenMatrix, bool suppressSnapshot, ref RectangleF invalidClipRectangle)
		{
			// In a user control the library is never called, so no re-render happens here.
			if (this.IsUserControl)
				return;

			// setup vars for influence delegates
			if (e.selectedObjects.Length == 0)
				return;

			// collect the selected objects
			List<LECBase> influenced = new List<LECBase>();
			foreach (object obj in e.selectedObjects)
				if (obj is LECBase)
					influenced.Add(obj as LECBase);

			LECResponse retval = LECResponse.LEC_SUCCESS;
			bool renderStrings = false;
			foreach (LECBase o in influenced)
			{
				if (o != null)
				{
					Cursor.Current = Cursors.WaitCursor;
					retval = LECLibrary.Instance.SetLECObjectProps(this, o);
					Cursor.Current = Cursors.Default;
					// The first library failure stops processing of the remaining objects. Nothing
					// after it runs, including the snapshot and string re-rendering.
					if (retval != LECResponse.LEC_SUCCESS)
					{
						Cursor.Current = Cursors.Default;
						return;
					}

					//
					// could change either the outline, the fill, or both
					//
					if ((o.InvalidFlags & ObjInvalidFlags.HandlesInvalidated) > 0)
					{
						renderStrings = true;
						o.InvalidFlags &= ~ObjInvalidFlags.HandlesInvalidated;
					}
					o.InvalidFlags &= ~ObjInvalidFlags.LibraryProps;
					if (!(o is LECMark))
						o.ManageBrowsableProps(e);
				}
			}

			// make sure properties and snapshotting happens after all rendering completes
			if (!suppressSnapshot)
				LECLibrary.Instance.SetJobProps(this, UndoRedoState.EditSnapshotRemove);

			// see if we need to re-render any strings because a string was modified
			if (renderStrings)
			{
				LECString str = null;
				foreach (LECBase o in this.ObjectList)
				{

					if (o != null && !influenced.Contains(o))
					{
						if (o is LECString)
						{
							str = o as LECString;
							// Only serial-number strings that were not part of the change are
							// reformatted. Marking them StringPixels makes the loop below fetch
							// their new vectors.
							if (str.NextStringSource == StringSource.SerialNumeric || str.NextStringSource == StringSource.SerialCustomObject)
							{
								LECLibrary.Instance.ApplyLECObjectFormatting(this, o);
								o.InvalidFlags |= ObjInvalidFlags.StringPixels;
								influenced.Add(o);
							}
						}
					}
				}
			}


			bool renderMarkPreview = false;
			float[] vList = null;
			float[] fList = null;
			byte[] pixels = null;
			Size pixelSize = new Size();

			// get new path(s) & vectors within influence
			foreach (LECBase o in influenced)
			{
				if (o is LECMark)
				{
					LECMark mark = o as LECMark;
					//
					// Retrieve the global to change.  Verify that the property
					// graph (dependency tree) has influenced this global.
					//

					if ((mark.InvalidFlags & ObjInvalidFlags.StringPixels) > 0)
					{
						// string outline & fill, image scale factor
						invalidClipRectangle = RectangleF.Union(invalidClipRectangle, (RectangleF)mark.ClipRectangleWithArrayPreview);
						LECLibrary.Instance.GetLECObjectVectors(this, mark, VectorlistType.Object, ref vList, ref fList);
						mark.SetVectors(VectorlistType.Object, ref vList, ref fList);
						invalidClipRectangle = RectangleF.Union(invalidClipRectangle, (RectangleF)mark.ClipRectangleWithArrayPreview);

						// Bitmaps are refreshed as pixels. All other marks get display vectors
						// instead.
						if (mark is LECBitmap)
						{
							LECLibrary.Instance.GetLECObjectPixels(this, mark, ref pixels, ref pixelSize);
							mark.SetPixels(ref pixels, pixelSize);
						}
						else
						{
							LECLibrary.Instance.GetLECObjectVectors(this, mark, VectorlistType.Display, ref vList, ref fList);
							mark.SetVectors(VectorlistType.Display, ref vList, ref fList);
						}
						renderMarkPreview = true;
					}
					else if ((mark.InvalidFlags & ObjInvalidFlags.RenderNeeded) > 0)
					{
						invalidClipRectangle = RectangleF.Union(invalidClipRectangle, mark.ClipRectangle);
						LECLibrary.Instance.GetLECObjectVectors(this, mark, VectorlistType.Display, ref vList, ref fList);
						mark.SetVectors(VectorlistType.Display, ref vList, ref fList);
						renderMarkPreview = true;
					}
					mark.GetExecuteTime();
					mark.ManageBrowsableProps(e);
				}
			}

			// redo the grab handles if anything changed
			if (renderMarkPreview)
			{
				// Handles are rebuilt only when some mark's geometry was re-fetched.
				this.PrepareHandles(worldToScreenMatrix, this.SelectedObjectsBoundingRectangle);
			}
		}

		/// <summary>
		/// Propagates an object's change notification to LEC.
		/// Called by LECObjectPropertyChangeEventHandler in LECJob through LECLibrary.
		/// </summary>
		/// <param name="e"></param>
		internal void OnSegmentPropertyChange(LECPropertyEventArgs e)
		{
			// Only the first selected object is checked, and it must be a segment. An empty array
			// throws here.
			if (!(e.selectedObjects[0] is LECSegment))
				return;

			LECSegment segment = e.selectedObjects[0] as LECSegment;

			this.Dirty = true;

			this.drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);

			// make sure we store everything we're trying to change
			segment.ParentPolySegment.ParentObject.BackupOutlineList();
			segment.ParentPolySegment.ParentObject.OffsetNodes(new PointD(0, 0));

			float[] newOutline = this.RenderSegmentList(ref segment.ParentPolySegment.ParentObject.polySegmentList);

			// SetVectors needs a fill vertices parameter
			// we will have a null fill always
			float[] fillList = null;

			segment.ParentPolySegment.ParentObject.OutlineList = newOutline;

			if (!this.IsUserControl)
			{
				// send the new outline to the lib
				LECLibrary.Instance.SetLECObjectVectors(this, segment.ParentPolySegment.ParentObject, VectorlistType.PolySegment, newOutline);
				// get the outline again!
				LECLibrary.Instance.GetLECObjectVectors(this, segment.ParentPolySegment.ParentObject, VectorlistType.Object, ref newOutline, ref fillList);
				segment.ParentPolySegment.ParentObject.SetVectors(VectorlistType.Object, ref newOutline, ref fillList);

				LECLibrary.Instance.GetLECObjectVectors(this, (LECBase)segment.ParentPolySegment.ParentObject, VectorlistType.Display, ref newOutline, ref fillList);
				segment.ParentPolySegment.ParentObject.SetVectors(VectorlistType.Display, ref newOutline, ref fillList);
			}

			// any seg prop change requires update of pen params
			if ((segment.ParentPolySegment.ParentObject.InvalidFlags & ObjInvalidFlags.PenParams) > 0)
			{
				segment.ParentPolySegment.ParentObject.BuildPenParametersCollection();
				segment.ParentPolySegment.ParentObject.ManageBrowsableProps(e);
			}

			this.PrepareHandles(this.convertWorldToScreenMatrix, this.SelectedObjectsBoundingRectangle);

			this.drawingControl.Invalidate(this.SelectedObjectsClipRectangleWithHandles, false);
			LECLibrary.Instance.ManagedJobEvent(this.ContainingControl, new LECJobEventArgs(LECJobEventType.OnObjectSegmentPropertyChange, new LECJob[] { this }, null));
		}

		/// <summary>
		/// Called when a string object is changed (externally via SetNextString)
		/// 
		/// Called by LECStringChangeEventHandler in LECJob through LECLibrary.
		/// </summary>
		/// <param name="objRef"></param>
		/// <param name="newString"></param>
		/// <param name="vectorOutline"></param>
		/// <param name="vectorFill"></param>
		/// <param name="displayOutline"></param>
		/// <param name="displayFill"></param>
		internal void OnObjectStringChange(UInt64 objRef, string newString, ref float[] vectorOutline, ref float[] vectorFill, ref float[] displayOutline, ref float[] displayFill)
		{
			try
			{
				LECBase obj = GetObjectByRef(objRef);
				if (obj == null || !(obj is LECString))
					return;

				if (this.IsUserControl)
					return;

				LECString stringObj = obj as LECString;
				stringObj.StringValue = newString;
				// The first array fills the outline slot and the second the fill slot of each
				// SetVectors call, as the arguments are passed here.
				stringObj.SetVectors(VectorlistType.Object, ref vectorOutline, ref displayOutline);
				stringObj.SetVectors(VectorlistType.Display, ref vectorFill, ref displayFill);

				this.drawingControl.Invalidate();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Determines if a property change should occur in the undo/redo buffers
		/// </summary>
		/// <param name="propertyName"></param>
		/// <returns></returns>
		private bool SuppressSnapshot(string propertyName)
		{
			// Returning true means the change is not snapshotted for undo and redo.
			switch (propertyName)
			{
				case "ObjectRotation":
				case "ObjectCenter":
				case "ObjectSize":
				case "ObjectLength":
				case "ObjectLocation":
				case "ObjectProfile":
				case "CharacterPointSize":
				case "CharacterAscenderHeight":
				case "CharacterDescenderHeight":
					return true;
				default:
					break;
			}
			return false;
		}

		#endregion


		#region Drawing Functions

		/// <summary>
		/// Draws the grab handles for any selection, in the appropriate coloring
		/// </summary>
		internal void DrawHandles(PaintEventArgs e, Graphics g)
		{
			if (e.ClipRectangle.IntersectsWith(this.SelectedObjectsClipRectangleWithHandles))
			{
				this.grabHandles.Draw(g, this.handlePen);
			}
		}

		/// <summary>
		/// Runs through each selected object and adds its MarkingBox to
		/// the collection of grab handle points
		/// </summary>
		internal void PrepareHandles(Matrix convertWorldToScreenMatrix, BoundingRectF boundingRect)
		{
			if (this.objectList.Count == 0)
				return;

			// transform the curr bounding box into client and update the grab points
			BoundingRectF screenBoundingRect = new BoundingRectF();
			drawingutils.WorldBoundingRectFToScreenBoundingRectF(convertWorldToScreenMatrix, boundingRect, ref screenBoundingRect);
			bool lockAspectRatio;
			bool enableHandles;
			this.GetHandleFlags(out lockAspectRatio, out enableHandles);
			this.grabHandles.PrepareHandles(screenBoundingRect, lockAspectRatio, enableHandles);
		}

		/// <summary>
		/// Draws the rulers around the drawing edges if they are visible
		/// </summary>
		private void DrawRulers(PaintEventArgs e, Graphics g)
		{
			Rectangle horizRulerRect = new Rectangle(0, 0, this.drawingControl.ClientRectangle.Width, this.rulerSize);
			Rectangle vertRulerRect = new Rectangle(0, this.rulerSize, this.rulerSize, this.drawingControl.ClientRectangle.Height);
			bool horizInvalid = horizRulerRect.IntersectsWith(e.ClipRectangle);
			bool vertInvalid = vertRulerRect.IntersectsWith(e.ClipRectangle);
			if (!horizInvalid && !vertInvalid)
				return;

			PointF corner = new PointF(this.rulerSize, this.rulerSize);
			PointF[] pts = new PointF[] { corner };
			this.convertScreenToWorldMatrix.TransformPoints(pts);
			corner = pts[0];

			PointF NE = new PointF(this.drawingControl.ClientRectangle.Width, this.drawingControl.ClientRectangle.Height);
			PointF[] pts2 = new PointF[] { NE };
			this.convertScreenToWorldMatrix.TransformPoints(pts2);
			NE = pts2[0];

			corner.X = (float)UnitsConverter.WorldToDisplay(corner.X);
			corner.Y = (float)UnitsConverter.WorldToDisplay(corner.Y);
			NE.X = (float)UnitsConverter.WorldToDisplay(NE.X);
			NE.Y = (float)UnitsConverter.WorldToDisplay(NE.Y);

			int rulerIncrement = 1;
			float minorRulerIncrement = 0.25F;
			int numIncrements = 4;
			this.CalculateRulerIncrement(this.drawingControl.ClientRectangle.Width, this.drawingControl.ClientRectangle.Height, NE.X - corner.X, corner.Y - NE.Y, out rulerIncrement, out minorRulerIncrement, out numIncrements);

			// The start point is snapped to a multiple of the major increment one step beyond the
			// visible corner. For example, with corner X = 37 and increment 10, the start is 27 -
			// 7 = 20. The cast then truncates it to an integer.
			float x = (float)(int)(corner.X - rulerIncrement - (corner.X - rulerIncrement) % rulerIncrement);
			// Y grows upward in world space, so the start steps up by one increment and the loop
			// walks downward.
			float y = (float)(int)(corner.Y + rulerIncrement - (corner.Y + rulerIncrement) % rulerIncrement);

			if (horizInvalid)
			{
				g.FillRectangle(this.rulerBrush, horizRulerRect);
				g.DrawLine(this.rulerEdgePen, this.rulerSize, this.rulerSize, this.drawingControl.ClientRectangle.Width, this.rulerSize);
			}
			if (vertInvalid)
			{
				g.FillRectangle(this.rulerBrush, vertRulerRect);
				g.DrawLine(this.rulerEdgePen, this.rulerSize, this.rulerSize, this.rulerSize, this.drawingControl.ClientRectangle.Height);
			}
			// X and Y advance together, so the loop runs until both axes pass the far edge. Each
			// tick is drawn only while its own axis is still in range.
			while (x < NE.X || y > NE.Y)
			{
				PointF p = new PointF(x, y);
				// Tick positions are converted back to world units and truncated before being
				// mapped to the screen.
				p.X = (float)(int)UnitsConverter.DisplayToWorld(p.X);
				p.Y = (float)(int)UnitsConverter.DisplayToWorld(p.Y);
				PointF[] pts3 = new PointF[] { p };
				this.convertWorldToScreenMatrix.TransformPoints(pts3);
				p = pts3[0];

				// check for out of bounds
				if (horizInvalid)
				{
					if (p.X > this.rulerSize && x < NE.X)
					{
						g.DrawLine(this.rulerPen, p.X, this.rulerSize, p.X, 0);
						DrawRulerValue(g, (int)x, new PointF(p.X, 0), true, this.rulerSize);
					}
				}
				if (vertInvalid)
				{
					if (p.Y > this.rulerSize && y > NE.Y)
					{
						g.DrawLine(this.rulerPen, this.rulerSize, p.Y, 0, p.Y);
						DrawRulerValue(g, (int)y, new PointF(0, p.Y), false, this.rulerSize);
					}
				}

				// draw the minor ruler lines
				for (int cnt = 1; cnt < numIncrements; cnt++)
				{
					PointF smallStep = new PointF((float)(x + (cnt * minorRulerIncrement)), (float)(y + (cnt * minorRulerIncrement)));
					smallStep.X = (float)(int)UnitsConverter.DisplayToWorld(smallStep.X);
					smallStep.Y = (float)(int)UnitsConverter.DisplayToWorld(smallStep.Y);
					PointF[] pts4 = new PointF[] { smallStep };
					this.convertWorldToScreenMatrix.TransformPoints(pts4);
					smallStep = pts4[0];
					int minorRulerLength;
					// The middle minor tick is drawn longer by reaching down to 13 instead of 16
					// within the ruler.
					if (cnt == numIncrements / 2)
						minorRulerLength = 13;
					else
						minorRulerLength = 16;
					if (horizInvalid)
					{
						if (smallStep.X > this.rulerSize)
						{
							g.DrawLine(this.rulerPen, smallStep.X, this.rulerSize, smallStep.X, minorRulerLength);
						}
					}
					if (vertInvalid)
					{
						if (smallStep.Y > this.rulerSize)
						{
							g.DrawLine(this.rulerPen, this.rulerSize, smallStep.Y, minorRulerLength, smallStep.Y);
						}
					}
				}

				x += rulerIncrement;
				y -= rulerIncrement;
			}
		}

		private void CalculateRulerIncrement(int clientWidth, int clientHeight, float xRange, float yRange, out int majorIncrement, out float minorIncrement, out int numIncrements)
		{
			const int PELS_PER_TICK = 120;	// 1 tick every x pels
			float longRange = xRange;
			if (yRange > xRange)
				longRange = yRange;

			int longSide = clientWidth;
			if (clientHeight > clientWidth)
				longSide = clientHeight;

			// The aim is roughly one major tick every 120 pixels along the longer side. For
			// example, a range of 500 over 1200 pixels gives 10 ticks and a candidate of 50.
			float num1 = (float)longSide / (float)PELS_PER_TICK;
			float majorCandidate = longRange / num1;
			float mod = 0;

			// Below 2 the candidate becomes 1 or 2. From 2 to 10 it rounds to an even number, for
			// example 5.3 becomes 6. Above that it rounds to a multiple of 10, for example 47
			// becomes 50.
			if (majorCandidate < 2)
			{
				if (majorCandidate < 1.5)
					majorCandidate = 1.0f;
				else
					majorCandidate = 2.0f;
			}
			else if (majorCandidate >= 2 && majorCandidate < 10)
			{
				mod = majorCandidate % 2;
				if (mod < 1)
					majorCandidate -= mod;
				else
					majorCandidate = majorCandidate + 2 - mod;
			}
			else
			{
				mod = majorCandidate % 10;
				if (mod < 5)
					majorCandidate -= mod;
				else
					majorCandidate = majorCandidate + 10 - mod;
			}

			majorIncrement = (int)majorCandidate;
			// There are always 4 minor divisions. For example, a major increment of 10 gives minor
			// steps of 2.5.
			minorIncrement = majorCandidate / 4;
			numIncrements = 4;
		}

		private void DrawRulerValue(Graphics g, int value, System.Drawing.PointF position, bool horizontal, int rulersize)
		{
			StringFormat stringFormat = new StringFormat(StringFormatFlags.MeasureTrailingSpaces);
			PointF showOffsetPos = new PointF(position.X, position.Y);
			if (horizontal)
			{
				SizeF length = g.MeasureString(value.ToString(), this.rulerFont, 200, stringFormat);

				// The label is right-aligned just before the tick. It is skipped if it would
				// overlap the corner of the ruler.
				showOffsetPos.X = position.X - (int)length.Width - 2;
				if (showOffsetPos.X < rulersize)
					return;

				g.DrawString(value.ToString(), this.rulerFont, new SolidBrush(Color.Black), showOffsetPos, stringFormat);
			}
			else
			{
				SizeF length = g.MeasureString(value.ToString(), this.rulerFont, 200, stringFormat);

				// Vertical labels are drawn rotated by -90 degrees. ResetTransform afterwards
				// clears every transform on the Graphics, not only this rotation.
				g.TranslateTransform(0, length.Width);
				g.RotateTransform(-90.0F);

				showOffsetPos.X = position.X - position.Y - 2;
				showOffsetPos.Y = 0;
				g.DrawString(value.ToString(), this.rulerFont, new SolidBrush(Color.Black), showOffsetPos, stringFormat);
				g.ResetTransform();
			}

		}

        #endregion

        /// <summary>
        /// Determines the grab handling options based on the selected objects
        /// </summary>
        private void GetHandleFlags(out bool lockAspectRatio, out bool enableHandles)
        {
            lockAspectRatio = false;
            enableHandles = true;

            LECMark lecMarkObject = null;
            int countSelected = 0;
            foreach (LECBase obj in this.selectedObjectList)
            {
                if (obj is LECMark)
                {
                    lecMarkObject = obj as LECMark;
                    countSelected++;
                    if (lecMarkObject.LockAspectRatio)
                        lockAspectRatio = true;
                    // Radial marks disable the handles when several marks are selected.
                    if (lecMarkObject.IsRadial())
                        enableHandles = false;
                }
            }

            // override if exactly one object is selected
            if (countSelected == 1)
                enableHandles = true;
        }
    }

    #endregion
}

namespace CalriNo.MarkerLib.NET
{
	using System;
	using System.Collections.Generic;		
	using System.Windows.Forms;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Drawing.Printing;
	using System.Drawing.Drawing2D;
	using System.Security.Permissions;
	using System.Runtime.InteropServices;
	using System.Drawing.Design;
	using CalriNo.LocalizedStrings;
	using CalriNo.LECDefinitions;
	using CalriNo.LECCommonLib;

	/// <summary>
	/// Represents a job 
	/// </summary>
	/// <remarks>Properties are the public facing member of the LECJob object
	/// The property getter obtains a property value from the underlying JobRef object via LECLibrary
	/// and the property setter assigns a property value to the underlying JobRef object via LECLibrary
	/// 
	/// Public methods may Marshal data to the underlying ActiveX control and perform updates to the UI
	/// </remarks>
	public sealed partial class LECJob: GlobalizedObject, IDisposable
	{
		#region Editing methods

		private bool DeleteLeadIn()
		{
			LECMark targetRef = GetNodeEditTarget();
			if(targetRef == null )
			{
				return false;
			}
			// The old area is invalidated before the edit so the previous outline is erased; the
			// new area is invalidated after the handles are rebuilt.
			drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles,false);			                
			//Delete from object
			if(targetRef.DeleteLeadIn())
			{
				//Update Array
                float[] fOutline = RenderSegmentList(ref targetRef.polySegmentList);
                float[] fOutline2 = null;
                targetRef.OutlineList = fOutline;
				if(!IsUserControl)
				{
					// The laser vectors are pushed first, and then the display and fill vectors
					// are read back, because the library derives them from the laser vectors.
					// Under user control only the local outline is updated.
					LECLibrary.Instance.SetLECObjectVectors(
						this, targetRef, VectorlistType.laser_Parameter_Println, fOutline);
					LECLibrary.Instance.GetLECObjectVectors(
						this, targetRef, VectorlistType.laser_display_parameter_Println, out fOutline, out fOutline2);
					targetRef.SetVectors(VectorlistType.laser_display_parameter_Println, ref fOutline, ref fOutline2);
					LECLibrary.Instance.GetLECObjectVectors(
						this, targetRef, VectorlistType.laserFillParameterPrintln, out fOutline, out fOutline2);
					targetRef.SetVectors(VectorlistType.laserFillParameterPrintln, ref fOutline, ref fOutline2);							
				}
				//Update Handles
				PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);											
				//Invalidate New Area
				drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles,false);	
				return true;
			}
			return false;
		}



		private bool DeleteLeadOut()
		{
			LECMark targetRef = GetNodeEditTarget();
			if(targetRef == null )
			{
				return false;
			}
			// Same sequence as DeleteLeadIn: invalidate the old area, edit, re-render, then sync
			// with the library when not under user control.
			drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles,false);	            
			//Delete from object
			if(targetRef.DeleteLeadOut())
			{
				//Update Array
                float[] fOutline = RenderSegmentList(ref targetRef.polySegmentList);
                float[] fOutline2 = null;
                targetRef.OutlineList = fOutline;
				if(!IsUserControl)
				{
					LECLibrary.Instance.SetLECObjectVectors(
						this, targetRef, VectorlistType.laser_Parameter_Println, fOutline);
					LECLibrary.Instance.GetLECObjectVectors(
						this, targetRef, VectorlistType.laser_display_parameter_Println, out fOutline, out fOutline2);
					targetRef.SetVectors(VectorlistType.laser_display_parameter_Println, ref fOutline, ref fOutline2);
					LECLibrary.Instance.GetLECObjectVectors(
						this, targetRef, VectorlistType.laserFillParameterPrintln, out fOutline, out fOutline2);
					targetRef.SetVectors(VectorlistType.laserFillParameterPrintln, ref fOutline, ref fOutline2);							
				}
				//Update Handles
				PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);				
				//Invalidate New Area
				drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles,false);	
				return true;
			}
			return false;
		}

		/// <summary>
		/// Takes a segment list, creates a winlase input array
		/// </summary>
		internal float[] RenderSegmentList(ref List<LECPolySegment> listToRender)
		{
			// Returns null for a null or empty list. Callers then store null as OutlineList and
			// pass null to SetLECObjectVectors.
			if(listToRender == null || listToRender.Count == 0)
			{
				return null;
			}
			WinLasePens lastPenColor = WinLasePens.Black;
			bool isFirst = true;
			List<float> oOutputList = new List<float>();
			foreach(LECPolySegment eachPolySegment in listToRender)
			{
				// The first poly segment never emits a pen selection. Later ones emit a SelectPen
				// triple only when their pen differs from lastPenColor, which tracks the pens
				// emitted here and starts at the first poly segment's pen.
				if( !isFirst ) // If we did not begin with this segment list...
				{
					if(eachPolySegment.PenColor != lastPenColor) //insert any color selection.
					{
						lastPenColor = eachPolySegment.PenColor;
                        oOutputList.Add((float)WinLaseOpcodes.SelectPen);
						oOutputList.Add((float)eachPolySegment.PenColor);
						oOutputList.Add((float)(0.0d));		//line is not open format		
					}
				}
				else
				{
					isFirst = false;
					lastPenColor = eachPolySegment.PenColor;
				}

				// Every record in the output is three floats: an opcode and two values. For
				// example, a segment marked Begin_Lead_In with no power ramp adds six floats: the
				// lead-in triple, then the opcode and the X and Y of its end point.
				foreach(LECSegment eachSegment in eachPolySegment.SegmentList)
				{					
					switch(eachSegment.LeadInOutType)
					{
                        //This switch adds the special codes that make the segment display 
                        //arrays interpreted by the LECInputBrowser unique objects:
                        //All of these math in at the beginning of a LeadInout or at the change of a pen.
                        //All other nodes will share the same pen as the one that came before them.
						case LECSegment.SequenceLeadInOutType.Begin_Lead_In:
                            oOutputList.Add((float)WinLaseOpcodes.BeginLeadIn);
							oOutputList.Add((float)(0.0d));		//line is not open format		
							oOutputList.Add((float)(0.0d));		//line is not end format		
							break;
						case LECSegment.SequenceLeadInOutType.Begin_Lead_Out:
                            oOutputList.Add((float)WinLaseOpcodes.BeginLeadOut);
							oOutputList.Add((float)(0.0d));		//line is not open format		
							oOutputList.Add((float)(0.0d));		//line is not end format		
							break;
						case LECSegment.SequenceLeadInOutType.Begin_End_Lead_Out:
                            oOutputList.Add((float)WinLaseOpcodes.BeginAndEndLeadOut);
							oOutputList.Add((float)(0.0d));		//line is not open format		
							oOutputList.Add((float)(0.0d));		//line is not end format
							break;
						case LECSegment.SequenceLeadInOutType.Continue_Lead:
                            oOutputList.Add((float)WinLaseOpcodes.PenUpContinueLead);
							oOutputList.Add((float)(0.0d));		//line is not open format		
							oOutputList.Add((float)(0.0d));		//line is not end format	
							break;
						case LECSegment.SequenceLeadInOutType.End_Lead_In:
                            oOutputList.Add((float)WinLaseOpcodes.EndLeadInPenDown);
							oOutputList.Add((float)(0.0d));		//line is not open format		
							oOutputList.Add((float)(0.0d));		//line is not end format	
							break;
						case LECSegment.SequenceLeadInOutType.End_Lead_Out:
                            oOutputList.Add((float)WinLaseOpcodes.EndLeadOut);
							oOutputList.Add((float)(0.0d));		//line is not open format		
							oOutputList.Add((float)(0.0d));		//line is not end format
							break;
						default:						
							break;
					}
					// All segments output this actual node data								
					oOutputList.Add((float)eachSegment.OpCode);							
					oOutputList.Add((float)eachSegment.LineEnd.X);	
					oOutputList.Add((float)eachSegment.LineEnd.Y);

					//power control to add after position
					if( eachSegment.PowerRampType != LECSegment.SegmentPowerRampType.None)
					{
						switch(eachSegment.PowerRampType)
						{
							case LECSegment.SegmentPowerRampType.Begin:								
                                oOutputList.Add((float)WinLaseOpcodes.BeginRamp);
								break;
							case LECSegment.SegmentPowerRampType.Inflection:								
                                oOutputList.Add((float)WinLaseOpcodes.InflectionRamp);
								break;
							case LECSegment.SegmentPowerRampType.End:								
                                oOutputList.Add((float)WinLaseOpcodes.EndRamp);
								break;
						}
						oOutputList.Add((float)eachSegment.TargetPercentPower);
						oOutputList.Add((float)(0.0d));		//line is not end format
					}
					// After an End segment a SelectPen Black triple and a second End triple are
					// appended, so the list closes on the black pen.
					if(eachSegment.OpCode == WinLaseOpcodes.End)
					{
                        oOutputList.Add((float)WinLaseOpcodes.SelectPen);
                        oOutputList.Add((float)WinLasePens.Black);
                        oOutputList.Add((float)(0.0d));		//line is not open format		

                        oOutputList.Add((float)WinLaseOpcodes.End);
                        oOutputList.Add((float)(0.0d));		//line is not end format		
                        oOutputList.Add((float)(0.0d));		//line is not end format
					}
				}
			}
			return oOutputList.ToArray();
		}


		/// <summary>
		/// Returns a object group based on an index
		/// </summary>
		internal ObjectGroup GetObjectGroup(int groupMembership)
		{
			foreach(ObjectGroup eachObjectGroup in objectGroupList)
			{
				if(eachObjectGroup.groupMembership == groupMembership)
				{
					return eachObjectGroup;
				}
			}
			// An unknown membership creates and registers a new group, so this never returns null.
			ObjectGroup oGroup = new ObjectGroup();
			oGroup.groupMembership = groupMembership;
			ObjectGroupList.Add(oGroup);
			return oGroup;
		}

		internal void GroupSelected()
		{	
			if(!this.SelectedObjectsCanGroup)
			{
				return;
			}
			//Make a new group
			int markObjGroupID = GetNextGroupMembership();
			ObjectGroup oGroup = GetObjectGroup(markObjGroupID);
			int ownerIndex = 0;
			LECMark ownerMemberObject = null;

			foreach(LECMark eachMark in selectedObjectList)
			{
				if(eachMark != null)
				{
					eachMark.GroupMembership = markObjGroupID;			
					eachMark.OwnerObjectGroup = oGroup;					
					oGroup.objList.Add(eachMark);

					// The first non-null selected mark becomes the owner, and its list position
					// anchors the reordering below.
					if(ownerMemberObject == null)
					{
						ownerMemberObject = eachMark;	
						ownerIndex = (ObjectList).IndexOf(eachMark);	
					}
					else
					{
						// Each later member is moved to the slot right after the previous one, so
						// the group sits contiguous in ObjectList behind its first member. For
						// example, with the owner at index 3, the next two members go to 4 and 5.
						if((ObjectList).IndexOf(eachMark) != (++ownerIndex))
						{
							SetObjectListIndex(eachMark, ownerIndex);
						}
					}
					if(eachMark != ownerMemberObject)
					{
						// Group-dependent properties are copied from the owner so that all members
						// match it.
						eachMark.CopyGroupDependantProperties(ownerMemberObject);
					}
				}
			}
			OnObjectPropertyChange(
				new LECPropertyEventArgs(
					selectedObjectList.ToArray(),
					null,
					""));
			Dirty = true;
			LECLibrary.Instance.ManagedJobEvent(
				ContainingControl,
				new LECJobEventArgs(
				LECJobEventType.OnObjectGroup, 
				selectedObjectList.ToArray(), 
				this));
			

			LECLibrary.Instance.PropertyInspectorBrowseObjects(
				this,
				selectedObjectList.ToArray());
		}

		internal void UngroupSelected()
		{
			if(!this.SelectedObjectsCanUngroup)
			{
				return;
			}
			ObjectGroup oGroup = null;
			foreach(LECMark eachMark in selectedObjectList)
			{
				if(eachMark != null)
				{
					// oGroup ends up as the owner group of the last non-null selected mark, and
					// only that group is removed from the list.
					oGroup = eachMark.OwnerObjectGroup;
					eachMark.GroupMembership = 0;			
					eachMark.OwnerObjectGroup = null;					
				}
			}
			if (oGroup != null)
			{
				objectGroupList.Remove(oGroup);
			}
			OnObjectPropertyChange(
				new LECPropertyEventArgs(
				selectedObjectList.ToArray(),
				null,
				""));
			Dirty = true;
			LECLibrary.Instance.ManagedJobEvent(
				ContainingControl,
				new LECJobEventArgs(
				LECJobEventType.OnObjectUngroup, 
				selectedObjectList.ToArray(), 
				this));
			

			LECLibrary.Instance.PropertyInspectorBrowseObjects(
				this,
				selectedObjectList.ToArray());
		}

		private int GetNextGroupMembership()
		{
			// Returns the smallest positive membership not used by any group. For example, with
			// groups 1, 2 and 4 it returns 3. Zero is never returned, because UngroupSelected uses
			// 0 for marks with no group.
			int membershipIndex = 0;
			bool groupMemberShipNotFound = true;
			while(groupMemberShipNotFound)
			{
				membershipIndex++;
				groupMemberShipNotFound = false;
				foreach(ObjectGroup eachObjectGroup in ObjectGroupList)
				{
					if(eachObjectGroup.groupMembership == membershipIndex)
					{
						groupMemberShipNotFound = true;
						break;
					}
				}
			}
			return membershipIndex;
		}

        internal void CenterSelected()
        {
            // The guard counts markable objects, but the transform is applied to every selected
            // object.
            if (SelectedMarkableObjectCount < 1)
            {
                return;
            }

            foreach (LECBase eachObject in selectedObjectList)
            {
                OnObjectApplyTransform(
                    this,
                    new LECTransformEventArgs(
                    eachObject,
                    TransformMode.CenterAcrossJob,
                    new ObjLocation(0d, 0d),
                    true));
            }

            LECLibrary.Instance.PropertyInspectorBrowseObjects(
                this,
                selectedObjectList.ToArray());
        }

		/// <summary>
		/// This method converts string objects to polylines
		/// It creates a new polyline at the same object index as the existing,
		/// then deletes the string
		/// </summary>
		internal void ConvertSelectedToPolylines()
		{
			if(!(this.SelectedObjectsCanConvertToPolylines))
			{
				return;
			}
			// The loop runs over a copy, so changes to selectedObjectList while objects are
			// deleted and added cannot break the enumeration.
			List<LECBase> selectedObjectListDup = new List<LECBase>();
			selectedObjectListDup.AddRange(selectedObjectList);

			List<LECBase> outputList = new List<LECBase>();
			Cursor.Current = Cursors.WaitCursor;
			foreach(LECMark eachObject in selectedObjectListDup)
			{
				if(eachObject != null)
				{					
					LECBase addObject;										
					// Polyline objects are copied to a polyline the same as strings are
					float[] workingVectorOutline = new float[eachObject.OutlineList.Length];
					Buffer.BlockCopy(eachObject.OutlineList,0,workingVectorOutline,0,(eachObject.OutlineList.Length * 4));
					int objectIndex = 0;
					// The list index is read before deletion so that the polyline can be put back
					// at the same position.
					LECResponse response = LECLibrary.Instance.GetLECObjectIndex(this, eachObject, out objectIndex);
					if(response != LECResponse.NoError)
					{
						// The cursor is reset here because the reset at the end of the method is
						// not reached on this path.
						Cursor.Current = Cursors.Default;
						return;
					}
					//Delete Original
					DeleteObjects(new object[]{eachObject});
					//Create polyline
					addObject = AddPolylineObject(eachObject, workingVectorOutline);
					//Insert at original index
					SetObjectListIndex(addObject, objectIndex);
					outputList.Add(addObject);
				}
			}
			SelectObjects(outputList.ToArray());
			OnObjectPropertyChange(
				new LECPropertyEventArgs(
				outputList.ToArray(),
				null,
				""));
			LECLibrary.Instance.ManagedJobEvent(
				ContainingControl,
				new LECJobEventArgs(
				LECJobEventType.OnSelect, 
				outputList.ToArray(), 
				this));				

			LECLibrary.Instance.PropertyInspectorBrowseObjects(
				this,
				outputList.ToArray());	
				Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Combines two or more polylines and associates them by order selected
		/// Polylines cannot loop in this combine
		/// </summary>
		internal void CombineSelected()
		{
			//enable the special case where a polyline and a string are selected
			if(( this.SelectedPolylineObjectCount == 1 && this.SelectedStringObjectCount == 1))
			{
				FrameSelected();
				return;
			}
			if(this.SelectedObjectCount < 2)
			{
				return;
			}
			// Combining needs at least two selected objects, all of them polylines.
			if(this.SelectedPolylineObjectCount != this.SelectedObjectCount)
			{
				return;
			}

			//create a combined array
			//In this version of the application, multiple closed objects cannot be combined
			
			List<float[]> aggregatedOutlines = new List<float[]>();
			int combinedLength = 0;
			foreach(LECPolyline eachPolyline in selectedObjectList)
			{
				//eliminate the polyline header and the end-polyline tuple from the length calc
				combinedLength += eachPolyline.OutlineList.Length - 12; 
				aggregatedOutlines.Add(eachPolyline.OutlineList);
			}
			float[] newOutlineArray = new float[combinedLength];
			int i = 0;
            // 12 * sizeof(uint) is 48 bytes, the same as 12 floats because both types are 4 bytes.
            // Buffer.BlockCopy takes offsets and counts in bytes, which is why float counts are
            // multiplied by 4.
            const int headerSizeBytes = 12 *  sizeof(uint); //skip the polyline header
			foreach(float[] eachOutline in aggregatedOutlines)
			{
				Buffer.BlockCopy(eachOutline, headerSizeBytes,
					newOutlineArray, (i * 4), ((eachOutline.Length - 12) * 4)); 
				// i counts floats written so far; the destination offset is i * 4 bytes.
				i = i + eachOutline.Length - 12;
			}

			//Use ref number A for membership and ref 
			int objectIndex = 0;
			// The index of the first selected object is read before DeleteSelected removes it, so
			// the combined polyline can take its place in the list.
			LECResponse response = LECLibrary.Instance.GetLECObjectIndex(
				this, selectedObjectList[0], out objectIndex);
			if(response != LECResponse.NoError)
			{
				return;
			}
			// The first selected polyline serves as the template for the new object.
			LECBase addObject = AddPolylineObject(selectedObjectList[0] as LECMark, newOutlineArray);
			DeleteSelected();
			SetObjectListIndex(addObject, objectIndex);
			SelectObjects(new object[]{addObject});
			OnObjectPropertyChange(
				new LECPropertyEventArgs(
				new object[]{addObject},
				null,
				""));

			LECLibrary.Instance.ManagedJobEvent(
				ContainingControl,
				new LECJobEventArgs(
				LECJobEventType.OnSelect, 
				new LECBase[]{addObject}, 
				this));				

			LECLibrary.Instance.PropertyInspectorBrowseObjects(
				this,
				new object[]{addObject});
		}

		/// <summary>
		/// This method puts a frame around an existing string or bitmap
		/// The first polyline in the selected objects list is assumed to be the frame
		/// and the first string or bitmap is framed
		/// </summary>
		private void FrameSelected()
		{
			//get the first polyline object, it will be the frame object
			LECPolyline frameObject = this.FirstSelectedPolylineObject;
			if(frameObject == null)
			{
				return;
			}
			int frameObjectMemberShip = 0;
			LECResponse response = LECLibrary.Instance.GetLECObjectIndex(this, frameObject, out frameObjectMemberShip);
			if(response != LECResponse.NoError)
			{
				return;
			}
			//Find the first string or bitmat, it will be the framed object
			LECString strObject = this.FirstSelectedStringObject;
			if(strObject == null)
			{
				return;
			}
			int strObjectMemberShip = 0;
			response = LECLibrary.Instance.GetLECObjectIndex(this, strObject , out strObjectMemberShip);
			if(response != LECResponse.NoError)
			{
				return;
			}
			//Homogonize temporary values
			int fOutlineLength = frameObject.OutlineList.Length;
			const int headerSize = (sizeof(uint) *12);
			// The frame vectors are the polyline outline without its 12-float header. For example,
			// a 40-float outline gives a 28-float frame.
			float[] fOutlineByteCopy = new float[fOutlineLength - 12];
			
			//Transfer polyline components
            Buffer.BlockCopy(frameObject.OutlineList, headerSize, fOutlineByteCopy, 0, (fOutlineLength - 12) * 4);

			response = LECLibrary.Instance.SetLECObjectVectors(
				this, strObject , VectorlistType.laserFrameParameterPrintln, fOutlineByteCopy);
			if(response != LECResponse.NoError)
			{
				return;
			}

			// Setting the frame changes what the library produces for the string, so the display
			// and fill vectors are read back after it.
			strObject.HasFrame = true; //set flag to display reference frame around this object
			float[] fOutlineNoHandles = null;
			float[] fOutlineNoHandles2 = null;
			LECLibrary.Instance.GetLECObjectVectors(this, strObject, VectorlistType.laser_display_parameter_Println, out fOutlineNoHandles, out fOutlineNoHandles2);
			strObject.SetVectors(VectorlistType.laser_display_parameter_Println ,ref fOutlineNoHandles, ref fOutlineNoHandles2);
			LECLibrary.Instance.GetLECObjectVectors(this, strObject, VectorlistType.laserFillParameterPrintln, out fOutlineNoHandles, out fOutlineNoHandles2);
			strObject.SetVectors(VectorlistType.laserFillParameterPrintln ,ref fOutlineNoHandles, ref fOutlineNoHandles2);


			//delete the polyline
			DeleteObjects(new object[]{frameObject});
			// The string is deselected first so that SelectObjects treats it as a newly selected
			// object.
			strObject.Selected = false; //deselect before re-adding the string
			SelectObjects(new object[]{strObject});
			strObject.ManageBrowsableProps(
				new LECPropertyEventArgs(
				new object[]{strObject},
				null,
				""));

			LECLibrary.Instance.ManagedJobEvent(
				ContainingControl,
				new LECJobEventArgs(
				LECJobEventType.OnSelect, 
				new LECBase[]{strObject}, 
				this));				

			LECLibrary.Instance.PropertyInspectorBrowseObjects(
				this,
				new object[]{strObject});
		}

		/// <summary>
		/// Removes a frame (tag) placed around an object
		/// The frame is added as a polyline
		/// </summary>
		internal void BreakApartFrameFromSelected()
		{
			//Framed objects will be move to a double index position from the existing index
			//when the split operation occcurs
			const int frameSeperation = 1;
			if(!SelectedObjectCanBreakApart)
			{
				return;
			}
			LECMark strObject = selectedObjectList[0] as LECMark;
			if(strObject == null)
			{
				return;
			}

			int objectIndex = 0;
			LECResponse response = LECLibrary.Instance.GetLECObjectIndex(this, strObject, out objectIndex);
			if(response != LECResponse.NoError)
			{
				return;
			}
			float[] frameOutlineList = null;
			float[] frameOutlineList2 = null;
			// The frame vectors are read before they are cleared on the string, because they are
			// needed to rebuild the frame as a polyline.
			response = LECLibrary.Instance.GetLECObjectVectors(
				this, strObject, VectorlistType.laserFrameParameterPrintln, 
				out frameOutlineList, out frameOutlineList2);
			if(response != LECResponse.NoError)
			{
				return;
			}
			response = LECLibrary.Instance.SetLECObjectVectors(this, strObject, VectorlistType.laserFrameParameterPrintln, null);
			if(response != LECResponse.NoError)
			{
				return;
			}
			strObject.HasFrame = false;

			float[] fOutlineNoHandles = null;
			float[] fOutlineNoHandles2 = null;

			LECLibrary.Instance.GetLECObjectVectors(this, strObject, VectorlistType.laser_display_parameter_Println, out fOutlineNoHandles, out fOutlineNoHandles2);
			strObject.SetVectors(VectorlistType.laser_display_parameter_Println ,ref fOutlineNoHandles, ref fOutlineNoHandles2);
			LECLibrary.Instance.GetLECObjectVectors(this, strObject, VectorlistType.laserFillParameterPrintln, out fOutlineNoHandles, out fOutlineNoHandles2);
			strObject.SetVectors(VectorlistType.laserFillParameterPrintln ,ref fOutlineNoHandles, ref fOutlineNoHandles2);

			strObject.ManageBrowsableProps(
				new LECPropertyEventArgs(
				new object[]{strObject},
				null,
				""));
			//Even if unsucessfull, still make the new polyline
			LECBase newPoly = AddPolylineObject(strObject, frameOutlineList);
			SetObjectListIndex(newPoly, objectIndex + frameSeperation);
			SelectObjects(new object[]{strObject, newPoly});			

			LECLibrary.Instance.ManagedJobEvent(
				ContainingControl,
				new LECJobEventArgs(
				LECJobEventType.OnSelect, 
				new object[]{strObject, newPoly}, 
				this));				

			LECLibrary.Instance.PropertyInspectorBrowseObjects(
				this,
				new object[]{strObject, newPoly});
		}

		#endregion

		#region font editing methods

		internal void SetSelectedFont(string faceName)
		{
			if(SelectedObjectList.Count == 0)
			{
				return;
			}
			// Only the first selected object is changed, and only if it is a LECFont, but the
			// events report the whole selection.
			LECFont textObj = SelectedObjectList[0] as LECFont;
			if(textObj == null)
			{
				return;
			}
			textObj.FaceName = faceName;
			OnObjectPropertyChange(
				new LECPropertyEventArgs(
				selectedObjectList.ToArray(),
				faceName,
				"FaceName"));
			Dirty = true;
			LECLibrary.Instance.ManagedJobEvent(
				ContainingControl,
				new LECJobEventArgs(
				LECJobEventType.OnObjectPropertyChanged, 
				selectedObjectList.ToArray(), 
				this));
			LECLibrary.Instance.PropertyInspectorBrowseObjects(
				this,
				selectedObjectList.ToArray());
		}
		internal void SetSelectedJustificatilon(SimpleJustification justification)
		{
			if(SelectedObjectList.Count == 0)
			{
				return;
			}
			LECFont textObj = SelectedObjectList[0] as LECFont;
			if(textObj == null)
			{
				return;
			}
			textObj.ParagraphStyle = justification;
			OnObjectPropertyChange(
				new LECPropertyEventArgs(
				selectedObjectList.ToArray(),
				justification,
				"ParagraphStyle"));
			Dirty = true;
			LECLibrary.Instance.ManagedJobEvent(
				ContainingControl,
				new LECJobEventArgs(
				LECJobEventType.OnObjectPropertyChanged, 
				selectedObjectList.ToArray(), 
				this));

			LECLibrary.Instance.PropertyInspectorBrowseObjects(
				this,
				selectedObjectList.ToArray());
		}

		internal void ToggleItalix()
		{
			if(SelectedObjectList.Count == 0)
			{
				return;
			}
			LECFont textObj = SelectedObjectList[0] as LECFont;
			if(textObj == null)
			{
				return;
			}
			//toggle selection option
			textObj.FontStyles ^= (LECFontStyle.Italics);
			OnObjectPropertyChange(
				new LECPropertyEventArgs(
				selectedObjectList.ToArray(),
				textObj.FontStyles,
				"FontStyles"));
			Dirty = true;
			LECLibrary.Instance.ManagedJobEvent(
				ContainingControl,
				new LECJobEventArgs(
				LECJobEventType.OnObjectPropertyChanged, 
				selectedObjectList.ToArray(), 
				this));

			LECLibrary.Instance.PropertyInspectorBrowseObjects(
				this,
				selectedObjectList.ToArray());
		}

		internal void ToggleBold()
		{
			if(SelectedObjectList.Count == 0)
			{
				return;
			}
			LECFont textObj = SelectedObjectList[0] as LECFont;
			if(textObj == null)
			{
				return;
			}
			textObj.FontStyles ^= (LECFontStyle.Bold);
			OnObjectPropertyChange(
				new LECPropertyEventArgs(
				selectedObjectList.ToArray(),
				textObj.FontStyles,
				"FontStyles"));
			Dirty = true;
			LECLibrary.Instance.ManagedJobEvent(
				ContainingControl,
				new LECJobEventArgs(
				LECJobEventType.OnObjectPropertyChanged, 
				selectedObjectList.ToArray(), 
				this));

			LECLibrary.Instance.PropertyInspectorBrowseObjects(
				this,
				selectedObjectList.ToArray());
		}

		internal void MoveSelectedToLayer(Layer l)
		{
			if(!this.SelectedObjectsCanMoveToLayer)
			{
				return;
			}
			foreach(LECMark eachMark in selectedObjectList)
			{
				if(eachMark != null)
				{
					// Only the layer name is stored on each mark.
					eachMark.LayerName = l.Name;
				}
			}
			OnObjectPropertyChange(
				new LECPropertyEventArgs(
				selectedObjectList.ToArray(),
				null,
				""));
			Dirty = true;
			LECLibrary.Instance.ManagedJobEvent(
				ContainingControl,
				new LECJobEventArgs(
				LECJobEventType.OnObjectPropertyChanged, 
				selectedObjectList.ToArray(), 
				this));

			LECLibrary.Instance.PropertyInspectorBrowseObjects(
				this,
				selectedObjectList.ToArray());

		}
		#endregion

		#region methods

		internal Layer GetLayerByName(string layerName)
		{
			foreach(Layer l in LayerColl)
			{
				if(l.Name.Equals(layerName))
				{
					return l;
				}
			}
			// Falls back to the first layer when no name matches. The match is case-sensitive.
			return LayerColl[0];
		}		

		internal void InitializeMargins()
		{
			// Generally this is put in when we set our field size.
			leftMargin = -(CurrentLens.FieldSize/2.0f);
			rightMargin = (CurrentLens.FieldSize/2.0f);

			if(CurrentLens.DeflectionType == DeflectionSystemType.FTheta)
			{
				topMargin = 0.0;
				bottomMargin = 0.0;
			}
			else
			{
				topMargin = (CurrentLens.FieldSize/2.0f);
				bottomMargin = -(CurrentLens.FieldSize/2.0f);
			}
		}

		internal void SnapMargins()
		{		
			RectangleF allObjectBounds = AllObjectsClipFRectangleNoHandles;		
			float fFieldLeft = -(CurrentLens.FieldSize/2.0f);			
			float fFieldRight = (CurrentLens.FieldSize/2.0f);

			// The object bounds are clamped to the field. For example, with FieldSize 100 and
			// bounds from -20 to 30, topMargin = 31 and bottomMargin = -21.
			float fJobBottom = (float)Math.Min( allObjectBounds.Bottom, CurrentLens.FieldSize / 2.0f );
			float fJobTop = (float)Math.Max( allObjectBounds.Top, -CurrentLens.FieldSize / 2.0f );

			// On an FTheta lens the bottom bound is forced to 0 and the top bound comes from the
			// objects without clamping.
			if(CurrentLens.DeflectionType == DeflectionSystemType.FTheta)
			{
				fJobBottom = 0.0f;
				fJobTop = allObjectBounds.Top;
			}

			// The margins are rounded inward to whole units and then pulled in by one more. For
			// example, FieldSize 101.5 gives left = ceil(-50.75) + 1 = -49 and right =
			// floor(50.75) - 1 = 49.
			leftMargin = Math.Ceiling(fFieldLeft) + 1;
			rightMargin = Math.Floor(fFieldRight) - 1;
			topMargin = Math.Ceiling(fJobBottom) + 1;
			bottomMargin = Math.Floor(fJobTop) - 1;
			
			Dirty = true;
			LECLibrary.Instance.ManagedJobEvent(
				this.ContainingControl,
				new LECJobEventArgs(
				LECJobEventType.OnJobPropertyChanged, 
				new LECJob[]{this}, 
				null));

			drawingControl.Invalidate();
		}

		internal void ResetMargins()
		{
			InitializeMargins();
			drawingControl.Invalidate();
		}

		/// <summary>
		/// Handles an event from a memeber of an LECJob object.
		/// The member must be a browsable property
		/// Each change invalidtes output and sets the dirty bit
		/// </summary>
		internal void OnJobPropertyChange(LECPropertyEventArgs e)
        {
			Dirty = true;
			ManageBrowsableProps(e);
			ApplyDrawingSurfaceColor();
			RefreshObjectDrawingPens();
			drawingControl.Invalidate();
			LECLibrary.Instance.ManagedJobEvent(
				this.ContainingControl,
				new LECJobEventArgs(
				LECJobEventType.OnJobPropertyChanged, 
				new LECJob[]{this}, 
				null));
		}		

		 /// <summary>
		/// Handle a local property change located within a local object.
		/// This method is the general processing handler for all property events that originate in UI controls.
		/// Each change invalidtes output and sets the dirty bit
		/// </summary>
		/// <param name="e">The LECPropertyEventArgs associated with the event</param>
		public void OnObjectPropertyChange(LECPropertyEventArgs e)
		{
			Dirty = true;	
			
			drawingControl.Invalidate();
			RectangleF invalidClipRectangle = new RectangleF();
			// Treat the job locally if we are under user control.
            if (!IsUserControl)
            {

                OnGroupPropertyChange(e, convertWorldToScreenMatrix, SuppressSnapshot(e.propertyName), ref invalidClipRectangle);
            }
            if (!invalidClipRectangle.IsEmpty)
            {
                Rectangle invalidScreenRect = new Rectangle();
                drawingutils.WorldRectToScreenRect(convertWorldToScreenMatrix, invalidClipRectangle, ref invalidScreenRect);
                SizeF grabHandleSize = grabHandles.ScreenHandleSize;
                // The repaint area is widened by one grab handle plus 4 pixels on every side. For
                // example, 8x8 handles widen each edge by 12 pixels, which adds 24 to the width
                // and 24 to the height.
                invalidScreenRect.Inflate((int)grabHandleSize.Width, (int)grabHandles.ScreenHandleSize.Height);
                invalidScreenRect.Inflate(4, 4);
                drawingControl.Invalidate(invalidScreenRect);
            }

			LECLibrary.Instance.ManagedJobEvent(
				this.ContainingControl,
				new LECJobEventArgs(
				LECJobEventType.OnObjectPropertyChanged, 
				new LECJob[]{this}, 
				null));
		}

		/// <summary>
		/// Manages back updates on pointer sets and getting
		/// </summary>
		private void OnGroupPropertyChange(LECPropertyEventArgs e, Matrix worldToScreenMatrix, bool suppressSnapshot, ref RectangleF invalidClipRectangle)
		{
            if (IsUserControl) return;   
			// No pointer exists for this object.  
			if(e.selectedObjects.Length == 0)
			{
				return;
			}
			
			//Other metadata affects properties for more than just the selected objects,
			//in this instance all objects in the group should be treated as an update.
			List<LECBase> outObjectList = new List<LECBase>();			
			foreach(object eachObject in e.selectedObjects)
			{
				if(eachObject is LECBase)
				{
					outObjectList.Add(eachObject as LECBase);
				}
			}
			LECResponse result;
			bool fillOutVectorsForBitmap = false;
			foreach(LECBase eachOutObject in outObjectList)
			{
				if( eachOutObject != null )
				{
					Cursor.Current = Cursors.WaitCursor;
					result = LECLibrary.Instance.SetLECObjectProps(this, eachOutObject);
					Cursor.Current = Cursors.Default;
					// Stops at the first object the library rejects; objects after it in the list
					// are not pushed and do not have their flags cleared.
					if(result != LECResponse.NoError)
					{
						taskdialog.Show(IntPtr.Zero, "Error when setting a property", LocStr.GetLocStr(2975) + " " + result.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
						Cursor.Current = Cursors.Default;
						return;
					}
					// NeedBarcodeData on any object causes a refresh of every other date or time
					// string in the job, not just the selected ones.
					if( (eachOutObject.InvalidFlags & ObjInvalidFlags.NeedBarcodeData) > 0 )
					{
						fillOutVectorsForBitmap = true;
						eachOutObject.InvalidFlags &= ~ObjInvalidFlags.NeedBarcodeData;
					}
					eachOutObject.InvalidFlags &= ~ObjInvalidFlags.NeedPropertyUpdate;					

					// Non-mark objects refresh their browsable properties here; marks do it in the
					// loop below.
					if(!(eachOutObject is LECMark))
					{
						//this gets called once for every string in the group, so only update string classes					
						eachOutObject.ManageBrowsableProps(e);						
					}					
				}
			}
			// An undo snapshot is recorded unless the property name asks for it to be suppressed.
			if(!suppressSnapshot)
			{
                LECLibrary.Instance.SetJobProps(this, UndoRedoState.STATE_OBJ_PROP_SET);
			}

			//update linear objects
			// After one or more properties have been set we may update outgoing input list systems.
			if(fillOutVectorsForBitmap)
			{
				LECString strObj = null;
                foreach (LECBase eachObj in ObjectList)
                {
                    if (eachObj == null)
                        continue;
                    if (outObjectList.Contains(eachObj))
                        continue;
                    if (!(eachObj is LECString))
                        continue;
                    strObj = eachObj as LECString;
                    if (strObj.NextStringSource != StringSource.WinLaseVariableDate && strObj.NextStringSource != StringSource.WinLaseVariableTime)
                        continue;
                    LECLibrary.Instance.ApplyLECObjectFormatting(this, eachObj);
                    eachObj.InvalidFlags |= ObjInvalidFlags.NeedGraphicsRenderingUpdate;
                    outObjectList.Add(eachObj);
                }
			}
			bool locationsChanged = false;
			float[] fOutlineLoad = null; 
			float[] fOutlineFillLoad = null;
			byte[] fPixelData = null; //holds the default bytePixelArray
			Size theModelSize = new Size();
			
			foreach(LECBase eachOutObject in outObjectList)
			{
				if(eachOutObject is LECMark)
				{		
					LECMark theMark = eachOutObject as LECMark;
					if(((theMark.InvalidFlags & ObjInvalidFlags.NeedGraphicsRenderingUpdate) > 0))
					{

						//In any event, the EXTERNAL reference to the object must be updated, so it knoes this has been invalidated
						invalidClipRectangle = RectangleF.Union( invalidClipRectangle, (RectangleF)theMark.ClipRectangleWithArrayPreview );
						
						LECLibrary.Instance.GetLECObjectVectors(
							this, theMark, VectorlistType.laser_display_parameter_Println, out fOutlineLoad, out fOutlineFillLoad);
						theMark.SetVectors(VectorlistType.laser_display_parameter_Println, ref fOutlineLoad, ref fOutlineFillLoad);

						invalidClipRectangle = RectangleF.Union( invalidClipRectangle, (RectangleF)theMark.ClipRectangleWithArrayPreview );
												

						// Bitmaps reload their pixel data in place of fill vectors.
						if(eachOutObject is LECBitmap)
						{							
							//bitmap outline overrides the frame
							LECLibrary.Instance.GetLECObjectPixels(this, theMark, out fPixelData, out theModelSize);
							theMark.SetPixels(ref fPixelData, theModelSize);
						}
						else
						{
							//polylines don't have pixel data, 
							LECLibrary.Instance.GetLECObjectVectors(
								this, theMark, VectorlistType.laserFillParameterPrintln, out fOutlineLoad, out fOutlineFillLoad);
							theMark.SetVectors(VectorlistType.laserFillParameterPrintln, ref fOutlineLoad, ref fOutlineFillLoad);
						}
						locationsChanged = true;
					}						
					else if((theMark.InvalidFlags & ObjInvalidFlags.NeedSizeUpdate) > 0)
					{
						invalidClipRectangle = RectangleF.Union( invalidClipRectangle, theMark.ClipRectangle );

						LECLibrary.Instance.GetLECObjectVectors(
							this, theMark, VectorlistType.laserFillParameterPrintln, out fOutlineLoad, out fOutlineFillLoad);
						theMark.SetVectors(VectorlistType.laserFillParameterPrintln, ref fOutlineLoad, ref fOutlineFillLoad);
						
						locationsChanged = true;
					}
					theMark.GetExecuteTime();
					theMark.ManageBrowsableProps(e);					
				}
			}
			if(locationsChanged) //if one or more objects have new geometry to deal with...
			{
				// after any object changes, recalculate this object's handles
				PrepareHandles(worldToScreenMatrix, this.SelectedObjectsBoundingRectangle);		
			}
		}

		/// <summary>
		/// Processes an event that originates in the UI that relates to segment location or properties
		/// </summary>
		internal void OnSegmentPropertyChange(LECPropertyEventArgs e)
		{
			// Only the first selected object is used, and it must be a segment.
			if(!(e.selectedObjects[0] is LECSegment))
			{
				return;
			}
			LECSegment segment = e.selectedObjects[0] as LECSegment;
			Dirty = true;			
			drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles,false);			
			//Update Vectors
			segment.ParentPolySegment.ParentObject.OffsetNodes(new PointD(0.0,0.0));
			float[] fOutline = RenderSegmentList(ref segment.ParentPolySegment.ParentObject.polySegmentList);
			float[] fOutline2 = null;
			
			segment.ParentPolySegment.ParentObject.OutlineList = fOutline;
			if(!IsUserControl)
			{
				LECLibrary.Instance.SetLECObjectVectors(
					this, segment.ParentPolySegment.ParentObject , VectorlistType.laser_Parameter_Println, fOutline);
				LECLibrary.Instance.GetLECObjectVectors(
					this, segment.ParentPolySegment.ParentObject , VectorlistType.laser_display_parameter_Println, out fOutline, out fOutline2);
				segment.ParentPolySegment.ParentObject.SetVectors(VectorlistType.laser_display_parameter_Println, ref fOutline, ref fOutline2);
				LECLibrary.Instance.GetLECObjectVectors(
					this, segment.ParentPolySegment.ParentObject , VectorlistType.laserFillParameterPrintln, out fOutline, out fOutline2);
				segment.ParentPolySegment.ParentObject.SetVectors(VectorlistType.laserFillParameterPrintln, ref fOutline, ref fOutline2);							
			}
			// The pen collection is rebuilt only when the parent has flagged a pen segment colour
			// change.
			if((segment.ParentPolySegment.ParentObject.InvalidFlags & ObjInvalidFlags.NeedPenSegementColorUpdate) > 0)
			{
				//expensive
				segment.ParentPolySegment.ParentObject.BuildPenParametersCollection();
				segment.ParentPolySegment.ParentObject.ManageBrowsableProps(e);
			}
			segment.ParentPolySegment.ManageBrowsableProps();
			//Update Handles
			PrepareHandles(convertWorldToScreenMatrix, SelectedObjectsBoundingRectangle);				
			//Invalidate New Area
			drawingControl.Invalidate(SelectedObjectsClipRectangleWithHandles,false);	
			LECLibrary.Instance.ManagedJobEvent(
				this.ContainingControl,
				new LECJobEventArgs(
					LECJobEventType.OnObjectSegmentPropertyChange, 
					new LECJob[]{this}, 
					null));
		}

		/// <summary>
		/// Manages a Win32 Callback from WinLase.NET.fDll
		/// </summary>
		internal void OnObjectStringChange(UInt64 objRef, 
			string newString, ref float[] vectorOutline, ref float[] vectorFill, ref float[] displayOutline, ref float[] displayFill)
		{
			// Every exception is caught and dropped, so none escapes to the caller of this
			// callback.
			try
			{
				LECBase objBaseRef = GetObjectByRef(objRef);
				if((objBaseRef != null) && (objBaseRef is LECString))
				{
					// Under user control the string and its vectors are left unchanged.
					if(IsUserControl)
					{
						return;
					}
					LECString aggregateObject = objBaseRef as LECString;
					aggregateObject.StringValue = newString;
					aggregateObject.SetVectors(VectorlistType.laser_display_parameter_Println, ref vectorOutline, ref displayOutline);
					aggregateObject.SetVectors(VectorlistType.laserFillParameterPrintln, ref vectorFill, ref displayFill);
					drawingControl.Invalidate();
				}
			}
			catch(Exception)
			{
			}
		}

		#endregion edit data manipulation methods

    }
}

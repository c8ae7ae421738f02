/*
 * Exposes a laser marking job's settings to a property grid, and answers the menu-style questions
 * of what the current selection or node-edit target allows. The visible grid properties forward to
 * the polygonProfile object or to backing fields. The polygon setters also flag ObjectsInvalid
 * after each write. The selection queries count the entries of selectedObjectList by runtime type.
 * The node-edit queries all go through GetNodeEditTarget and answer false or zero when it returns
 * null. Several answers also depend on global feature switches on LECLibrary.Instance or on
 * LECLibrary.ProductCode, so the same selection can give different results on different product
 * setups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;
using System.Xml.Schema;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using WW;
using WW.Cad.Model;
using WW.Cad.Model.Entities;

namespace CalriNo.MarkerLib.NET
{
	public sealed partial class LECJob : GlobalizedObject, IDisposable
	{
		/// <summary>
		/// Formats the polygon profile's output bitmap size as width, " x ", height; for example a
		/// 1200 by 800 size gives "1200 x 800". Having only a getter, the grid cannot write it.
		/// </summary>
		[DisplayName("3861"), GlobalizedCategory("CAT3,4237")]
		[Browsable(true)]
		[Description("3861")]
		[ReadOnly(false)]
		public string PolygonOutputSize
		{
			get
			{
				Size s = polygonProfile.OutputBitmapSize;
				return Convert.ToString(s.Width) + " x " + Convert.ToString(polygonProfile.OutputBitmapSize.Height);
			}
		}

		/// <summary>
		/// Returns the same object that the polygon properties below read and write, so assigning a
		/// new profile changes all of them at once. Unlike those setters, this one does not set
		/// ObjectsInvalid.
		/// </summary>
		[Browsable(false)]
		public PolygonParameters PolygonProfile
		{
			get { return polygonProfile; }
			set { polygonProfile = value; }
		}

		/// <summary>
		/// Each polygon setter writes straight through to polygonProfile with no range check here.
		/// It then sets ObjectsInvalid, even when the new value equals the old one.
		/// </summary>
		[GlobalizedCategory("CAT4,4235")]
		[DisplayName("356")]
		[Description("356")]
		[Browsable(true)]
		[ReadOnly(false)]
		public float LaserPower
		{
			get
			{
				return polygonProfile.LaserPower;
			}
			set
			{
				polygonProfile.LaserPower = value;
				ObjectsInvalid = true;
			}
		}

		[Browsable(true)]
		[Description("2500")]
		[GlobalizedCategory("CAT4,4235")]
		[ReadOnly(false)]
		[DisplayName("2500")]
		public int EightBitWord
		{
			get
			{
				return polygonProfile.EightBitWord;
			}
			set
			{
				polygonProfile.EightBitWord = value;
				ObjectsInvalid = true;
			}
		}

		[Browsable(true)]
		[GlobalizedCategory("CAT4,4235")]
		[ReadOnly(false)]
		[DisplayName("3918")]
		[Description("3918")]
		public int DataDelay
		{
			get
			{
				return polygonProfile.DataDelay;
			}
			set
			{
				polygonProfile.DataDelay = value;
				ObjectsInvalid = true;
			}
		}

		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("3913")]
		[Description("3913")]
		[GlobalizedCategory("CAT4,4235")]
		public double ScanRate
		{
			get
			{
				return polygonProfile.ScanRate;
			}
			set
			{
				polygonProfile.ScanRate = value;
				ObjectsInvalid = true;
			}
		}

		[Description("3916")]
		[ReadOnly(false)]
		[DisplayName("3916")]
		[GlobalizedCategory("CAT4,4235")]
		[Browsable(true)]
		public double PolygonRPM
		{
			get
			{
				// Floating-point division because of the 60d literal; for example a ScanRate of
				// 1000 with 10 facets gives 6000. A zero facet count yields infinity or NaN rather
				// than an exception.
				return 60d * polygonProfile.ScanRate / CurrentLens.FacetCount;
			}
		}


		[TypeConverter(typeof(DoubleFrequencyConverter))]
		[GlobalizedCategory("CAT4,4235")]
		[DisplayName("4016")]
		[Description("4016")]
		[Browsable(true)]
		[ReadOnly(false)]
		public double PixelRate
		{
			get
			{
				// Traced example: ScanRate 1000 and 10 facets give 1000 * 72; a scan length of
				// 36000 divided by 1000 gives 36, and over a max angle of 72 this is 0.5; so 36000
				// divided by a PixelPitch of 0.01 gives 3,600,000.
				return ScanRate * (720d / CurrentLens.FacetCount) * ((CurrentLens.PolygonLensScanLength / 1000d) / CurrentLens.PolygonLensMaxAngle) / PixelPitch;
			}
		}




		[DisplayName("1672")]
		[GlobalizedCategoryAttribute("CAT5,1638")]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		[Description("1672")]
		[Browsable(true)]
		[ReadOnly(false)]
		public bool MOTFEnabled
		{
			get
			{
				// Whenever factory automation is off, the getter reports false no matter what
				// motfEnabled holds.
				if (!LECLibrary.Instance.FactoryAutomationEnabled)
				{
					return false;
				}

				return motfEnabled;
			}
			set
			{
				// The setter stores false while automation is off, whatever value is passed. It
				// raises motfEnabledInvalid only when the stored value actually changes. For
				// example, stored true, automation off, then writing true leaves false stored and
				// sets the flag. Nothing here clears that flag.
				bool priorvalue = motfEnabled;
				if (!LECLibrary.Instance.FactoryAutomationEnabled)
				{
					motfEnabled = false;
				}
				else
				{
					motfEnabled = value;
				}

				if (priorvalue != motfEnabled)
					motfEnabledInvalid = true;
			}
		}


		[TypeConverter(typeof(MOTFSpacingModeConverter))]
		[ReadOnly(false)]
		[GlobalizedCategoryAttribute("CAT5,1638")]
		[DisplayName("4470")]
		[Description("4470")]
		[Browsable(true)]
		public MOTFJobSpacingMode MOTFSpacingMode
		{
			get { return motfSpacingMode; }
			set
			{
				motfSpacingMode = value;
			}
		}


		[DisplayName("2956")]
		[TypeConverter(typeof(FloatDimensionConverter))]
		[GlobalizedCategoryAttribute("CAT5,1638")]
		[ReadOnly(false)]
		[Description("2956")]
		[Browsable(false)]
		public float MOTFJobSpacing
		{
			get { return motfJobSpacing; }
			set
			{
				// Negative spacing is dropped silently and the old value is kept; zero is
				// accepted.
				if (value < 0.0f)
					return;

				motfJobSpacing = value;
			}
		}
		

		
		[ReadOnly(false)]
		[TypeConverter(typeof(UserInputPortConverter))]
		[GlobalizedCategoryAttribute("CAT6,1606")]
		[DisplayName("3215")]
		[Description("3215")]
		[Browsable(true)]
		public UserInputPort PortNum
		{
			get { return portNum; }
			set { portNum = value; }
		}

		
		[GlobalizedCategoryAttribute("CAT6,1606")]
		[TypeConverter(typeof(TriggerModeConverter))]
		[DisplayName("2429")]
		[Description("2429")]
		[Browsable(true)]
		[ReadOnly(false)]
		public TriggerMode StartTriggerMode
		{
			get { return startTriggerMode; }
			set
			{
				startTriggerMode = value;
			}
		}

		
		[Browsable(true)]
		[TypeConverter(typeof(SC1TriggerModeConverter))]
		[GlobalizedCategoryAttribute("CAT6,1606")]
		[DisplayName("620")]
		[Description("620")]
		[ReadOnly(false)]
		public SC1TriggerMode SC1StartTriggerMode
		{
			// Has no field of its own and reads startTriggerMode: Immediate maps to Immediate, and
			// every other trigger mode reads as Normal.
			get
			{
				if (startTriggerMode == TriggerMode.Immediate)
					return SC1TriggerMode.Immediate;

				return SC1TriggerMode.Normal;
			}
			set
			{
				// Writing Normal always stores RisingEdge, so reading and writing back through
				// this property replaces any other non-immediate mode with RisingEdge.
				if (value == SC1TriggerMode.Immediate)
				{
					startTriggerMode = TriggerMode.Immediate;
				}
				else
				{
					startTriggerMode = TriggerMode.RisingEdge;
				}
			}
		}

		
		[DisplayName("1096")]
		[Browsable(true)]
		[GlobalizedCategoryAttribute("CAT6,1606")]
		[ReadOnly(false)]
		[Description("1096")]
		public uint WaitTimeout
		{
			get { return waitTimeout; }
			set
			{
				// Since the type is unsigned, only the upper limit can reject a value. Anything
				// above 1000000000 is ignored and the previous timeout stays in place.
				if (value < 0 || value > 1000000000)
					return;
				waitTimeout = value;
			}
		}

		
		[Browsable(true)]
		[GlobalizedCategoryAttribute("CAT6,1606")]
		[ReadOnly(false)]
		[DisplayName("452")]
		[Description("452")]
		public string GUIMessage
		{
			get { return guiMessage; }
			set { guiMessage = value; }
		}

		[Browsable(true)]
		[GlobalizedCategoryAttribute("CAT6,1606")]
		[ReadOnly(false)]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		[DisplayName("2496")]
		[Description("2496")]
		public bool SaveJobEveryCycle
		{
			get
			{
				return saveJobEveryCycle;
			}
			set
			{
				saveJobEveryCycle = value;
			}
		}

		
		[DisplayName("4179"), GlobalizedCategory("CAT7,3768")]
		[Description("4179")]
		[Browsable(true)]
		[ReadOnly(false)]
		public string PolygonPageScanTime
		{
			get
			{
				double pagetime;

				// Height is divided by the double ScanRate, so the division is floating point. For
				// example 800 / 400 gives 2. With ContinuousRepetition and 3 repetitions this
				// becomes 6, and 6000 is passed to FormatTime.
				pagetime = PolygonProfile.OutputBitmapSize.Height / PolygonProfile.ScanRate;

				if (PolygonProfile.RepeatMode == ElementRepeatMode.ContinuousRepetition && PolygonProfile.Repetitions > 1)
				{
					pagetime *= PolygonProfile.Repetitions;
				}

				return UnitsConverter.FormatTime(pagetime * 1000.0);
			}
		}

		[ReadOnly(false)]
		[DisplayName("4183"), GlobalizedCategory("CAT7,4182")]
		[Description("4183")]
		[Browsable(true)]
		public string JobExecuteTime
		{
			get
			{
				double totalTime = 0;

				// Adds delay, jump and mark time only for objects whose current layer is markable.
				// Unlike the page scan time, the sum goes to FormatTime without being multiplied
				// by 1000.
				foreach (LECBase obj in ObjectList)
				{
					if (obj.CurrentLayer.Markable == true)
						totalTime += (obj.DelayTime) + (obj.JumpTime) + (obj.MarkTime);
				}

				return UnitsConverter.FormatTime(totalTime);
			}
		}

		[Browsable(false)]
		public bool EnableWaitingOutput
		{
			get { return enableWaitingOutput; }
			set { enableWaitingOutput = value; }
		}
		
		[Browsable(false)]
		public string Name
		{
			get { return jobName; }
			set { jobName = value; }
		}
		[Browsable(false)]
		public int DebounceTime
		{
			get
			{
				return debounceTime;
			}
			set
			{
				// Values outside 0 to 32767 are ignored silently rather than clamped.
				if (value < 0 || value > 32767)
					return;
				debounceTime = value;
			}
		}
		[Browsable(false)]
		public int ActiveLayers
		{
			get { return activeLayers; }
			set { activeLayers = value; }
		}
		[Browsable(false)]
		public string ImageKey
		{
			get { return "jobfileimage"; }
		}

		[Browsable(false)]
		internal UInt64 JobRef
		{
			get { return jobRef; }
		}

		[Browsable(false)]
		public bool Dirty
		{
			get
			{
				return dirty;
			}
			set { dirty = value; }
		}
		[Browsable(false)]
		internal object ContainingControl
		{
			get { return containingControl; }
			set { containingControl = value; }
		}
		[Browsable(false)]
		public double ZoomScaleFactor
		{
			get { return _zoomScaleFactor; }
			set
			{
				// Each write pushes the zoom in turn: first to drawingutils, then to the scale bar
				// when ContainingControl is a JobContainer (a null container or any other type is
				// skipped), and last to the drawing matrices.
				_zoomScaleFactor = value;
				drawingutils.SetZoom(value);
				JobContainer jc = ContainingControl as JobContainer;
				if (jc != null)
				{
					jc.UpdateNodeScaleBar();
				}
				UpdateDrawingMatrices();
			}
		}
		[Browsable(false)]
		public Point CurrentOrigin
		{
			get { return currentOrigin; }
			set
			{
				currentOrigin = value;

			}
		}



		[Browsable(false)]
		public int SplitViewPercent
		{
			get { return splitViewPercent; }
			set
			{
				splitViewPercent = value;
			}
		}

		[Browsable(false)]
		public List<LECBase> ObjectList
		{
			// Returns the job's own list rather than a copy, so callers that add or remove entries
			// change the job directly. The same holds for SelectedObjectList.
			get { return objectList; }
		}

		[Browsable(false)]
		public List<LECBase> SelectedObjectList
		{
			get { return selectedObjectList; }
		}

		[Browsable(false)]
		internal HashSet<LECSegment> SelectedSegmentList
		{
			get
			{
				// Returns the node-edit target's own SelectedNodes set. With no target it returns
				// a new empty set each time, so anything added to that set is lost.
				var lmObj = GetNodeEditTarget();
				return lmObj != null
					? lmObj.SelectedNodes
					: new HashSet<LECSegment>();


			}
		}

		[Browsable(false)]
		internal List<LECPolySegment> PolylinesWithSelectedSegmentList
		{
			get
			{
				List<LECPolySegment> pll = new List<LECPolySegment>();

				var lmObj = GetNodeEditTarget();
				if (lmObj == null)
				{
					return pll;
				}

				// Each polysegment is added at most once: the break stops at its first selected
				// node. The result keeps the order of PolySegmentList.
				foreach (var poly in lmObj.PolySegmentList)
				{
					foreach (LECSegment node in poly.SegmentList)
					{
						if (node.Selected)
						{
							pll.Add(poly);
							break;
						}
					}
				}

				return pll;
			}
		}

		[Browsable(false)]
		public int ObjectCount
		{
			get { return objectList.Count; }
		}

		[Browsable(false)]
		public int SelectedObjectCount
		{
			get { return SelectedObjectList.Count; }
		}

		[Browsable(false)]
		public int VectorGraphicObjectCount
		{
			get
			{
				int i = 0;
				foreach (LECBase obj in ObjectList)
				{
					// Counts LECMark objects that are not LECBitmap. MarkableObjectCount below
					// also counts bitmaps.
					if ((obj is LECMark) && !(obj is LECBitmap))
					{
						i++;
					}
				}
				return i;
			}
		}

		[Browsable(false)]
		public int MarkableObjectCount
		{
			get
			{
				int i = 0;
				foreach (LECBase obj in ObjectList)
				{
					if (obj is LECMark)
					{
						i++;
					}
				}
				return i;
			}
		}

		[Browsable(false)]
		public int SelectedMarkableObjectCount
		{
			get
			{
				int i = 0;
				foreach (LECBase obj in SelectedObjectList)
				{
					if (obj is LECMark)
					{
						i++;
					}
				}
				return i;
			}
		}

		[Browsable(false)]
		public int SelectedVectorGraphicObjectCount
		{
			get
			{
				int i = 0;
				foreach (LECBase obj in SelectedObjectList)
				{
					if ((obj is LECMark) && !(obj is LECBitmap))
					{
						i++;
					}
				}
				return i;
			}
		}

		[Browsable(false)]
		public int ExecutableObjectCount
		{
			get
			{
				int i = 0;
				// Non-mark objects are always counted; marks count only when their layer is
				// markable. For example, two marks on a markable layer, one mark on an unmarkable
				// layer and one non-mark object give 3.
				foreach (LECBase obj in objectList)
				{
					if (obj is LECMark)
					{
						if (obj.CurrentLayer.Markable)
							i++;
					}
					else
					{
						i++;
					}
				}
				return i;
			}
		}


		[Browsable(false)]
		internal int SelectedPolylineObjectCount
		{
			get
			{
				int i = 0;
				foreach (LECBase obj in selectedObjectList)
				{
					if (obj is LECPolyline)
					{
						i++;
					}
				}
				return i;
			}
		}

		[Browsable(false)]
		internal int SelectedStringObjectCount
		{
			get
			{
				int i = 0;
				foreach (LECBase obj in selectedObjectList)
				{
					if (obj is LECString)
					{
						i++;
					}
				}
				return i;
			}
		}


		[Browsable(false)]
		internal LECMark FirstMarkableObject
		{
			get
			{
				// Returns the earliest LECMark in list order, or null when there is none. The two
				// FirstSelected getters follow the same pattern over the selection.
				foreach (LECBase obj in ObjectList)
				{
					if (obj is LECMark)
						return obj as LECMark;
				}

				return null;
			}
		}

		[Browsable(false)]
		internal LECPolyline FirstSelectedPolylineObject
		{
			get
			{
				foreach (LECBase obj in selectedObjectList)
				{
					if (obj is LECPolyline)
						return obj as LECPolyline;
				}

				return null;
			}
		}

		[Browsable(false)]
		internal LECString FirstSelectedStringObject
		{
			get
			{
				foreach (LECBase obj in selectedObjectList)
				{
					if (obj is LECString)
						return obj as LECString;
				}

				return null;
			}
		}




		[Browsable(false)]
		public bool SelectedObjectsCanCombine
		{
			get
			{
				// One polyline plus one string can be combined even when node editing is disabled.
				// The counts only look at those two types, so other selected objects do not block
				// this case.
				if ((SelectedPolylineObjectCount == 1) && (SelectedStringObjectCount == 1))
					return true;

				if (!LECLibrary.Instance.VectorNodeEditingEnabled)
					return false;

				if (SelectedObjectCount < 2)
					return false;

				// Otherwise every selected object must be a polyline. For example, three polylines
				// give true, while two polylines and a bitmap give false.
				return SelectedPolylineObjectCount == SelectedObjectCount;
			}
		}

		[Browsable(false)]
		public bool SelectedObjectCanBreakApart
		{
			get
			{
				if (SelectedStringObjectCount != 1)
					return false;

				// Requires the single selected string to be the first selected object; if it sits
				// at a later index, the answer is false.
				LECString str = selectedObjectList[0] as LECString;
				if (str == null)
					return false;

				return str.HasFrame;
			}
		}

		[Browsable(false)]
		public bool SelectedObjectIsLECFont
		{
			get
			{
				if (SelectedStringObjectCount != 1)
					return false;

				// Tests only index 0, so this is true only when the first selected object is an
				// LECFont.
				return selectedObjectList[0] is LECFont;
			}

		}

		[Browsable(false)]
		public bool SelectedObjectsCanGroup
		{
			get
			{
				if (!LECLibrary.Instance.GroupingEnabled)
					return false;


				if (SelectedObjectCount < 2)
					return false;

				// This check must stay before the loop, because the foreach casts each selected
				// object to LECMark and would throw InvalidCastException on a non-mark. The same
				// order matters in SelectedObjectsCanUngroup.
				if (SelectedMarkableObjectCount != SelectedObjectCount)
					return false;

				foreach (LECMark obj in selectedObjectList)
				{
					if (obj.GroupMembership != 0)
						return false;
				}

				return true;
			}
		}

		[Browsable(false)]
		public bool SelectedObjectsCanUngroup
		{
			get
			{
				if (!LECLibrary.Instance.GroupingEnabled)
					return false;

				if (SelectedObjectCount < 2)
					return false;

				if (SelectedMarkableObjectCount != SelectedObjectCount)
					return false;

				foreach (LECMark obj in selectedObjectList)
				{
					// Every selected mark must already belong to a group. A mix of grouped and
					// ungrouped marks gives false here and also for grouping, and membership in
					// different groups is not checked.
					if (obj.GroupMembership == 0)
						return false;
				}

				return true;
			}
		}

		[Browsable(false)]
		public bool SelectedObjectsCanConvertToPolylines
		{
			get
			{
				if (!LECLibrary.Instance.VectorNodeEditingEnabled)
					return false;

				if (SelectedObjectCount == 0)
					return false;

				// Any polyline in the selection blocks conversion. All the other selected objects
				// must be marks that are not bitmaps.
				if (SelectedPolylineObjectCount > 0)
					return false;

				return (SelectedVectorGraphicObjectCount == SelectedObjectCount);
			}
		}

		[Browsable(false)]
		public bool SelectedObjectsCanMoveToLayer
		{
			get
			{
				// Moving needs at least two layers and a non-empty selection made only of markable
				// objects.
				if (layerCollection.Count < 2)
					return false;

				if (SelectedObjectCount == 0)
					return false;

				return (SelectedMarkableObjectCount == SelectedObjectCount);
			}
		}

		[Browsable(false)]
		public bool CanAddNode
		{
			get
			{
				LECMark mark = GetNodeEditTarget();
				if (mark == null)
					return false;

				if (mark.IntersectionHintSegment == null)
					return false;

				// Only a hint segment with no lead type, or with Begin_Lead_Out, can take a new
				// node. CanAddInflection uses the same rule, but also requires the WinLase
				// product.
				if (mark.IntersectionHintSegment.LeadInOutType != LECSegment.SequenceLeadInOutType.None &&
					mark.IntersectionHintSegment.LeadInOutType != LECSegment.SequenceLeadInOutType.Begin_Lead_Out)
					return false;

				return true;
			}
		}

		[Browsable(false)]
		public bool CanAddLeadIn
		{
			get
			{
				if (LECLibrary.ProductCode != WinLaseProductCode.WinLase)
					return false;

				LECMark mark = GetNodeEditTarget();
				if (mark == null)
					return false;

				// With no selected nodes the hovered hint segment decides; with exactly one, that
				// node decides; with two or more the answer is false. In both cases the path must
				// be closed and its polysegment must not already have a lead-in. CanAddLeadOut
				// mirrors this for lead-outs.
				if (mark.SelectedNodes.Count == 0)
				{
					if (mark.IntersectionHintSegment == null)
						return false;

					if (mark.IntersectionHintSegment.ParentPolySegment.HasLeadIn)
						return false;

					return (mark.IntersectionHintSegment.ClosedPath);
				}

				if (mark.SelectedNodes.Count != 1)
					return false;

				LECSegment selnod = mark.SelectedNodes.First();
				if (selnod.ParentPolySegment.HasLeadIn)
					return false;

				// A selected node whose opcode is Z or M cannot take a lead-in.
				if (selnod.OpCode == WinLaseOpcodes.WinLaseOpcode_Z || selnod.OpCode == WinLaseOpcodes.WinLaseOpcode_M)
					return false;

				return selnod.ClosedPath;
			}
		}

		[Browsable(false)]
		public bool CanAddLeadOut
		{
			get
			{
				if (LECLibrary.ProductCode != WinLaseProductCode.WinLase)
					return false;

				LECMark mark = GetNodeEditTarget();
				if (mark == null)
					return false;

				if (mark.SelectedNodes.Count == 0)
				{
					if (mark.IntersectionHintSegment == null)
						return false;

					if (mark.IntersectionHintSegment.ParentPolySegment.HasLeadOut)
						return false;

					return (mark.IntersectionHintSegment.ClosedPath);
				}

				if (mark.SelectedNodes.Count != 1)
					return false;

				LECSegment selnod = mark.SelectedNodes.First();
				if (selnod.ParentPolySegment.HasLeadOut)
					return false;

				if (selnod.OpCode == WinLaseOpcodes.WinLaseOpcode_Z || selnod.OpCode == WinLaseOpcodes.WinLaseOpcode_M)
					return false;

				return selnod.ClosedPath;
			}
		}

		[Browsable(false)]
		public bool CanAddInflection
		{
			get
			{
				if (LECLibrary.ProductCode != WinLaseProductCode.WinLase)
					return false;

				LECMark mark = GetNodeEditTarget();
				if (mark == null)
					return false;

				if (mark.IntersectionHintSegment == null)
					return false;

				if (mark.IntersectionHintSegment.LeadInOutType != LECSegment.SequenceLeadInOutType.None &&
					mark.IntersectionHintSegment.LeadInOutType != LECSegment.SequenceLeadInOutType.Begin_Lead_Out)
					return false;

				return true;
			}
		}

		[Browsable(false)]
		public bool CanDeleteInflection
		{
			get
			{
				if (LECLibrary.ProductCode != WinLaseProductCode.WinLase)
					return false;

				LECMark mark = GetNodeEditTarget();
				if (mark == null)
					return false;

				// A node is deletable as an inflection only if the mark allows deleting it and it
				// is neither a lead-in nor a lead-out type.
				return mark.SelectedNodesCanDelete &&
					   !mark.SelectedNodesAreLeadInType &&
					   !mark.SelectedNodesAreLeadOutType;
			}
		}

		[Browsable(false)]
		public bool SelectedNodesCanCopy
		{
			get
			{
				// This and the node queries after it pass the mark's own answer through, and fall
				// back to false when there is no node-edit target.
				LECMark mark = GetNodeEditTarget();
				if (mark == null)
					return false;
				return mark.SelectedNodesCanCopy;
			}
		}

		[Browsable(false)]
		public bool SelectedNodesCanJoin
		{
			get
			{
				LECMark mark = GetNodeEditTarget();
				if (mark == null)
					return false;
				return mark.SelectedNodesCanJoin;
			}
		}

		[Browsable(false)]
		public bool SelectedNodesCanBreakApart
		{
			get
			{
				LECMark mark = GetNodeEditTarget();
				if (mark == null)
					return false;
				return mark.SelectedNodesCanBreakApart;
			}
		}

		[Browsable(false)]
		public bool SelectedNodesCanBreakOut
		{
			get
			{
				LECMark mark = GetNodeEditTarget();
				if (mark == null)
					return false;
				return mark.SelectedNodesCanBreakOut;
			}
		}

		[Browsable(false)]
		public bool SelectedNodesCanReverseCurve
		{
			get
			{
				LECMark mark = GetNodeEditTarget();
				if (mark == null)
					return false;
				return mark.SelectedNodesCanReverseCurve;
			}
		}

		[Browsable(false)]
		public bool SelectedNodesCanBeCoincident
		{
			get
			{
				LECMark mark = GetNodeEditTarget();
				if (mark == null)
					return false;
				return mark.SelectedNodesCanBeCoincident;
			}
		}

		[Browsable(false)]
		public bool SelectedNodesAreDefaultType
		{
			get
			{
				LECMark mark = GetNodeEditTarget();
				if (mark == null)
					return false;
				return mark.SelectedNodesAreDefaultType;
			}
		}

		[Browsable(false)]
		public bool SelectedNodesAreLeadInType
		{
			get
			{
				LECMark mark = GetNodeEditTarget();
				if (mark == null)
					return false;
				return mark.SelectedNodesAreLeadInType;
			}
		}

		[Browsable(false)]
		public bool SelectedNodesAreLeadOutType
		{
			get
			{
				LECMark mark = GetNodeEditTarget();
				if (mark == null)
					return false;
				return mark.SelectedNodesAreLeadOutType;
			}
		}
		[Browsable(false)]
		public int ClipboardNodeListCount
		{
			get
			{
				LECMark mark = GetNodeEditTarget();
				if (mark == null)
					return 0;
				// The node clipboard belongs to the node-edit target mark, so the count reads zero
				// whenever there is no target.
				return mark.PolySegmentClipboardList.Count;
			}
		}

		[Browsable(false)]
		public bool SelectedObjectCanSaveProfile
		{
			get
			{
				// Saving and copying a profile use the same rule: never for Accelerator, and only
				// when exactly one object is selected and it is markable.
				if (LECLibrary.ProductCode == WinLaseProductCode.Accelerator)
					return false;

				if ((selectedObjectList.Count == 1) &&
					(SelectedMarkableObjectCount == 1))
					return true;

				return false;
			}
		}

		[Browsable(false)]
		public bool SelectedObjectCanCopyProfile
		{
			get
			{
				if (LECLibrary.ProductCode == WinLaseProductCode.Accelerator)
					return false;

				if ((selectedObjectList.Count == 1) &&
					(SelectedMarkableObjectCount == 1))
					return true;

				return false;
			}
		}

		[Browsable(false)]
		public bool SelectedObjectsCanPasteProfile
		{
			get
			{
				if (LECLibrary.ProductCode == WinLaseProductCode.Accelerator)
					return false;

				if (LECLibrary.Instance.ClipboardMarkingProfile == null)
					return false;

				// With an empty selection both counts are zero, so this answers true as long as a
				// clipboard profile exists.
				if (selectedObjectList.Count == SelectedMarkableObjectCount)
					return true;

				return false;
			}
		}

		[Browsable(false)]
		public LECBase this[int index]
		{
			// Indexes objectList directly, so an index out of range throws
			// ArgumentOutOfRangeException. The setter replaces the entry without changing
			// selectedObjectList.
			get { return objectList[index]; }
			set { objectList[index] = value; }
		}

		[Browsable(false)]
		public Cursor CanvasCursor
		{
			get { return canvasCursor; }
			set
			{
				canvasCursor = value;
			}
		}

		[Browsable(false)]
		public Cursor DefaultCursor
		{
			get { return defaultCursor; }
			set
			{
				// Setting the default cursor also makes it the current canvas cursor; CanvasCursor
				// can later be changed on its own.
				defaultCursor = value;
				CanvasCursor = value;
			}
		}

		[Browsable(false)]
		public MouseMode MousePointerMode
		{
			get { return mousePointerMode; }
		}

		[Browsable(false)]
		public MouseMode PreviousMousePointerMode
		{
			get { return previousMousePointerMode; }
		}

		[Browsable(false)]
		internal bool ShowJumps
		{
			get
			{
				return showJumps;
			}
			set { showJumps = value; }
		}
		[Browsable(false)]
		internal bool ShowColors
		{
			get { return showColors; }
			set { showColors = value; }
		}
		[Browsable(false)]
		internal bool ShowDirection
		{
			get
			{
				return showDirection;
			}
			set
			{
				// Unlike the other display flags, this one rebuilds the object drawing pens
				// straight after it is stored.
				showDirection = value;
				RefreshObjectDrawingPens();
			}
		}

		[Browsable(false)]
		internal bool ShowArrayPreview
		{
			get { return showArrayPreview; }
			set { showArrayPreview = value; }
		}

		[Browsable(false)]
		internal bool ShowScanHeadFieldSize
		{
			get { return showScanHeadFieldSize; }
			set { showScanHeadFieldSize = value; }
		}

		[Browsable(false)]
		internal bool IsUserControl
		{
			get { return isUserControl; }
			set { isUserControl = value; }
		}

		[Browsable(false)]
		internal bool IsDefault
		{
			get { return isDefault; }
			set { isDefault = value; }
		}

		[Browsable(false)]
		internal bool ObjectsInvalid
		{
			get { return objectsInvalid; }
			// Set by the polygon setters above; nothing in this code clears it.
			set
			{
				objectsInvalid = value;
			}
		}
		[Browsable(false)]
		internal List<ObjectGroup> ObjectGroupList
		{
			get { return objectGroupList; }
			set { objectGroupList = value; }
		}

		[Browsable(false)]
		internal bool ContourCapable
		{
			get
			{
				// True only when the contour feature is enabled and the current lens has one of
				// the five listed motorized focus types.
				return (LECLibrary.Instance.ContourEnabled &&
					(
					CurrentLens.LensFocusType == LensSystemType.HorizMotorF_ThetaScanner ||
						CurrentLens.LensFocusType == LensSystemType.HorizMotorFlatField ||
						CurrentLens.LensFocusType == LensSystemType.HorizVertMotorF_Theta ||
						CurrentLens.LensFocusType == LensSystemType.HorizVertMotorFlat ||
						CurrentLens.LensFocusType == LensSystemType.HorizVertMotorRotatingF_Theta
				));

			}
		}

		[Browsable(false)]
		internal LECMark OrphanGraphic
		{
			get { return orphanGraphic; }
		}
	}

}

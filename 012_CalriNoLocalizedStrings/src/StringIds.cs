namespace CalriNo.LocalizedStrings
{
	// The string-id enums the callers pass to LocStr.GetLocStr. A member's value is its string id.
	// Where the code shows the number (the same text read by number in the other copy of the file
	// or elsewhere, the property's DisplayName id, or a number in the member's name) the member
	// has that number. The others are numbered on from 4507, past the highest id the code uses
	// (4506), so that they never show the text of another id.

	public static partial class LocStr
	{
		public enum StrID
		{
			GenericError = 4507, SelectMotionDevice = 4508, NoDeviceFound = 4509, StartMotion = 4510,
			StopMotion = 4511, TT_Refresh = 4512, TT_MotionJogMinus = 4513, TT_MotionJogPlus = 4514,
			Done = 4515, MotionPreparing = 4516, WaitingForDevice = 4517, MotionInitializing = 4518,
			Executing = 4519, Aborting = 4520, ExecuteError = 4521, RuntimeExecuteError = 4522,
			MotionErrHardLimitExceeded = 4523, MotionErrOverlap = 4524, MotionErrNotLicensed = 4525
		}

		public enum StrIndex
		{
			STR_IDX_CB_RESTRICTED_JLM_ON_JOB_SELECT = 4079, STR_IDX_CB_RESTRICTED_JLM_CACHE_ALL = 2744,
			STR_IDX_CB_DEVHOST_LANSTREAM = 4526, STR_IDX_CB_DEVHOST_LOCAL_IO = 4527,
			STR_IDX_CB_DACFIVEVPP = 4528, STR_IDX_CB_DACTENVPP = 4529, STR_IDX_CB_DACTWENTYVPP = 4530,
			STR_IDX_DEFAULT = 4531, STR_IDX_NONE = 4532, STR_IDX_MIRROR_X = 4533, STR_IDX_MIRROR_Y = 4534,
			STR_IDX_CB_TMS_JOB_LIST = 4535, STR_IDX_CB_TMS_LOOKUP = 4536, STR_IDX_CB_TMS_DATABASE = 4537,
			STR_IDX_CB_TMS_FILE = 4538, STR_IDX_CB_REPEAT_BASELINE = 4539, STR_IDX_CB_REPEAT_BOTTOM_LEFT = 4540,
			STR_IDX_PROMPTBOX_ALTERNATE_WITH_ALL = 4541, STR_IDX_PROMPTBOX_ALTERNATE_WITH_NONE = 4542
		}

		public enum s
		{
			LESCL_UnableToCompleteOperationTooManyNodesSelected = 4543, LESCL_PleaseSelectFewerNodes = 4544,
			LESCL_RestrictionViolation = 4545
		}

		public enum ID
		{
			LecStrExportFileStem = 4546, LecStrSelectObjectsToExport = 4547, LecStrCopyAndDotted = 4548,
			LecStrUnknownErrorCode = 4549
		}

		public enum Str
		{
			FileNotFoundText = 3450
		}

		public enum NumStrings
		{
			Untitled = 4550
		}
	}

	public enum ID
	{
		File_not_found = 3450, Unknown_file_type = 812
	}

	public enum LocalizedString
	{
		STR_INVALID_FILE_NAME = 3450
	}

	public enum ResID
	{
		ID_3233 = 3233
	}

	/// <summary>
	/// 004 LECJob.cs aliases FontStyle to this type and reads no member of it.
	/// </summary>
	public enum FontStyle
	{
	}

	public enum enumLocStr
	{
		LocObjTypeRect = 111, LocObjTypeUI = 3180, LocObjTypeLine = 110, LocObjTypeLaserControl = 3184
	}

	public enum LocstrID
	{
		IDLOCSTR_OK = 1, IDLOCSTR_CANCEL = 2,
		IDLOCSTR_IMPORT_GRAPHIC = 4551, IDLOCSTR_IMPORTED_FILE_VERSION = 4552, IDLOCSTR_IMPORTED_FILE_UNITS = 4553,
		IDLOCSTR_SCALING = 4554, IDLOCSTR_POSITION = 4555, IDLOCSTR_SHRINK_OVERSIZED_IMAGES = 4556,
		IDLOCSTR_CENTER_IMAGE = 4557, IDLOCSTR_CURVE_FLATTENING = 4558, IDLOCSTR_OPTIMIZATION = 4559,
		IDLOCSTR_REBUILD_POLYLINES = 4560, IDLOCSTR_SCALE_TO_FIELD = 4561, IDLOCSTR_SCALE_USING_LIBRARY_RESOLUTION = 4562,
		IDLOCSTR_SCALE_USING_DRAWING_UNITS = 4563, IDLOCSTR_CURVE_FLATTENING_HIGH = 4564,
		IDLOCSTR_CURVE_FLATTENING_NORMAL = 4565, IDLOCSTR_CURVE_FLATTENING_LOW = 4566,
		IDLOCSTR_IMPORT_CLOSE_ALL_POLYS = 4567, IDLOCSTR_IMPORT_CLOSE_POLYS_BY_TOLERANCE = 4568,
		IDLOCSTR_FILTER_VERSION = 4569, IDLOCSTR_AUTODESK_DXF = 4570, IDLOCSTR_UNKNOWN = 4571,
		IDLOCSTR_UNITLESS = 4572, IDLOCSTR_INCHES = 1118, IDLOCSTR_MILLIMETERS = 4573
	}

	public enum LSID
	{
		eLSID_Vectors = 4574, eLSID_MKLD_Undo = 154, eLSID_ShowcolorsinVectorEditor = 3665, eLSID_MKLD_ShowJumps = 732,
		eLSID_DirectionOfScanInVectorEditor = 3379, eLSID_Arrow = 106, eLSID_PanSelectionMouseMode = 3265,
		eLSID_NodeEditMouseMode = 3378, eLSID_MKLD_ZoomIn = 107, eLSID_MKLD_ZoomOut = 108,
		eLSID_ZoomObjectsCommand = 3266, eLSID_ZoomSelectionCommand = 3267, eLSID_Full = 109, eLSID_Add = 32,
		eLSID_MKLD_Copy = 303, eLSID_Paste = 304, eLSID_Delete = 84, eLSID_Join = 3443, eLSID_BreakApart = 3413,
		eLSID_CurveReverse = 3693, eLSID_MakeCoincident = 3687
	}

	public enum LocStrID
	{
		IDS_COPY = 303, IDS_IMPORT = 6, IDS_OPEN_TITLE = 86, IDS_SAVE_AS_TITLE = 81,
		IDS_WARNING_TITLE = 4575, IDS_NOT_DISPLAY_AGAIN = 4576, IDS_WARNING = 4577, IDS_CONFIRM_OVERWRITE_FILE = 4578,
		IDS_NEW_PROFILE = 4579, IDS_CONFIRM_REMOVE_DIR = 4580, IDS_CONFIRM_REMOVE_FILE = 4581,
		IDS_SELECT_EXPORT_FOLDER = 4582
	}

	public enum StringID
	{
		IDS_CANCEL_BUTTON = 2, IDS_STRING258 = 258, IDS_STRING312 = 312, IDS_STRING555 = 555, IDS_STRING557 = 557,
		IDS_STRING559 = 559, IDS_STRING560 = 560, IDS_STRING561 = 561, IDS_STRING562 = 562, IDS_STRING592 = 592,
		IDS_STRING594 = 594, IDS_STRING595 = 595, IDS_STRING600 = 600, IDS_STRING1050 = 1050,
		IDS_STRING2188 = 2188, IDS_STRING2198 = 2198, IDS_STRING2199 = 2199, IDS_STRING3707 = 3707,
		IDS_WaitPort_WaitTimeout = 4583
	}

	public enum LangID
	{
		Message86 = 86, Message87 = 87, Error2890 = 2890, Delete = 84,
		Add_Font = 4584, Exception = 4585, Do_this_for_all_the_files = 4586,
		NameOfFontFile_0_IsAlreadyInUseInThelibrary_OverwriteFile = 4587, FolderBrowserDialogDescription = 4588
	}

	public enum LCID
	{
		MNU_HELP = 274,
		READY = 4589, VIEW = 4590, TOP = 4591, BOTTOM = 4592, FRONT = 4593, BACK = 4594, LEFT = 4595, RIGHT = 4596,
		ISO = 4597, SHOW_DEFLECTION_SYSTEM = 4598, SHOW_BEAM_ONLY = 4599, HIDE_DEFLECTION_SYSTEM = 4600,
		SHOW_WORKING_VOLUME = 4601, SHOW_WP_PLANE = 4602, SHOW_WP_Bounds = 4603, SHOW_PATTERN = 4604,
		ZOOM_TO_FIELD = 4605, PREVIEW = 4606, MNU_ZOOM_ALL = 4607, MNU_ZOOM_IN = 4608, MNU_ZOOM_OUT = 4609,
		PROJECTING_POINTS = 4610
	}

	public static class stringresources
	{
		public enum LocStringIDs : uint
		{
			IDS_STRING420 = 420, IDS_STRING694 = 694, IDS_STRING695 = 695, IDS_STRING1617 = 1617, IDS_STRING1618 = 1618,
			IDS_STRING1888 = 1888, IDS_STRING3204 = 3204, IDS_STRING3205 = 3205, IDS_STRING3206 = 3206,
			IDS_STRING3253 = 3253, IDS_STRING4120 = 4120, IDS_STRING4121 = 4121, IDS_STRING4122 = 4122,
			IDS_STRING4123 = 4123
		}
	}

	public enum LocID
	{
		LOC_FEATURE_NOT_AVAILABLE = 3611, LOC_FEATURE_NOT_AVAILABLE_TEXT = 3612,
		LOC_UNABLE_TO_COMPLETE_THE_REQUESTED_OPERATI = 2975,
		LOC_ERROR = 4611, LOC_UNTITLED_JOB = 4612, LOC_FAILED_CREATE_NEW_JOB = 4613, LOC_FILE_NOT_FOUND = 4614,
		LOC_FILE_REMOVE_DIALOG = 4615
	}

	public enum StringPaths
	{
		LCID_SEGMENTPROPERTIES_PREVIOUSPERCENTPOWER_SEGMENT = 4459, LCID_SEGMENTPROPERTIES_TARGETPERCENTPOWER_SEGMENT = 4458,
		LCID_SEGMENTPROPERTIES_PERCENTPOWER_SEGMENT = 4467, LCID_SEGMENTPROPERTIES_BEGINXLOCATION_SEGMENT = 4066,
		LCID_SEGMENTPROPERTIES_BEGINYLOCATION_SEGMENT = 4067, LCID_SEGMENTPROPERTIES_ENDXLOCATION_SEGMENT = 4070,
		LCID_SEGMENTPROPERTIES_ENDYLOCATION_SEGMENT = 4071, LCID_SEGMENTPROPERTIES_LENGTH_SEGMENT = 4469,
		LCID_SEGMENTPROPERTIES_POLYLINELENGTH_SEGMENT = 4468
	}

	public enum SID
	{
		WidthReduction = 710, WidthReductionVertical = 810, WidthReductionModuleWidth = 1796
	}

	public enum LocStrValues
	{
		LS_ARRAYCELL_GRID_XOFFSET = 1209, LS_ARRAYCELL_GRID_YOFFSET = 1210, LS_ARRAYCELL_GRID_XNUDGE = 3968,
		LS_ARRAYCELL_GRID_YNUDGE = 3969, LS_ARRAYCELL_ROTANGLE = 2385
	}

	public enum Resource_Type_ID
	{
		DEFAULT = 1447
	}

	public enum LocalizedResourceID
	{
		XOffset = 1209, YOffset = 1210
	}

	public enum LID
	{
		Element_Spacing = 3533, Circle_Diameter = 1652
	}

	public enum LS
	{
		defLECVector_Str = 4616
	}
}

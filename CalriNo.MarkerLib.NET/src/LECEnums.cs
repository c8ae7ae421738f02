/*
 * Defines integer-backed enumerations for call results, clipboard and drag-drop actions, handler
 * replies, job and editor events, and option groups. Several members are aliases that share a
 * number with an earlier member, so the alias and the original compare equal and convert to the
 * same integer. Enum.ToString returns only one name when several share a value, so code should
 * compare values rather than names.
 */
namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// These values may cross process or native boundaries as integers, so existing numbers must
	/// stay fixed; add new members at the end.
	/// </summary>
	public enum JsonReturnType : int
	{
		/// <summary>
		/// Ok is 0 and every listed failure is nonzero, so a test against zero separates success
		/// from all of the failure kinds here.
		/// </summary>
		Ok = 0,
		ClientError = 1,
		TemporarilyUnreachable = 2,
		ServerError = 3,
		ServerNotFound = 4,
		ServerFormatError = 5,
		UnknownError = 6,
	}

	public enum LECClipboardEventType : int
	{
		Default = 0,
		CutObject = 1,
		CopyObject = 2,
		PasteObject = 3,
		CopyProfile = 4,
		CopyLibraryProfile = 5,
		PasteProfile = 6,
		PasteComplete = 7,
	}

	public enum LECDragDropType : int
	{
		EventNone = 0,
		AddFiles = 1,
		CopyFilesBetweenDevices = 2,
	}

	/// <summary>
	/// A handler returning er_Cancel asks that the operation be stopped.
	/// </summary>
	public enum LECEventResult : int
	{
		er_OK = 0,
		/// <summary>
		/// OK has the same value as er_OK, so a switch may use only one of the two as a case label;
		/// listing both does not compile.
		/// </summary>
		OK = er_OK,
		er_Cancel = 1,
		CANCEL = er_Cancel, Cancel = er_Cancel,
	}

	/// <summary>
	/// Event numbers are contiguous from 0 to 43; keep new events appended to preserve existing
	/// values.
	/// </summary>
	public enum LECJobEventType : int
	{
		EventNone = 0,
		/// <summary>
		/// From here on, many members are second names for the event above them; for example,
		/// JobRenamed equals OnJobOpened, both 4, so a check for JobRenamed also matches
		/// OnJobOpened.
		/// </summary>
		JobEventNone = EventNone,
		OnJobActivate = 1,
		JOB_SET_ACTIVE = OnJobActivate,
		OnJobCloseQuery = 2,
		OnMultipleJobsClose = 3,
		JOB_CLOSE_ALL = OnMultipleJobsClose, JobClosing = OnMultipleJobsClose,
		OnJobOpened = 4,
		JobRenamed = OnJobOpened,
		OnJobSave = 5,
		FILE_SAVE = OnJobSave, JobSave = OnJobSave,
		OnJobSaveToLaserSystem = 6,
		FILE_SAVE2DEVICE = OnJobSaveToLaserSystem, JobSaveToLaserSystem = OnJobSaveToLaserSystem,
		OnJobSaved = 7,
		JobSaved = OnJobSaved,
		OnJobClose = 8,
		JOB_CLOSE = OnJobClose,
		OnJobClosing = 9,
		OnJobClosed = 10,
		OnJobPropertyChanged = 11,
		JobPropertiesChanged = OnJobPropertyChanged,
		OnJobUndo = 12,
		OnJobRedo = 13,
		OnSelect = 14,
		JobEventSelectionChanged = OnSelect,
		OnClearSelection = 15,
		OnDeselectAll = OnClearSelection,
		OnObjectAdd = 16,
		ObjectAdded = OnObjectAdd,
		OnObjectIndexChange = 17,
		ObjectOrderChanged = OnObjectIndexChange,
		OnBeforeObjectPropertyBrowse = 18,
		OnObjectPropertyChanged = 19,
		ObjectModified = OnObjectPropertyChanged,
		OnObjectTransform = 20,
		ObjectMoved = OnObjectTransform,
		On3DModelTransform = 21,
		On3DViewportTransform = 22,
		OnObjectDelete = 23,
		ObjectDeleted = OnObjectDelete,
		OnObjectBreakApart = 24,
		OnObjectSegmentSelect = 25,
		OnObjectSegmentPropertyChange = 26,
		OnObjectNodeSelect = 27,
		OnObjectNodeAdd = 28,
		OnObjectNodeOffset = 29,
		OnObjectNodeReverseCurve = 30,
		OnObjectNodeBreakApart = 31,
		OnObjectNodeJoin = 32,
		OnObjectNodePaste = 33,
		OnObjectNodeDelete = 34,
		OnObjectGroup = 35,
		ObjectsGrouped = OnObjectGroup,
		OnObjectUngroup = 36,
		ObjectsUngrouped = OnObjectUngroup,
		OnArrowMouseMode = 37,
		OnPanMouseMode = 38,
		OnNodeEditMouseMode = 39,
		OnInflectionEditMouseMode = 40,
		OnPanNodeEditMouseMode = 41,
		OnZoomMouseMode = 42,
		OnOpenFileRequest = 43,
		/// <summary>
		/// Each member from 44 on has its own explicit number and none of them is an alias, even
		/// where several share a line.
		/// </summary>
		JOB_CLOSE_ACTIVE = 44, JOB_CLOSE_OTHERS = 45, JOB_FORCERESETTIMERS_ACTIVE = 46, JOB_FORCERESETTIMERS_ALL = 47, JOB_FORCE_CLOSE_ALLWITHOUTCHECK = 48,
		JOB_FULLRESET_ACTIVE = 49, JOB_FULLRESET_ALL = 50, JOB_SEND_ACTIVE = 51, JobModified = 52,
		LayerAdded = 54, LayerDeleted = 55, LayerModified = 56, MOUSE_ELLIPSE = 57, MOUSE_GRAPHIC_TEXT = 58,
		MOUSE_LINE = 59, MOUSE_NONE = 60, MOUSE_POLYLINE = 61, MOUSE_RECT = 62, TRACK_GRAPHIC_NONE = 63,
	}

	/// <summary>
	/// Each value names which group of options changed.
	/// </summary>
	public enum LECOptionsType : int
	{
		Default = 0,
		DeviceDetection = 1,
		DeviceDefaultConnection = 2,
		DefaultDeflectionSystem = 3,
		DefaultLaser = 4,
		DefaultMotionSystem = 5,
		UICulture = 6,
		DockPermissions = 7,
		ObjPreviewFlags = 8,
		/// <summary>
		/// Each OPTIONS_TYPE name maps onto a group above; for example, OPTIONS_TYPE_LENS is
		/// DefaultDeflectionSystem, 3, and OPTIONS_TYPE_USER is DockPermissions, 7, so a receiver
		/// cannot tell which of the two names the sender used.
		/// </summary>
		OPTIONS_TYPE_LASER = DefaultLaser, OPTIONS_TYPE_LENS = DefaultDeflectionSystem, OPTIONS_TYPE_MOTION = DefaultMotionSystem, OPTIONS_TYPE_USER = DockPermissions,
	}
}

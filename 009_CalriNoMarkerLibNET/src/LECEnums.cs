namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// These values may cross process or native boundaries as integers, so existing numbers must
	/// stay fixed; add new members at the end.
	/// </summary>
	public enum JsonReturnType : int
	{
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
		er_Cancel = 1,
	}

	/// <summary>
	/// Event numbers are contiguous from 0 to 43; keep new events appended to preserve existing
	/// values.
	/// </summary>
	public enum LECJobEventType : int
	{
		EventNone = 0,
		OnJobActivate = 1,
		OnJobCloseQuery = 2,
		OnMultipleJobsClose = 3,
		OnJobOpened = 4,
		OnJobSave = 5,
		OnJobSaveToLaserSystem = 6,
		OnJobSaved = 7,
		OnJobClose = 8,
		OnJobClosing = 9,
		OnJobClosed = 10,
		OnJobPropertyChanged = 11,
		OnJobUndo = 12,
		OnJobRedo = 13,
		OnSelect = 14,
		OnClearSelection = 15,
		OnObjectAdd = 16,
		OnObjectIndexChange = 17,
		OnBeforeObjectPropertyBrowse = 18,
		OnObjectPropertyChanged = 19,
		OnObjectTransform = 20,
		On3DModelTransform = 21,
		On3DViewportTransform = 22,
		OnObjectDelete = 23,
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
		OnObjectUngroup = 36,
		OnArrowMouseMode = 37,
		OnPanMouseMode = 38,
		OnNodeEditMouseMode = 39,
		OnInflectionEditMouseMode = 40,
		OnPanNodeEditMouseMode = 41,
		OnZoomMouseMode = 42,
		OnOpenFileRequest = 43,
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
	}
}

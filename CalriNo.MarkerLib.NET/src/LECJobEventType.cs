namespace CalriNo.MarkerLib.NET
{
    //THIS LIST MUST BE CONSTANT - THE STRING VALUES THAT THEY POINT TO MAY GET UPDATED AS THE NEED, BUT THIS LIST
    //MUST BE CONSTANT TO USE THIS CODE WITH LEGACY CODE!!
    public enum LECJobEventType
    {
        //all events
        EventNone,
        //open/close
        OnJobActivate,
        /// <summary>
        /// Values are implicit positions. Per the rule above, new events go only after the last
        /// member, never between groups.
        /// </summary>
        OnJobCloseQuery,
        OnMultipleJobsClose,
        //save/saveas
        OnJobOpened,
        OnJobSave,
        OnJobSaveToLaserSystem,
        OnJobSaved,
        //close
        OnJobClose,
        OnJobClosing,
        OnJobClosed,
        //job changes
        OnJobPropertyChanged,
        OnJobUndo,
        OnJobRedo,
        //selections
        OnSelect,
        OnClearSelection,
        //objects
        OnObjectAdd,
        OnObjectIndexChange,
        OnBeforeObjectPropertyBrowse,
        OnObjectPropertyChanged,
        OnObjectTransform,
        On3DModelTransform,
        On3DViewportTransform,
        OnObjectDelete,
        OnObjectBreakApart,
        //vector object changes
        OnObjectSegmentSelect,
        OnObjectSegmentPropertyChange,
        OnObjectNodeSelect,
        OnObjectNodeAdd,
        OnObjectNodeOffset,
        OnObjectNodeReverseCurve,
        OnObjectNodeBreakApart,
        OnObjectNodeJoin,
        OnObjectNodePaste,
        OnObjectNodeDelete,
        //marker library object groups
        OnObjectGroup,
        OnObjectUngroup,
        //edit modes
        OnArrowMouseMode,
        OnPanMouseMode,
        OnNodeEditMouseMode,
        OnInflectionEditMouseMode,
        OnPanNodeEditMouseMode,
        OnZoomMouseMode,
        //Open Job dialog version control
        OnOpenFileRequest,
    }
}

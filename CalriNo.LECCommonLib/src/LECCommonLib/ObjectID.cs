namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// Object types.
    /// </summary>
    public enum ObjectID
    {
        /// <summary>
        /// A CDR Vector Graphic.
        /// </summary>
        tCDRGraphic                     =   -11,

        /// <summary>
        /// An Adobe Illustrator Vector Graphic.
        /// </summary>
        tAIGraphic                      =   -10,

	    /// <summary>
	    /// An AutoCAD DXF Vector Graphic.
	    /// </summary>
	    tCADGraphic                     =   -9,

        /// <summary>
        /// A rounded rectangle vector object.
        /// </summary>
        tSysRoundedRect                 =   -8,

        /// <summary>
        /// No valid object specified.
        /// </summary>
        tNoObject                       =   -7,

        /// <summary>
        /// A new DXF file object.
        /// </summary>
        tDxfGraphicEx                   =   -6,

        /// <summary>
        /// A PDF417 barcode object.
        /// </summary>
        tPDF417                         =   -5,

        /// <summary>
        /// A drill file.
        /// </summary>
        tExcellon2                      =   -4,

        /// <summary>
        /// A valif MCLZERO proprietary vectory graphic.
        /// </summary>
        tMclGraphic                     =   -3,

        /// <summary>
        /// An Encapsulated Postscript graphics object.
        /// </summary>
        tEpsGraphic                     =   -2,

        /// <summary>
        /// An AutoCAD DXF Vector Graphic.  This is a deprecated type and is no longer officially supported.
        /// </summary>
        tDxfGraphic                     =   -1,

        /// <summary>
        /// A vector line object.
        /// </summary>
        tSysLine                        =    0,

        /// <summary>
        /// A vector rectangle object.
        /// </summary>
        tSysRect                        =    1,

        /// <summary>
        /// A polygon vector object.
        /// </summary>
        tSysPolygon                     =    2,

        /// <summary>
        /// A HPGL vector graphic.
        /// </summary>
        tPltGraphic                     =    3,

        /// <summary>
        /// A Windows EMF vector graphic.
        /// </summary>
        tEMFGraphic                     =    4,

        /// <summary>
        /// A LEC WinLase vector file.
        /// </summary>
        tWloGraphic                     =    5,

        /// <summary>
        /// A text object.
        /// </summary>
        tText                           =    6,

        /// <summary>
        /// A vector drill object.
        /// </summary>
        tSysDrill                       =    7,

        /// <summary>
        /// A Code 39 Barcode object.
        /// </summary>
        tCode39                         =    8,

        /// <summary>
        /// A Codabar barcode object.
        /// </summary>
        tCodaBar                        =    9,

        /// <summary>
        /// A Code93 barcode object.
        /// </summary>
        tCode93                         =   10,

        /// <summary>
        /// A Code128 barcode object.
        /// </summary>
        tCode128                        =   11,

        /// <summary>
        /// A Interleaved code 25 barcode object.
        /// </summary>
        tCode25i                        =   12,

        /// <summary>
        /// A POSTNET zipcode object.
        /// </summary>
        tPostNET                        =   13,

        /// <summary>
        /// A UPC barcode object.
        /// </summary>
        tCodeUPC                        =   14,

        /// <summary>
        /// An EAN barcode object.
        /// </summary>
        tCodeEAN                        =   15,

        /// <summary>
        /// A 2D Data Matrix barcode object.
        /// </summary>
        tDataMatrix                     =   16,

        /// <summary>
        /// A QR code barcode object.
        /// </summary>
        tQRCode                         =   17,

        /// <summary>
        /// A bitmap file.
        /// </summary>
        tBmpGraphic                     =   18,

        /// <summary>
        /// Wait on an external I/O line (red gun, external start, etc.).
        /// </summary>
        tWaitOnPortState                =   19,

        /// <summary>
        /// Set an external I/O line (user out 1-15).
        /// </summary>
        tSetPort                        =   20,

        /// <summary>
        /// Add a time delay pause.
        /// </summary>
        tTimeDelay                      =   21,

        /// <summary>
        /// Insert a TWinLase informational message box.
        /// </summary>
        tInfoMsgBox                     =   22,

        /// <summary>
        /// Merge the contents of a merge file. Before v6.0.4, merge object was remapped to dummy object. Merge was not supported for LECX4B, LXX or LXS.
        /// </summary>
        tMergeFile                      =   23,

        /// <summary>
        /// Motor simulation.
        /// </summary>
        tGenericMotor                   =   24,

        /// <summary>
        /// Motor simulation.
        /// </summary>
        tXYTable                        =   25,

        /// <summary>
        /// Zero is tSysLine, so an uninitialized ObjectID reads as a line, not as tNoObject (-7).
        /// Test for tNoObject explicitly wherever no object is meant.
        /// </summary>
        tRotaryIndexer                  =   26,
        tCustomAxis                     =   27,
        tSerialComm                     =   28,
        tWindowsShell                   =   29,
        /// <summary>
        /// Values from 0 through 32 are contiguous. Everything from 33 to 199 is unassigned,
        /// because tLastObj is fixed at 200 rather than following the last real type.
        /// </summary>
        tAlignment                      =   30,   // Used for new alignment test as of v6.0.4.

        /// <summary>
        /// Laser Control addition.
        /// </summary>
        tLaserControl                   =   31,

        /// <summary>
        /// New types go after this one, below tLastObj. Negative values down to tCDRGraphic at -11
        /// are also in use, so a range check of 0 to tLastObj excludes every negative type, such as
        /// the DXF, EPS and PDF417 objects.
        /// </summary>
        tLECSmartMotor                  =   32,

        /// <summary>
        /// This is not an object just a way to let the users know the last one.  Here to make it easier to insert new objects at the end.
        /// </summary>
        tLastObj                        =  200,
        GRAPHIC = 201,
    }
}

/*
 * Hands graphics-file work to per-format filter classes, chosen by file extension or by format,
 * and keeps a static working set of vectors between calls. The internal methods do the work and
 * return a localized error string. The public overloads wrap them and send that string into
 * unusedString. The vector import wrapper stores the imported float array in borlandVectorList.
 * ImportFile must run before ReconnectPolylines, SortPolylines, DeleteDuplicateLineSegs or
 * ReduceNodes, each of which replaces that array with a PolyLinePen result, and GetVectorList
 * hands it back; ShowNodeEditor fills a separate list of edited arrays that the GetEditedVector
 * methods read.
 */
namespace CalriNo.MarkerLib.NET
{
    using System.Collections.Generic;
    using CalriNo.LECDefinitions;
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Static class used by .NET applications for managing file I/O
    /// and vector optimization
    /// </summary>
    public static class filtermanager
    {
        /// <summary>
        /// Determines the format and measurement units of the specified file
        /// </summary>
        /// <param name="fileName">Name of file to examine</param>
        /// <param name="libraryVersion">Version reported by the filter, if any</param>
        /// <param name="fileVersion">Format of the file</param>
        /// <param name="measurementUnits">Measurement units of the file</param>
        /// <param name="errorString">Error message if the file can not be examined</param>
        /// <returns>LECResponse.Success or an error code</returns>
        internal static LECResponse GetFileFormat(
            string fileName,
            out string libraryVersion,
            out GraphicFileFormat fileVersion,
            out FileMeasurementUnits measurementUnits,
            out string errorString)
        {
            // The out values get defaults first, so the missing-file and unknown-extension returns
            // still hand back BadFile, Unknown units and an empty version string.
            fileVersion = GraphicFileFormat.BadFile;
            measurementUnits = FileMeasurementUnits.Unknown;
            libraryVersion = string.Empty;
            // File.Exists returns false for a null, empty or missing path, so all three cases
            // yield InvalidFile with localized string 3450.
            if (!File.Exists(fileName))
            {
                errorString = LocalizedStrings.LocStr.GetLocStr(3450);
                return LECResponse.InvalidFile;
            }

            // Lower-casing makes the match case-insensitive, so "Part.DXF" takes the DXF branch; a
            // name with no extension gives an empty string and falls to the default case.
            string extension = Path.GetExtension(fileName).ToLower();

            LECResponse lecResponse;
            switch (extension)
            {
                case ".dxf":
                case ".dwg":
                    // DXF and DWG share the single DXFDWGFilter.Instance; on failure its LastError
                    // becomes the error text and the out values are returned as the filter set
                    // them.
                    lecResponse = DXFDWGFilter.Instance.GetVersion(
                        fileName, out libraryVersion, out fileVersion, out measurementUnits);
                    if (lecResponse != LECResponse.Success)
                    {
                        errorString = DXFDWGFilter.Instance.LastError;
                        return lecResponse;
                    }

                    break;
                case ".ai":
                case ".pdf":
                    // AI and PDF go through one filter; a fresh AIFilter is created for this call
                    // and its LastError is read from that same object.
                    AIFilter aiFilter= new CalriNo.MarkerLib.NET.AIFilter();
                    lecResponse = aiFilter.GetVersion(
                        fileName, out libraryVersion, out fileVersion, out measurementUnits);
                    if (lecResponse != LECResponse.Success)
                    {
                        errorString = aiFilter.LastError;
                        return lecResponse;
                    }
                    break;
                case ".cdr":
                    CDRFilter cdrFilter = new CalriNo.MarkerLib.NET.CDRFilter();
                    lecResponse = cdrFilter.GetVersion(
                        fileName, out libraryVersion, out fileVersion, out measurementUnits);
                    if (lecResponse != LECResponse.Success)
                    {
                        errorString = cdrFilter.LastError;
                        return lecResponse;
                    }
                    break;
                case ".plt":
                    PLTFilter pltFilter = new CalriNo.MarkerLib.NET.PLTFilter();
                    // PLTFilter.GetVersion takes no version argument, so libraryVersion keeps its
                    // empty default here, as it does in the EMF, WMF, EX2, WLO and MCL branches.
                    lecResponse = pltFilter.GetVersion(
                        fileName, out fileVersion, out measurementUnits);
                    if (lecResponse != LECResponse.Success)
                    {
                        errorString = pltFilter.LastError;
                        return lecResponse;
                    }
                    break;
                case ".emf":
                    EMFFilter emfFilter = new CalriNo.MarkerLib.NET.EMFFilter();
                    lecResponse = emfFilter.GetVersion(
                        fileName, out fileVersion, out measurementUnits);
                    if (lecResponse != LECResponse.Success)
                    {
                        errorString = emfFilter.LastError;
                        return lecResponse;
                    }
                    break;
                case ".wmf":
                    // WMF files are examined by EMFFilter as well, through a separate instance.
                    EMFFilter emfFilter2 = new CalriNo.MarkerLib.NET.EMFFilter();
                    lecResponse = emfFilter2.GetVersion(
                        fileName, out fileVersion, out measurementUnits);
                    if (lecResponse != LECResponse.Success)
                    {
                        errorString = emfFilter2.LastError;
                        return lecResponse;
                    }
                    break;
                case ".ex2":
                    EX2Filter ex2Filter = new CalriNo.MarkerLib.NET.EX2Filter();
                    lecResponse = ex2Filter.GetVersion(
                        fileName, out fileVersion, out measurementUnits);
                    if (lecResponse != LECResponse.Success)
                    {
                        errorString = ex2Filter.LastError;
                        return lecResponse;
                    }
                    break;
                case ".wlo":
                    WLOFilter wloFilter = new CalriNo.MarkerLib.NET.WLOFilter();
                    lecResponse = wloFilter.GetVersion(
                        fileName, out fileVersion, out measurementUnits);
                    if (lecResponse != LECResponse.Success)
                    {
                        errorString = wloFilter.LastError;
                        return lecResponse;
                    }
                    break;
                case ".mcl":
                    MCLFilter mclFilter = new CalriNo.MarkerLib.NET.MCLFilter();
                    lecResponse = mclFilter.GetVersion(
                        fileName, out fileVersion, out measurementUnits);
                    if (lecResponse != LECResponse.Success)
                    {
                        errorString = mclFilter.LastError;
                        return lecResponse;
                    }
                    break;
                default:
                    // Any other extension, including an empty one, gives InvalidExtension with
                    // localized string 2990 and the default out values.
                    errorString = LocalizedStrings.LocStr.GetLocStr(2990);
                    return LECResponse.InvalidExtension;
            }

            // errorString is assigned only on the exit paths, so success must set it explicitly to
            // satisfy the out contract.
            errorString = string.Empty;
            return LECResponse.Success;
        }

        /// <summary>
        /// Reads a vector file into newVectors and reports through the ref flags whether the file
        /// holds dots, vectors or both; a reader failure returns early with that filter's
        /// LastError, before any flags are set by this method.
        /// </summary>
        internal static LECResponse ImportFile(
            string fileName,
            double kFactor,
            FileMeasurementUnits importUnits,
            int flattening,
            bool getThreeD,
            ref bool hasDots,
            ref bool hasVectors,
            ref float[] newVectors,
            out string errorString)
        {
            // Nothing is reset up front, unlike in GetFileFormat, so on a missing file newVectors
            // and both flags keep the caller's values.
            if (!File.Exists(fileName))
            {
                errorString = LocalizedStrings.LocStr.GetLocStr(3450);
                return LECResponse.InvalidFile;
            }

            string extension = Path.GetExtension(fileName).ToLower();

            LECResponse lecResponse;

            switch (extension)
            {
                case ".dxf":
                case ".dwg":
                    // The count from the DXF reader is discarded; the public wrapper takes the
                    // count from the array length instead.
                    int unusedNumVectors = 0;
                    // The DXF/DWG reader sets hasDots and hasVectors itself, and it is the only
                    // branch that receives importUnits.
                    lecResponse = DXFDWGFilter.Instance.ReadFile(
                        fileName,
                        kFactor,
                        importUnits,
                        flattening,
                        false,
                        ref hasDots,
                        ref hasVectors,
                        ref unusedNumVectors);
                    if (lecResponse != LECResponse.Success)
                    {
                        errorString = DXFDWGFilter.Instance.LastError;
                        return lecResponse;
                    }
                    // The result is pulled from the shared instance in a second call, and only
                    // after the success check.
                    newVectors = DXFDWGFilter.Instance.GetVectorList();
                    break;
                case ".ai":
                case ".pdf":
                    AIFilter aiFilter = new CalriNo.MarkerLib.NET.AIFilter();
                    lecResponse = aiFilter.ReadFile(
                        fileName,
                        kFactor,
                        flattening,
                        ref newVectors);
                    if (lecResponse != LECResponse.Success)
                    {
                        errorString = aiFilter.LastError;
                        return lecResponse;
                    }
                    // Formats read into plain vector lists are marked as vectors without dots;
                    // CDR, PLT, EMF and WMF set the same pair.
                    hasDots = false;
                    hasVectors = true;
                    break;
                case ".cdr":
                    CDRFilter cdrFilter = new CalriNo.MarkerLib.NET.CDRFilter();
                    lecResponse = cdrFilter.ReadFile(fileName, kFactor, flattening, ref newVectors);
                    if (lecResponse != LECResponse.Success)
                    {
                        errorString = cdrFilter.LastError;
                        return lecResponse;
                    }
                    hasDots = false;
                    hasVectors = true;
                    break;
                case ".plt":
                    // From here on the readers are shared Instance objects rather than per-call
                    // ones, and they get only the file name, without kFactor or flattening.
                    lecResponse = PLTFilter.Instance.ReadFile(fileName, ref newVectors);
                    if (lecResponse != LECResponse.Success)
                    {
                        errorString = PLTFilter.Instance.LastError;
                        return lecResponse;
                    }
                    hasDots = false;
                    hasVectors = true;
                    break;
                case ".emf":
                    lecResponse = EMFFilter.Instance.ReadFile(fileName, ref newVectors);
                    if (lecResponse != LECResponse.Success)
                    {
                        errorString = EMFFilter.Instance.LastError;
                        return lecResponse;
                    }
                    hasDots = false;
                    hasVectors = true;
                    break;
                case ".wmf":
                    lecResponse = EMFFilter.Instance.ReadFile(fileName, ref newVectors);
                    if (lecResponse != LECResponse.Success)
                    {
                        errorString = EMFFilter.Instance.LastError;
                        return lecResponse;
                    }
                    hasDots = false;
                    hasVectors = true;
                    break;
                case ".ex2":
                    lecResponse = EX2Filter.Instance.ReadFile(fileName, ref newVectors);
                    if (lecResponse != LECResponse.Success)
                    {
                        errorString = EX2Filter.Instance.LastError;
                        return lecResponse;
                    }
                    // EX2 is the one format reported as dots only.
                    hasDots = true;
                    hasVectors = false;
                    break;
                case ".wlo":
                    // WLO and MCL leave hasDots and hasVectors as the caller passed them, so the
                    // caller's initial values are what gets reported.
                    lecResponse = WLOFilter.Instance.ReadFile(fileName, ref newVectors);
                    if (lecResponse != LECResponse.Success)
                    {
                        errorString = WLOFilter.Instance.LastError;
                        return lecResponse;
                    }
                    break;
                case ".mcl":
                    lecResponse = MCLFilter.Instance.ReadFile(fileName, ref newVectors);
                    if (lecResponse != LECResponse.Success)
                    {
                        errorString = MCLFilter.Instance.LastError;
                        return lecResponse;
                    }
                    break;
                default:
                    // Any other extension returns InvalidExtension with localized string 2990.
                    errorString = LocalizedStrings.LocStr.GetLocStr(2990);
                    return LECResponse.InvalidExtension;
            }

            errorString = string.Empty;
            return LECResponse.Success;
        }

        /// <summary>
        /// Loads a raster image into b through the shared BitmapFilter; only .bmp, .gif, .jpg, .png
        /// and .tif match, so names ending in .jpeg or .tiff get InvalidExtension.
        /// </summary>
        internal static LECResponse ImportFile(
            string fileName,
            ref Bitmap b,
            out string errorString)
        {
            // errorString is set at once so that every return path has a value.
            errorString = string.Empty;

            if (!File.Exists(fileName))
            {
                errorString = LocalizedStrings.LocStr.GetLocStr(3450);
                return LECResponse.InvalidFile;
            }

            string extension = Path.GetExtension(fileName).ToLower();

            LECResponse lecResponse;
            switch (extension)
            {
                case ".bmp":
                case ".gif":
                case ".jpg":
                case ".png":
                case ".tif":
                    lecResponse = BitmapFilter.Instance.ReadFile(fileName, ref b);
                    if (lecResponse != LECResponse.Success)
                    {
                        errorString = BitmapFilter.Instance.LastError;
                        return lecResponse;
                    }
                    break;
                default:
                    errorString = LocalizedStrings.LocStr.GetLocStr(2990);
                    return LECResponse.InvalidExtension;
            }

            errorString = string.Empty;
            return LECResponse.Success;
        }

        /// <summary>
        /// Picks the writer from fileFormat, not from the file name's extension: LayoutDXF is
        /// written by WLOFilter and MarkerWorks by MCLFilter.
        /// </summary>
        internal static LECResponse ExportFile(
            string fileName,
            GraphicFileFormat fileFormat,
            FileMeasurementUnits exportUnits,
            ref float[] vectors,
            out string errorString)
        {
            LECResponse lecResponse;
            switch (fileFormat)
            {
                case GraphicFileFormat.LayoutDXF:
                    lecResponse = WLOFilter.Instance.WriteFile(fileName, ref vectors);
                    if (lecResponse != LECResponse.Success)
                    {
                        errorString = WLOFilter.Instance.LastError;
                        return lecResponse;
                    }
                    break;
                case GraphicFileFormat.MarkerWorks:
                    lecResponse = MCLFilter.Instance.WriteFile(fileName, ref vectors);
                    if (lecResponse != LECResponse.Success)
                    {
                        errorString = MCLFilter.Instance.LastError;
                        return lecResponse;
                    }
                    break;
                // Any other format returns InvalidExtension with localized string 2990.
                default:
                    errorString = LocalizedStrings.LocStr.GetLocStr(2990);
                    return LECResponse.InvalidExtension;
            }

            errorString = string.Empty;
            return LECResponse.Success;
        }

        /// <summary>
        /// The internal optimizers work on the array passed to them rather than on
        /// borlandVectorList, and have no try block, so a PolyLinePen exception reaches the caller
        /// instead of becoming NoMemory.
        /// </summary>
        internal static LECResponse ReconnectPolylines(
            ref float[] vectors,
            ref float[] optimizedvectors,
            int gapDistance,
            bool forceClosePolylines)
        {
            // The integer gapDistance is divided by the float 10.0f, so 25 becomes 2.5f and 7
            // becomes 0.7f, rather than 0 as integer division would give.
            optimizedvectors = PolyLinePen.ReconnectPolys(
                vectors, gapDistance / 10.0f, forceClosePolylines);
            return LECResponse.Success;
        }

        internal static LECResponse DeleteDuplicateLineSegs(
            ref float[] vectors,
            ref float[] optimizedvectors)
        {
            // The result comes back through optimizedvectors; the vectors reference itself is not
            // reassigned.
            optimizedvectors = PolyLinePen.DupRemove(vectors);
            return LECResponse.Success;
        }

        internal static LECResponse SortPolylines(
            ref float[] vectors,
            ref float[] optimizedvectors,
            VectorPathOptimize mode,
            float seedX,
            float seedY)
        {
            // seedX and seedY are passed straight to SortPolys together with the input array.
            optimizedvectors = PolyLinePen.SortPolys(vectors, seedX, seedY);
            return LECResponse.Success;
        }

        internal static LECResponse ReduceNodes(
            ref float[] vectors,
            ref float[] optimizedvectors,
            double degreesTolerance)
        {
            // degreesTolerance is passed through unscaled, unlike the gap in ReconnectPolylines,
            // which is divided by 10.
            optimizedvectors = PolyLinePen.ReduceNodes(
                vectors,
                degreesTolerance);
            return LECResponse.Success;
        }

        /// <summary>
        /// Determines the format and measurement units of the specified file
        /// </summary>
        public static LECResponse GetFileFormat(
           string fileName,
           out string libraryVersion,
           out GraphicFileFormat fileVersion,
           out FileMeasurementUnits measurementUnits)
        {
            // The error text goes into the public unusedString field, so callers of this overload
            // get only the LECResponse.
            return GetFileFormat(
                fileName,
                out libraryVersion,
                out fileVersion,
                out measurementUnits,
                out unusedString);
        }

        /// <summary>
        /// Loads vector data representing polylines, circles and points from a DXF,
        /// DWG, AI, PDF, CDR, PLT, EMF, WMF, EX2, WLO or MCL file.
        /// </summary>
        public static LECResponse ImportFile(
            string fileName,
            double kFactor,
            FileMeasurementUnits importUnits,
            int flattening,
            bool getThreeD,
            ref bool hasDots,
            ref bool hasVectors,
            ref int numVectors)
        {
            // Passing borlandVectorList by ref makes the imported array the new working set for
            // the optimizers and GetVectorList.
            LECResponse response = ImportFile(
                fileName,
                kFactor,
                importUnits,
                flattening,
                getThreeD,
                ref hasDots,
                ref hasVectors,
                ref borlandVectorList,
                out unusedString);
            // numVectors counts floats, not points or polylines, and is 0 while no array has been
            // stored, for example after a missing-file return on the first call.
            numVectors = borlandVectorList == null ? 0 : borlandVectorList.Length;
            return response;
        }


        /// <summary>
        /// Loads a bitmap file
        /// </summary>
        /// <param name="fileName">File to load</param>
        /// <param name="ip">Out parameter that the caller should
        /// pass to DeleteObject when finished with the bitmap</param>
        /// <param name="monochrome">Indicates whether this is a bitmap or
        /// graymap</param>
        /// <param name="xPelsPerMeter">The horizontal resolution</param>
        /// <param name="yPelsPerMeter">The vertical resolution</param>
        /// <returns>Success or an error response</returns>
        public static LECResponse ImportFile(
            string fileName,
            ref IntPtr ip,
            ref bool monochrome,
            ref int xPelsPerMeter,
            ref int yPelsPerMeter)
        {
            // These values are set before loading and only ip changes afterwards: on any error it
            // stays IntPtr.Zero, and both resolutions read 3779 on every path.
            ip = IntPtr.Zero;
            monochrome = false;
            xPelsPerMeter = 3779;
            yPelsPerMeter = 3779;

            Bitmap b = null;

            LECResponse response = ImportFile(fileName, ref b, out unusedString);

            if (response != LECResponse.Success)
            {
                return response;
            }

            // A successful read that still yields no bitmap is reported as NoMemory.
            if (b == null)
            {
                return LECResponse.NoMemory;
            }

            // GetHbitmap creates a separate GDI bitmap, so the managed Bitmap can be disposed
            // right away while the handle stays valid.
            ip = b.GetHbitmap();
            b.Dispose();
            return response;
        }


        /// <summary>
        /// Connects polylines to each other at nodes which are sufficiently close to each other
        /// </summary>
        /// <remarks>
        /// <para>
        /// Use this function to connect nodes which, due to drafting errors, should
        /// be connected but aren't. Use the forceClosePolylines argument to
        /// convert line segments which have identical start and end points to polylines
        /// and close them
        /// </para>
        /// </remarks>
        /// <param name="gapDistance">The gap tolerance, based on the units of the coordinates in
        /// the vectors array and the currently set measurement units</param>
        /// <param name="forceClosePolylines">Set this to true to convert line
        /// segments which have identical start and end coordinates to polylines</param>
        /// <param name="numVectors">The number of floats in the vector list returned by GetVectorList</param>
        /// <returns>Success or an error response</returns>
        public static LECResponse ReconnectPolylines(int gapDistance, bool forceClosePolylines, ref int numVectors)
        {
            // The try turns any exception into NoMemory; because the field is assigned only after
            // PolyLinePen returns, a failure leaves borlandVectorList and numVectors unchanged.
            try
            {
                // With no import yet, NoDataToSave is returned and numVectors is left as the
                // caller passed it.
                if (borlandVectorList == null)
                {
                    return LECResponse.NoDataToSave;
                }

                float[] newVList = PolyLinePen.ReconnectPolys(
                    borlandVectorList,
                    gapDistance / 10.0f,
                    forceClosePolylines);
                // The working set is replaced, so each optimization builds on the one before it;
                // calling SortPolylines after ReconnectPolylines sorts the reconnected lines.
                borlandVectorList = newVList;
                numVectors = borlandVectorList.Length;
                return LECResponse.Success;
            }
            catch (Exception)
            {
                return LECResponse.NoMemory;
            }
        }

        /// <summary>
        /// Sorts polylines to optimize the path sequence
        /// </summary>
        public static LECResponse SortPolylines(
            VectorPathOptimize mode,
            float seedX,
            float seedY,
            ref int numVectors)
        {
            // Same pattern as ReconnectPolylines: exceptions become NoMemory and the field changes
            // only on success.
            try
            {
                if (borlandVectorList == null)
                {
                    return LECResponse.NoDataToSave;
                }

                // The result replaces the working set, so any later step works on the sorted
                // order.
                float[] newVList = PolyLinePen.SortPolys(
                    borlandVectorList,
                    seedX,
                    seedY);
                borlandVectorList = newVList;
                numVectors = borlandVectorList.Length;
                return LECResponse.Success;
            }
            catch (Exception)
            {
                return LECResponse.NoMemory;
            }
        }

        /// <summary>
        /// Eliminates duplicate line segments
        /// </summary>
        public static LECResponse DeleteDuplicateLineSegs(ref int numVectors)
        {
            // A null working set gives NoDataToSave; an exception gives NoMemory and leaves the
            // working set untouched.
            try
            {
                if (borlandVectorList == null)
                {
                    return LECResponse.NoDataToSave;
                }

                // The count reported afterwards is the new array's length, which shrinks when
                // duplicates are dropped.
                float[] newVList = PolyLinePen.DupRemove(
                    borlandVectorList);
                borlandVectorList = newVList;
                numVectors = borlandVectorList.Length;
                return LECResponse.Success;
            }
            catch (Exception)
            {
                return LECResponse.NoMemory;
            }
        }

        /// <summary>
        /// Removes redundant points from the working set of polylines
        /// </summary>
        /// <param name="degreesTolerance">
        /// Sets the minimum heading change to consider a node
        /// significant. A value of 1 will eliminate any node which is aligned
        /// within 1 degree of the adjacent nodes
        /// </param>
        /// <param name="numVectors">The number of floats in the vector list returned by GetVectorList</param>
        public static LECResponse ReduceNodes(double degreesTolerance, ref int numVectors)
        {
            // Same guard and exception handling as the other optimizers.
            try
            {
                if (borlandVectorList == null)
                {
                    return LECResponse.NoDataToSave;
                }

                // The tolerance is passed as given; the reduced array replaces the working set and
                // its length becomes numVectors.
                float[] newVList = PolyLinePen.ReduceNodes(
                    borlandVectorList,
                    degreesTolerance);
                borlandVectorList = newVList;
                numVectors = borlandVectorList.Length;
                return LECResponse.Success;
            }
            catch (Exception)
            {
                return LECResponse.NoMemory;
            }
        }

        /// <summary>
        /// Returns a list of floats representing polyline and
        /// arc control points.
        /// </summary>
        public static float[] GetVectorList()
        {
            // Returns the field's own array, not a copy, and null before any import; later
            // optimizers replace the field rather than changing this array.
            return borlandVectorList;
        }

        /// <summary>
        /// Displays the vector node editor
        /// </summary>
        /// <returns>LECResponse.Success or an error code</returns>
        public static LECResponse ShowNodeEditor(
            float[] vectors,
            double fieldSize,
            out int numNewLists)
        {
            // Earlier edited lists are cleared first, so a failed Initialize or a cancel leaves
            // the list empty.
            numNewLists = 0;
            vectorListArray.Clear();

            VectorEditorForm ved = new VectorEditorForm();
            // Initialize can reject the input before the dialog is shown, and its response is
            // passed back unchanged.
            LECResponse lecResponse = ved.Initialize(vectors, fieldSize);
            if (lecResponse != LECResponse.Success)
            {
                return lecResponse;
            }


            // ShowDialog blocks until the editor closes.
            DialogResult res = ved.ShowDialog();
            // Cancel counts as success with zero new lists; any other dialog result goes on to
            // collect the edits.
            if (res == DialogResult.Cancel)
            {
                return LECResponse.Success;
            }

            // One edited array is added for each object the editor reports, in index order, which
            // is the order GetEditedVectorList uses.
            int numObjs = ved.GetObjectCount();
            for (int i = 0; i < numObjs; i++)
            {
                vectorListArray.Add(ved.GetEditedVectors(i));
            }

            numNewLists = vectorListArray.Count;
            return LECResponse.Success;
        }

        /// <summary>
        /// Gets the number of vector lists produced by the edit function
        /// </summary>
        public static int GetEditedVectorListCount()
        {
            // Reflects the last ShowNodeEditor call, and is 0 before the first one.
            return vectorListArray.Count;
        }

        /// <summary>
        /// Gets a list of new vectors after using the edit function
        /// </summary>
        /// <param name="listIndex">Valid value can be obtained from
        /// GetEditedVectorListCount</param>
        /// <returns>An array of floats or null if there is an error</returns>
        public static float[] GetEditedVectorList(int listIndex)
        {
            // Indexes past the end give null: with 3 lists, index 2 returns the last list and 3
            // returns null; with none, Count - 1 is -1, so any non-negative index gives null.
            return listIndex > vectorListArray.Count - 1 ? null : vectorListArray[listIndex];
        }

        /// <summary>
        /// Holds the arrays collected by the last ShowNodeEditor call, separate from the imported
        /// working set.
        /// </summary>
        private static List<float[]> vectorListArray = new List<float[]>();

        /// <summary>
        /// The working vector set: written by the vector ImportFile wrapper, replaced by each
        /// public optimizer and read by GetVectorList.
        /// </summary>
        private static float[] borlandVectorList;
        /// <summary>
        /// Receives the error text from the public wrappers and is overwritten on each call, so it
        /// holds only the most recent message.
        /// </summary>
        public static string unusedString = string.Empty;
    }
}

/*
 * Dialog that collects options for importing a vector graphic: scaling mode, shrink and centering,
 * curve flattening, duplicate removal, polyline rebuilding and a gap tolerance. The constructor
 * creates and localizes the controls. Shown fills the format and unit labels and restores the last
 * saved choices from Settings.Default, and FormClosing writes them back. Each control change runs
 * a Manage method that copies control state into a private field and updates dependent controls,
 * and the public properties expose those fields. The OK and Cancel buttons, also bound to Enter
 * and Escape, close the form with DialogResult OK or Cancel.
 */
using System;
using System.Windows.Forms;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;
using CalriNo.MarkerLib.NET.Properties;

namespace CalriNo.MarkerLib.NET {
   /// <summary>
   /// Dialog Import Graphic 
   /// </summary>
   public class ImportGraphicForm : Form {
      #region Public Methods and Properties
      /// <summary>
      /// Constructs the import graphic dialog
      /// </summary>
      /// <param name="libraryVersion">
      /// The version of the imported library
      /// </param>
      /// <param name="fileFormat">how the graphic will be imported, using which import filter</param>
      public ImportGraphicForm(string libraryVersion, GraphicFileFormat fileFormat, FileMeasurementUnits measurementUnits) {
         // The three arguments are only stored here, because BuildUI reads them later from the
         // Shown handler.
         this.libraryVersion = libraryVersion;
         this.fileFormat = fileFormat;
         this.measurementUnits = measurementUnits;
         // InitializeComponent must run before LocalizeStrings, since it creates every control
         // that LocalizeStrings writes to.
         InitializeComponent();
         // Forcing the handle before localizing lets combo box SelectedIndex assignments in
         // LocalizeStrings take effect while the form is not yet shown.
         if (!IsHandleCreated)
         {
            CreateHandle();
         }
         LocalizeStrings();
      }

      /// <summary>
      /// Measurement units of the source image
      /// </summary>
      /// <remarks>
      /// set to <code>FileMeasurementUnits.EnumFileUnitsUnspecified</code>
      /// to scale images to fit in selected lens field size in vector marker
      /// </remarks>
      public FileMeasurementUnits Units {
         // Only ManageScaling writes this during the dialog: unspecified for scale to field,
         // inches for library resolution, millimeters for drawing units. The measurementUnits
         // passed to the constructor only feeds the units label and is never copied here.
         get { return units; }
         set { units = value; }
      }

      /// <summary>
      /// Curve flattening 
      /// </summary>
      /// <remarks>how many line segments should be used to approximate a curve</remarks>
      public int Flattening
      {
         // The combo only produces 1, 32 or 100, but this setter takes any int without checking
         // it.
         get { return flattening; }
         set { flattening = value; }
      }

      /// <summary>
      /// Shrink oversized image flag
      /// </summary>
      public bool ShrinkFlag
      {
         // Mirrors the shrink checkbox through ManageShrinkFlag, and ManageScaling reads it to
         // re-check the box when field scaling is chosen again.
         get { return shrinkFlag; }
         set { shrinkFlag = value; }
      }

      /// <summary>
      /// Center image flag
      /// </summary>
      public bool CenterFlag
      {
         // Holds the user's centering choice; ManageShrinkToField copies it back into the checkbox
         // when shrinking is turned off.
         get { return centerFlag; }
         set { centerFlag = value; }
      }

      /// <summary>
      /// Delete exactly duplicated vectors
      /// </summary>
      public bool DeleteDuplicateVectorsFlag
      {
         // Set from the delete-duplicates checkbox by ManageDeleteDuplicatesFlag.
         get { return deleteDuplicateVectorsFlag; }
         set { deleteDuplicateVectorsFlag = value; }
      }

      /// <summary>
      /// Rebuild exactly adjacent vectors into polylines
      /// </summary>
      public bool RebuildPolylinesFlag
      {
         // Set from the rebuild checkbox; ManageRebuildPolylines uses the same checkbox to show or
         // hide the closing options.
         get { return rebuildPolylinesFlag; }
         set { rebuildPolylinesFlag = value; }
      }

      /// <summary>
      /// Gap tolerance; used to join nearby but not adjacent vectors 
      /// </summary>
      public int GapTolerance
      {
         // The default of 5 matches the designer text "5" in the tolerance box.
         get { return gapTolerance; }
         set
         {
            // Clamps into 0..1000 instead of rejecting, e.g. 1500 becomes 1000 and -2 becomes 0.
            if( value < 0 )
            {
               gapTolerance = 0;
            }
            else if( value > 1000 )
            {
               gapTolerance = 1000;
            }
            else
            {
               gapTolerance = value;
            }
         }
      }

      /// <summary>
      /// Close all polygon flag; forces all polygons to be closed when polygon rebuilding is enabled
      /// </summary>
      public bool CloseAllPolygonsFlag
      {
         // True when the close-polys combo is at index 0 and false for any other index, as set in
         // ManageCloseOpenPolylines.
         get { return closeAllPolygonsFlag; }
         set { closeAllPolygonsFlag = value; }
      }

      #endregion

      #region Private Methods and Variables
      /// <summary>
      /// Items are appended, not replaced, so this must run only once per form, which the
      /// constructor ensures.
      /// </summary>
      private void LocalizeStrings()
      {
         Text = LocStr.GetLocStr( LocstrID.IDLOCSTR_IMPORT_GRAPHIC );
         buttonOK.Text = LocStr.GetLocStr( LocstrID.IDLOCSTR_OK );
         buttonCancel.Text = LocStr.GetLocStr(LocstrID.IDLOCSTR_CANCEL);
         labelFileVersion.Text = LocStr.GetLocStr( LocstrID.IDLOCSTR_IMPORTED_FILE_VERSION );
         labelImportUnits.Text = LocStr.GetLocStr( LocstrID.IDLOCSTR_IMPORTED_FILE_UNITS );
         labelScaling.Text = LocStr.GetLocStr( LocstrID.IDLOCSTR_SCALING );
         labelPosition.Text = LocStr.GetLocStr( LocstrID.IDLOCSTR_POSITION );
         checkBoxShrinkToField.Text = LocStr.GetLocStr( LocstrID.IDLOCSTR_SHRINK_OVERSIZED_IMAGES );
         checkBoxCenterImage.Text = LocStr.GetLocStr( LocstrID.IDLOCSTR_CENTER_IMAGE );
         labelCurveFlattening.Text = LocStr.GetLocStr( LocstrID.IDLOCSTR_CURVE_FLATTENING );
         labelOptimization.Text = LocStr.GetLocStr( LocstrID.IDLOCSTR_OPTIMIZATION );
         checkBoxRebuildPolylines.Text = LocStr.GetLocStr( LocstrID.IDLOCSTR_REBUILD_POLYLINES );

         // Item order fixes the index meaning used by ManageScaling and the saved
         // ImportGraphicScaling setting; reordering changes what stored indexes select.
         comboBoxScaling.Items.Add( LocStr.GetLocStr( LocstrID.IDLOCSTR_SCALE_TO_FIELD ) );
         comboBoxScaling.Items.Add( LocStr.GetLocStr( LocstrID.IDLOCSTR_SCALE_USING_LIBRARY_RESOLUTION ) );
         comboBoxScaling.Items.Add( LocStr.GetLocStr( LocstrID.IDLOCSTR_SCALE_USING_DRAWING_UNITS ) );
         // Setting SelectedIndex in code raises neither DropDownClosed nor
         // SelectionChangeCommitted, so no Manage method runs here. The unspecified Units default
         // already matches index 0.
         comboBoxScaling.SelectedIndex = 0;

         // Index 0 maps to 1, 1 to 32 and 2 to 100 in ManageCurveFlattening; SelectedIndex 1
         // matches the field default of 32.
         comboBoxComboBoxFlattening.Items.Add( LocStr.GetLocStr( LocstrID.IDLOCSTR_CURVE_FLATTENING_HIGH ) );
         comboBoxComboBoxFlattening.Items.Add( LocStr.GetLocStr( LocstrID.IDLOCSTR_CURVE_FLATTENING_NORMAL ) );
         comboBoxComboBoxFlattening.Items.Add( LocStr.GetLocStr( LocstrID.IDLOCSTR_CURVE_FLATTENING_LOW ) );
         comboBoxComboBoxFlattening.SelectedIndex = 1;

         // Index 0 closes all polylines; index 1 shows the gap tolerance box in
         // ManageCloseOpenPolylines.
         comboBoxCloseOpenPolys.Items.Add( LocStr.GetLocStr( LocstrID.IDLOCSTR_IMPORT_CLOSE_ALL_POLYS ) );
         comboBoxCloseOpenPolys.Items.Add( LocStr.GetLocStr( LocstrID.IDLOCSTR_IMPORT_CLOSE_POLYS_BY_TOLERANCE ) );
         // closeAllPolygonsFlag stays false at this point; it is brought in line with index 0 only
         // when ManageCloseOpenPolylines runs from RestoreControlsState.
         comboBoxCloseOpenPolys.SelectedIndex = 0;
      }

      /// <summary>
      /// The parameters shadow the fields of the same names. Only label texts change here; no
      /// option field is touched.
      /// </summary>
      private void BuildUI(string libraryVersion, GraphicFileFormat format, FileMeasurementUnits units) {
         // An empty version leaves the designer text in place; a null version throws here.
         if (!libraryVersion.Equals(string.Empty))
         {
            labelLibraryVersion.Text = LocStr.GetLocStr(LocstrID.IDLOCSTR_FILTER_VERSION) + " " + libraryVersion;
         }
         //
         // File version and Import Units
         //
         switch( format ) {
            // Binary and text DXF share the generic localized name, while each versioned DXF case
            // shows a fixed release name.
            case GraphicFileFormat.EnumAutodesk_DXF_Binary: 
            case GraphicFileFormat.EnumAutodesk_DXF: 
               labelFileVersionValue.Text = LocStr.GetLocStr( LocstrID.IDLOCSTR_AUTODESK_DXF );
               break;
            case GraphicFileFormat.EnumAutodesk_DXF_R12: 
               labelFileVersionValue.Text = @"AutoCAD R12";
               break;
            case GraphicFileFormat.EnumAutodesk_DXF_R13: 
               labelFileVersionValue.Text = @"AutoCAD R13";
               break;
            case GraphicFileFormat.EnumAutodesk_DXF_R14: 
               labelFileVersionValue.Text = @"AutoCAD R14";
               break;
            case GraphicFileFormat.EnumAutodesk_DXF_R2000: 
               labelFileVersionValue.Text = @"AutoCAD 2000";
               break;
            case GraphicFileFormat.EnumAutodesk_DXF_R2004: 
               labelFileVersionValue.Text = @"AutoCAD 2004";
               break;
            case GraphicFileFormat.EnumAutodesk_DXF_R2007: 
               labelFileVersionValue.Text = @"AutoCAD 2007";
               break;
            case GraphicFileFormat.EnumAutodesk_DXF_R2010: 
               labelFileVersionValue.Text = @"AutoCAD 2010";
               break;
            case GraphicFileFormat.EnumAdobe_Illustrator: 
               labelFileVersionValue.Text = @"Adobe Illustrator";
               break;
            case GraphicFileFormat.EnumCorelDRAW: 
               labelFileVersionValue.Text = @"CorelDRAW";
               break;
            case GraphicFileFormat.EnumEnhanced_Metafile: 
               labelFileVersionValue.Text = @"Enhanced Metafile";
               break;
            case GraphicFileFormat.EnumWindows_Metafile: 
               labelFileVersionValue.Text = @"Windows Metafile";
               break;
            case GraphicFileFormat.EnumExcellon2File: 
               labelFileVersionValue.Text = @"Excellon2 File";
               break;
            case GraphicFileFormat.EnumHPGLPlotter: 
               labelFileVersionValue.Text = @"HPGL Plotter";
               break;
            // Formats without a case, including ones added to GraphicFileFormat later, show the
            // localized unknown text.
            default: 
               labelFileVersionValue.Text = LocStr.GetLocStr( LocstrID.IDLOCSTR_UNKNOWN );
               break;
         }

         // Units with no case, such as unspecified, keep the designer text.
         switch( units ) {
            // Unitless, inches and millimeters use localized strings, and the other units show
            // fixed English text.
            case  FileMeasurementUnits.EnumFileUnitsUnitless:
               labelImportUnitsValue.Text = LocStr.GetLocStr( LocstrID.IDLOCSTR_UNITLESS );
               break;
            case  FileMeasurementUnits.EnumFileUnitsInches:
               labelImportUnitsValue.Text = LocStr.GetLocStr( LocstrID.IDLOCSTR_INCHES );
               break;
            case  FileMeasurementUnits.EnumFileUnitsFeet: 
               labelImportUnitsValue.Text = @"Feet";
               break;
            case  FileMeasurementUnits.EnumFileUnitsMiles: 
               labelImportUnitsValue.Text = @"Miles";
               break;
            case FileMeasurementUnits.EnumFileUnitsMillimeters:
               labelImportUnitsValue.Text = LocStr.GetLocStr( LocstrID.IDLOCSTR_MILLIMETERS );
               break;
            case FileMeasurementUnits.EnumFileUnitsCentimeters: 
               labelImportUnitsValue.Text = @"Centimeters";
               break;
            case FileMeasurementUnits.EnumFileUnitsMeters: 
               labelImportUnitsValue.Text = @"Meters";
               break;
            case FileMeasurementUnits.EnumFileUnitsKilometers: 
               labelImportUnitsValue.Text = @"Kilometers";
               break;
            case FileMeasurementUnits.EnumFileUnitsMicroinches: 
               labelImportUnitsValue.Text = @"Microinches";
               break;
            case FileMeasurementUnits.EnumFileUnitsMils: 
               labelImportUnitsValue.Text = @"Mils";
               break;
            case FileMeasurementUnits.EnumFileUnitsYards: 
               labelImportUnitsValue.Text = @"Yards";
               break;
            case FileMeasurementUnits.EnumFileUnitsAngstroms: 
               labelImportUnitsValue.Text = @"Angstroms";
               break;
            case FileMeasurementUnits.EnumFileUnitsNanometers: 
               labelImportUnitsValue.Text = @"Nanometers";
               break;
            case FileMeasurementUnits.EnumFileUnitsMicrons: 
               labelImportUnitsValue.Text = @"Microns";
               break;
            case FileMeasurementUnits.EnumFileUnitsDecimeters: 
               labelImportUnitsValue.Text = @"Decimeters";
               break;
            case FileMeasurementUnits.EnumFileUnitsDekameters: 
               labelImportUnitsValue.Text = @"Dekameters";
               break;
            case FileMeasurementUnits.EnumFileUnitsHectometers: 
               labelImportUnitsValue.Text = @"Hectometers";
               break;
            case FileMeasurementUnits.EnumFileUnitsGigameters: 
               labelImportUnitsValue.Text = @"Gigameters";
               break;
            case FileMeasurementUnits.EnumFileUnitsAstronomicalUnits: 
               labelImportUnitsValue.Text = @"AstronomicalUnits";
               break;
            case FileMeasurementUnits.EnumFileUnitsLightYears: 
               labelImportUnitsValue.Text = @"LightYears";
               break;
            case FileMeasurementUnits.EnumFileUnitsParsecs: 
               labelImportUnitsValue.Text = @"Parsecs";
               break;
         }
      }

      /// <summary>
      /// Called once from Shown. Assigning a checkbox or text value raises its change handler only
      /// when the value actually differs, so some fields may not be updated by events. The explicit
      /// Manage calls that follow bring every field in line either way.
      /// </summary>
      private void RestoreControlsState()
      {
         checkBoxShrinkToField.Checked = Settings.Default.ImportGraphicShrinkImage;
         checkBoxCenterImage.Checked = Settings.Default.ImportGraphicCenterImage;
         // A stored index outside the item range makes SelectedIndex throw, so the saved settings
         // must match the item counts added in LocalizeStrings.
         comboBoxComboBoxFlattening.SelectedIndex = Settings.Default.ImportGraphicCurveFlattening;
         checkBoxDeleteDuplicates.Checked = Settings.Default.ImportGraphicDeleteDuplicate;
         checkBoxRebuildPolylines.Checked = Settings.Default.ImportGraphicRebuildPolylines;
         comboBoxCloseOpenPolys.SelectedIndex = Settings.Default.ImportGraphicCloseOpenPolylines;
         // When the saved text differs from the current text, this raises TextChanged. The text
         // then goes through the same parse, truncate and clamp path as typed input.
         textBoxGapTolerance.Text = Settings.Default.ImportGraphicClosingTolerance;
         // Like the other combo assignments, this raises no handler, which is why ManageScaling is
         // called explicitly below.
         comboBoxScaling.SelectedIndex = Settings.Default.ImportGraphicScaling;
         // Settings are assigned before any Manage call because the Manage methods read control
         // state; the flag copies come first so ManageScaling and ManageShrinkToField restore
         // checkboxes from the loaded values rather than the field defaults.
         ManageCenterFlag();
         ManageShrinkFlag();
         ManageRebuildPolylinesFlag();
         ManageDeleteDuplicatesFlag();
         // ShrinkToField runs after the flags are copied, so forcing center on while shrink is
         // checked does not overwrite the remembered CenterFlag before it is read back.
         ManageShrinkToField();
         // The scaling choice rewrites Units last, so a restored Units value never survives; index
         // 0 maps to unspecified (fit to field), 1 to inches, 2 to millimeters.
         ManageScaling();
         ManageCurveFlattening();
         ManageRebuildPolylines();
         ManageCloseOpenPolylines();
      }

      /// <summary>
      /// Only raw control state is stored: indexes, check states and the tolerance text. Units,
      /// Flattening and CloseAllPolygonsFlag are derived again from these on the next restore.
      /// </summary>
      private void SaveControlsState()
      {
         Settings.Default.ImportGraphicShrinkImage = checkBoxShrinkToField.Checked;
         Settings.Default.ImportGraphicCenterImage = checkBoxCenterImage.Checked;
         Settings.Default.ImportGraphicCurveFlattening = comboBoxComboBoxFlattening.SelectedIndex;
         Settings.Default.ImportGraphicDeleteDuplicate = checkBoxDeleteDuplicates.Checked;
         Settings.Default.ImportGraphicRebuildPolylines = checkBoxRebuildPolylines.Checked;
         Settings.Default.ImportGraphicCloseOpenPolylines = comboBoxCloseOpenPolys.SelectedIndex;
         Settings.Default.ImportGraphicClosingTolerance = textBoxGapTolerance.Text;
         Settings.Default.ImportGraphicScaling = comboBoxScaling.SelectedIndex;
         // Save persists the values, so the next dialog instance starts from them in
         // RestoreControlsState.
         Settings.Default.Save();
      }

      /// <summary>
      /// Called from RestoreControlsState and from both combo events. A SelectedIndex of -1 matches
      /// no case and leaves Units and the shrink checkbox unchanged.
      /// </summary>
      private void ManageScaling()
      {
         switch( comboBoxScaling.SelectedIndex )
         {
            case  0 : // Scale to field
            {
               checkBoxShrinkToField.Enabled = true;
               // Re-checking from ShrinkFlag restores the user's choice when returning to field
               // scaling after another mode cleared it.
               checkBoxShrinkToField.Checked = ShrinkFlag;
               // Unspecified is the value the Units remarks describe as fitting the image into the
               // selected field.
               Units = FileMeasurementUnits.EnumFileUnitsUnspecified;
               break;
            }
            case  1: // Scale using library resolution
            {
               // Shrinking applies only to field scaling, so other modes disable and clear it;
               // clearing raises CheckStateChanged, which sets ShrinkFlag false and unlocks
               // centering.
               checkBoxShrinkToField.Enabled = false;
               checkBoxShrinkToField.Checked = false;
               // Example: choosing index 1 leaves the shrink box disabled and unchecked,
               // ShrinkFlag false, and Units set to inches.
               Units = FileMeasurementUnits.EnumFileUnitsInches;
               break;
            }
            case 2 :  // Scale using drawing units
            {
               checkBoxShrinkToField.Enabled = false;
               checkBoxShrinkToField.Checked = false;
               // Same as index 1, except that Units becomes millimeters.
               Units = FileMeasurementUnits.EnumFileUnitsMillimeters;
               break;
            }
         }
      }

      /// <summary>
      /// Flattening is the segment count per curve, so a larger value gives smoother output.
      /// </summary>
      private void ManageCurveFlattening()
      {
         // An index outside 0..2 leaves Flattening at its previous value, so the field default of
         // 32 stays until a valid index is seen.
         switch( comboBoxComboBoxFlattening.SelectedIndex )
         {
            case 0 :
            {
               Flattening = 1;
               break;
            }
            case 1 :
            {
               Flattening = 32;
               break;
            }
            case 2:
            {
               Flattening = 100;
               break;
            }
         }
      }

      /// <summary>
      /// Runs from the shrink checkbox handler and once during restore. Its else branch reads
      /// CenterFlag, so CenterFlag must be current before this runs.
      /// </summary>
      private void ManageShrinkToField()
      {
         // Shrinking to the field always implies centering, so the box is checked and locked;
         // unchecking restores the remembered CenterFlag.
         if( checkBoxShrinkToField.Checked )
         {
            checkBoxCenterImage.Checked = true;
            checkBoxCenterImage.Enabled = false;
         }
         else 
         {
            checkBoxCenterImage.Checked = CenterFlag;
            checkBoxCenterImage.Enabled = true;
         }
      }

      /// <summary>
      /// One-way copy from control to field; nothing here writes back to the checkbox.
      /// </summary>
      private void ManageCenterFlag()
      {
         CenterFlag =  checkBoxCenterImage.Checked;
      }

      /// <summary>
      /// Called by the shrink checkbox handler, which also fires when ManageScaling clears the box
      /// in code.
      /// </summary>
      private void ManageShrinkFlag()
      {
         ShrinkFlag = checkBoxShrinkToField.Checked;
      }

      /// <summary>
      /// Must run before ManageRebuildPolylines in the handler so the flag and the visible controls
      /// agree.
      /// </summary>
      private void ManageRebuildPolylinesFlag()
      {
         RebuildPolylinesFlag = checkBoxRebuildPolylines.Checked;
      }

      /// <summary>
      /// Hiding the close-polys combo also hides the tolerance controls, which only apply when
      /// rebuilding is on; showing it reapplies the combo's current choice.
      /// </summary>
      private void ManageRebuildPolylines()
      {
         if( checkBoxRebuildPolylines.Checked )
         {
            comboBoxCloseOpenPolys.Visible = true;
            // Reapplying the combo choice restores tolerance visibility for index 1, because the
            // else branch below hides both tolerance controls unconditionally.
            ManageCloseOpenPolylines();
         }
         else
         {
            comboBoxCloseOpenPolys.Visible = false;
            labelGapTolerance.Visible = false;
            textBoxGapTolerance.Visible = false;
         }
      }

      private void ManageDeleteDuplicatesFlag()
      {
         // Writes the backing field directly, with the same effect as going through the property.
         deleteDuplicateVectorsFlag = checkBoxDeleteDuplicates.Checked;
      }

      /// <summary>
      /// Any index other than 0, including -1 when nothing is selected, counts as closing by
      /// tolerance and shows the tolerance controls.
      /// </summary>
      private void ManageCloseOpenPolylines()
      {
         if( comboBoxCloseOpenPolys.SelectedIndex == 0 )
         {
            closeAllPolygonsFlag = true;
            labelGapTolerance.Visible = false;
            textBoxGapTolerance.Visible = false;
         }
         else
         {
            closeAllPolygonsFlag = false;
            labelGapTolerance.Visible = true;
            textBoxGapTolerance.Visible = true;
         }
      }

      #endregion

      #region Event Handlers
      /// <summary>
      /// Shown fires once, after the first display, so labels and restored settings are applied
      /// while the form is already visible.
      /// </summary>
      private void ImportGraphicForm_Shown( object sender, EventArgs e ) {
         // Runs on Shown rather than in the constructor; RestoreControlsState replaces the
         // defaults picked in LocalizeStrings with the saved choices.
         BuildUI( libraryVersion, fileFormat, measurementUnits );
         RestoreControlsState();
      }

      private void ImportGraphicForm_FormClosing( object sender, FormClosingEventArgs e )
      {
         // Settings are saved on every close, including Cancel, so a cancelled session still
         // changes the next session's defaults.
         SaveControlsState();
      }         

      /// <summary>
      /// DropDownClosed fires only on mouse selection; keyboard changes to the selection reach
      /// the same handler through SelectionChangeCommitted.
      /// </summary>
      private void comboBoxScaling_DropDownClosed( object sender, EventArgs e )
      {
         // The designer binds this same method to SelectionChangeCommitted as well, so a mouse
         // pick may run ManageScaling twice; the method only sets state, so repeating it gives the
         // same result.
         ManageScaling();
      }

      /// <summary>
      /// Bound to both DropDownClosed and SelectionChangeCommitted, like the scaling combo.
      /// </summary>
      private void comboBoxComboBoxFlattening_DropDownClosed( object sender, EventArgs e )
      {
         ManageCurveFlattening();
      }

      /// <summary>
      /// Also fires when code changes the checkbox, for example when ManageScaling clears it or
      /// RestoreControlsState loads a differing value. The flag is copied first because
      /// ManageShrinkToField depends on the current check state.
      /// </summary>
      private void checkBoxShrinkToField_CheckStateChanged( object sender, EventArgs e )
      {
         ManageShrinkFlag();
         ManageShrinkToField();
      }

      /// <summary>
      /// Fires both on clicks and on code changes to the center box, including those made by
      /// ManageShrinkToField.
      /// </summary>
      private void checkBoxCenterImage_CheckStateChanged( object sender, EventArgs e )
      {
         ManageCenterFlag();
      }

      /// <summary>
      /// Copies the flag first, then shows or hides the closing options to match.
      /// </summary>
      private void checkBoxRebuildPolylines_CheckStateChanged( object sender, EventArgs e )
      {
         ManageRebuildPolylinesFlag();
         ManageRebuildPolylines();
      }

      /// <summary>
      /// Only the flag changes; no other control depends on duplicate removal.
      /// </summary>
      private void checkBoxDeleteDuplicates_CheckStateChanged( object sender, EventArgs e )
      {
         ManageDeleteDuplicatesFlag();
      }

      /// <summary>
      /// Bound to both combo events. The combo is visible, and so usable, only while rebuilding is
      /// checked.
      /// </summary>
      private void comboBoxCloseOpenPolys_DropDownClosed( object sender, EventArgs e )
      {
         ManageCloseOpenPolylines();
      }

      private void textBoxGapTolerance_TextChanged( object sender, EventArgs e )
      {
         try
         {
            // Accepts decimal text in the current culture and truncates it toward zero; "7.9"
            // becomes 7, and "-3" becomes 0 through the GapTolerance clamp.
            Single tolerance = Convert.ToSingle( textBoxGapTolerance.Text );
            // The float is cast to int before the property clamps it, so "999.9" becomes 999 and
            // "1000.5" becomes 1000.
            GapTolerance = (int)tolerance;
            // Writing the normalized value back raises TextChanged again; the second pass sees an
            // integer string equal to the clamped value and settles, e.g. "2500" becomes "1000".
            textBoxGapTolerance.Text = GapTolerance.ToString();
         }
         catch
         {
            // Text that does not parse, including an empty box, reverts to the previous edit so
            // the box keeps the last accepted value.
            textBoxGapTolerance.Undo();
         }
      }
      #endregion 

      #region Windows Form Designer support
      /// <summary>
      /// Clean up any resources being used
      /// </summary>
      /// <param name="disposing">true if resource is managed</param>
      protected override void Dispose( bool disposing ) {
         // components is never assigned in this class, so only the base disposal does work here.
         if( disposing && components != null ) {
            components.Dispose();
         }
         base.Dispose( disposing );
      }

      /// <summary>
      /// Required method for Windows Designer Support
      /// </summary>
      private void InitializeComponent() {
         this.labelFileVersion = new System.Windows.Forms.Label();
         this.labelFileVersionValue = new System.Windows.Forms.Label();
         this.labelImportUnits = new System.Windows.Forms.Label();
         this.labelImportUnitsValue = new System.Windows.Forms.Label();
         this.labelScaling = new System.Windows.Forms.Label();
         this.checkBoxShrinkToField = new System.Windows.Forms.CheckBox();
         this.labelPosition = new System.Windows.Forms.Label();
         this.checkBoxCenterImage = new System.Windows.Forms.CheckBox();
         this.buttonCancel = new System.Windows.Forms.Button();
         this.buttonOK = new System.Windows.Forms.Button();
         this.checkBoxRebuildPolylines = new System.Windows.Forms.CheckBox();
         this.labelCurveFlattening = new System.Windows.Forms.Label();
         this.textBoxGapTolerance = new System.Windows.Forms.TextBox();
         this.labelGapTolerance = new System.Windows.Forms.Label();
         this.comboBoxComboBoxFlattening = new System.Windows.Forms.ComboBox();
         this.labelOptimization = new System.Windows.Forms.Label();
         this.comboBoxScaling = new System.Windows.Forms.ComboBox();
         this.checkBoxDeleteDuplicates = new System.Windows.Forms.CheckBox();
         this.comboBoxCloseOpenPolys = new System.Windows.Forms.ComboBox();
         this.panel1 = new System.Windows.Forms.Panel();
         this.labelLibraryVersion = new System.Windows.Forms.Label();
         this.panel1.SuspendLayout();
         this.SuspendLayout();
         // 
         // labelFileVersion
         // 
         this.labelFileVersion.AutoSize = true;
         this.labelFileVersion.Location = new System.Drawing.Point(12, 14);
         this.labelFileVersion.Name = "labelFileVersion";
         this.labelFileVersion.Size = new System.Drawing.Size(74, 13);
         this.labelFileVersion.TabIndex = 0;
         this.labelFileVersion.Text = "Import Version";
         // 
         // labelFileVersionValue
         // 
         this.labelFileVersionValue.AutoSize = true;
         this.labelFileVersionValue.Location = new System.Drawing.Point(131, 14);
         this.labelFileVersionValue.Name = "labelFileVersionValue";
         this.labelFileVersionValue.Size = new System.Drawing.Size(74, 13);
         this.labelFileVersionValue.TabIndex = 1;
         this.labelFileVersionValue.Text = "AutoCAD R13";
         // 
         // labelImportUnits
         // 
         this.labelImportUnits.AutoSize = true;
         this.labelImportUnits.Location = new System.Drawing.Point(12, 36);
         this.labelImportUnits.Name = "labelImportUnits";
         this.labelImportUnits.Size = new System.Drawing.Size(63, 13);
         this.labelImportUnits.TabIndex = 2;
         this.labelImportUnits.Text = "Import Units";
         // 
         // labelImportUnitsValue
         // 
         this.labelImportUnitsValue.AutoSize = true;
         this.labelImportUnitsValue.Location = new System.Drawing.Point(131, 36);
         this.labelImportUnitsValue.Name = "labelImportUnitsValue";
         this.labelImportUnitsValue.Size = new System.Drawing.Size(63, 13);
         this.labelImportUnitsValue.TabIndex = 3;
         this.labelImportUnitsValue.Text = "Unspecified";
         // 
         // labelScaling
         // 
         this.labelScaling.AutoSize = true;
         this.labelScaling.Location = new System.Drawing.Point(12, 66);
         this.labelScaling.Name = "labelScaling";
         this.labelScaling.Size = new System.Drawing.Size(42, 13);
         this.labelScaling.TabIndex = 4;
         this.labelScaling.Text = "Scaling";
         // 
         // checkBoxShrinkToField
         // 
         this.checkBoxShrinkToField.AutoSize = true;
         this.checkBoxShrinkToField.Checked = true;
         this.checkBoxShrinkToField.CheckState = System.Windows.Forms.CheckState.Checked;
         this.checkBoxShrinkToField.Location = new System.Drawing.Point(134, 90);
         this.checkBoxShrinkToField.Name = "checkBoxShrinkToField";
         this.checkBoxShrinkToField.Size = new System.Drawing.Size(190, 17);
         this.checkBoxShrinkToField.TabIndex = 8;
         this.checkBoxShrinkToField.Text = "Shrink oversized image to field size";
         this.checkBoxShrinkToField.UseVisualStyleBackColor = true;
         this.checkBoxShrinkToField.CheckStateChanged += new System.EventHandler(this.checkBoxShrinkToField_CheckStateChanged);
         // 
         // labelPosition
         // 
         this.labelPosition.AutoSize = true;
         this.labelPosition.Location = new System.Drawing.Point(12, 130);
         this.labelPosition.Name = "labelPosition";
         this.labelPosition.Size = new System.Drawing.Size(44, 13);
         this.labelPosition.TabIndex = 9;
         this.labelPosition.Text = "Position";
         // 
         // checkBoxCenterImage
         // 
         this.checkBoxCenterImage.AutoSize = true;
         this.checkBoxCenterImage.Location = new System.Drawing.Point(134, 130);
         this.checkBoxCenterImage.Name = "checkBoxCenterImage";
         this.checkBoxCenterImage.Size = new System.Drawing.Size(121, 17);
         this.checkBoxCenterImage.TabIndex = 10;
         this.checkBoxCenterImage.Text = "Center image in field";
         this.checkBoxCenterImage.UseVisualStyleBackColor = true;
         this.checkBoxCenterImage.CheckStateChanged += new System.EventHandler(this.checkBoxCenterImage_CheckStateChanged);
         // 
         // buttonCancel
         // 
         this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.buttonCancel.Location = new System.Drawing.Point(298, 10);
         this.buttonCancel.Name = "buttonCancel";
         this.buttonCancel.Size = new System.Drawing.Size(88, 26);
         this.buttonCancel.TabIndex = 11;
         this.buttonCancel.Text = "Cancel";
         this.buttonCancel.UseVisualStyleBackColor = true;
         // 
         // buttonOK
         // 
         this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
         this.buttonOK.Location = new System.Drawing.Point(204, 10);
         this.buttonOK.Name = "buttonOK";
         this.buttonOK.Size = new System.Drawing.Size(88, 26);
         this.buttonOK.TabIndex = 12;
         this.buttonOK.Text = "OK";
         this.buttonOK.UseVisualStyleBackColor = true;
         // 
         // checkBoxRebuildPolylines
         // 
         this.checkBoxRebuildPolylines.AutoSize = true;
         this.checkBoxRebuildPolylines.Location = new System.Drawing.Point(134, 232);
         this.checkBoxRebuildPolylines.Name = "checkBoxRebuildPolylines";
         this.checkBoxRebuildPolylines.Size = new System.Drawing.Size(105, 17);
         this.checkBoxRebuildPolylines.TabIndex = 13;
         this.checkBoxRebuildPolylines.Text = "Rebuild polylines";
         this.checkBoxRebuildPolylines.UseVisualStyleBackColor = true;
         this.checkBoxRebuildPolylines.CheckStateChanged += new System.EventHandler(this.checkBoxRebuildPolylines_CheckStateChanged);
         // 
         // labelCurveFlattening
         // 
         this.labelCurveFlattening.AutoSize = true;
         this.labelCurveFlattening.Location = new System.Drawing.Point(12, 170);
         this.labelCurveFlattening.Name = "labelCurveFlattening";
         this.labelCurveFlattening.Size = new System.Drawing.Size(84, 13);
         this.labelCurveFlattening.TabIndex = 14;
         this.labelCurveFlattening.Text = "Curve Flattening";
         // 
         // textBoxGapTolerance
         // 
         this.textBoxGapTolerance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.textBoxGapTolerance.Location = new System.Drawing.Point(257, 285);
         this.textBoxGapTolerance.Name = "textBoxGapTolerance";
         this.textBoxGapTolerance.Size = new System.Drawing.Size(129, 20);
         this.textBoxGapTolerance.TabIndex = 15;
         this.textBoxGapTolerance.Text = "5";
         this.textBoxGapTolerance.Visible = false;
         this.textBoxGapTolerance.TextChanged += new System.EventHandler(this.textBoxGapTolerance_TextChanged);
         // 
         // labelGapTolerance
         // 
         this.labelGapTolerance.AutoSize = true;
         this.labelGapTolerance.Location = new System.Drawing.Point(131, 288);
         this.labelGapTolerance.Name = "labelGapTolerance";
         this.labelGapTolerance.Size = new System.Drawing.Size(92, 13);
         this.labelGapTolerance.TabIndex = 16;
         this.labelGapTolerance.Text = "Closing Tolerance";
         this.labelGapTolerance.Visible = false;
         // 
         // comboBoxComboBoxFlattening
         // 
         this.comboBoxComboBoxFlattening.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.comboBoxComboBoxFlattening.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBoxComboBoxFlattening.FormattingEnabled = true;
         this.comboBoxComboBoxFlattening.Location = new System.Drawing.Point(134, 167);
         this.comboBoxComboBoxFlattening.Name = "comboBoxComboBoxFlattening";
         this.comboBoxComboBoxFlattening.Size = new System.Drawing.Size(252, 21);
         this.comboBoxComboBoxFlattening.TabIndex = 17;
         this.comboBoxComboBoxFlattening.DropDownClosed += new System.EventHandler(this.comboBoxComboBoxFlattening_DropDownClosed);
         this.comboBoxComboBoxFlattening.SelectionChangeCommitted += new System.EventHandler(this.comboBoxComboBoxFlattening_DropDownClosed);
         // 
         // labelOptimization
         // 
         this.labelOptimization.AutoSize = true;
         this.labelOptimization.Location = new System.Drawing.Point(13, 210);
         this.labelOptimization.Name = "labelOptimization";
         this.labelOptimization.Size = new System.Drawing.Size(64, 13);
         this.labelOptimization.TabIndex = 18;
         this.labelOptimization.Text = "Optimization";
         // 
         // comboBoxScaling
         // 
         this.comboBoxScaling.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.comboBoxScaling.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBoxScaling.FormattingEnabled = true;
         this.comboBoxScaling.Location = new System.Drawing.Point(134, 63);
         this.comboBoxScaling.Name = "comboBoxScaling";
         this.comboBoxScaling.Size = new System.Drawing.Size(252, 21);
         this.comboBoxScaling.TabIndex = 19;
         this.comboBoxScaling.DropDownClosed += new System.EventHandler(this.comboBoxScaling_DropDownClosed);
         this.comboBoxScaling.SelectionChangeCommitted += new System.EventHandler(this.comboBoxScaling_DropDownClosed);
         // 
         // checkBoxDeleteDuplicates
         // 
         this.checkBoxDeleteDuplicates.AutoSize = true;
         this.checkBoxDeleteDuplicates.Location = new System.Drawing.Point(134, 209);
         this.checkBoxDeleteDuplicates.Name = "checkBoxDeleteDuplicates";
         this.checkBoxDeleteDuplicates.Size = new System.Drawing.Size(141, 17);
         this.checkBoxDeleteDuplicates.TabIndex = 20;
         this.checkBoxDeleteDuplicates.Text = "Delete duplicate vectors";
         this.checkBoxDeleteDuplicates.UseVisualStyleBackColor = true;
         this.checkBoxDeleteDuplicates.CheckStateChanged += new System.EventHandler(this.checkBoxDeleteDuplicates_CheckStateChanged);
         // 
         // comboBoxCloseOpenPolys
         // 
         this.comboBoxCloseOpenPolys.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.comboBoxCloseOpenPolys.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBoxCloseOpenPolys.FormattingEnabled = true;
         this.comboBoxCloseOpenPolys.Location = new System.Drawing.Point(134, 255);
         this.comboBoxCloseOpenPolys.Name = "comboBoxCloseOpenPolys";
         this.comboBoxCloseOpenPolys.Size = new System.Drawing.Size(252, 21);
         this.comboBoxCloseOpenPolys.TabIndex = 21;
         this.comboBoxCloseOpenPolys.Visible = false;
         this.comboBoxCloseOpenPolys.DropDownClosed += new System.EventHandler(this.comboBoxCloseOpenPolys_DropDownClosed);
         this.comboBoxCloseOpenPolys.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCloseOpenPolys_DropDownClosed);
         // 
         // panel1
         // 
         this.panel1.Controls.Add(this.labelLibraryVersion);
         this.panel1.Controls.Add(this.buttonCancel);
         this.panel1.Controls.Add(this.buttonOK);
         this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
         this.panel1.Location = new System.Drawing.Point(0, 317);
         this.panel1.Name = "panel1";
         this.panel1.Size = new System.Drawing.Size(398, 45);
         this.panel1.TabIndex = 22;
         // 
         // labelLibraryVersion
         // 
         this.labelLibraryVersion.AutoSize = true;
         this.labelLibraryVersion.Location = new System.Drawing.Point(12, 17);
         this.labelLibraryVersion.Name = "labelLibraryVersion";
         this.labelLibraryVersion.Size = new System.Drawing.Size(65, 13);
         this.labelLibraryVersion.TabIndex = 23;
         this.labelLibraryVersion.Text = "Filter 0.0.0.0";
         // 
         // ImportGraphicForm
         // 
         this.AcceptButton = this.buttonOK;
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.CancelButton = this.buttonCancel;
         this.ClientSize = new System.Drawing.Size(398, 362);
         this.Controls.Add(this.panel1);
         this.Controls.Add(this.comboBoxCloseOpenPolys);
         this.Controls.Add(this.checkBoxDeleteDuplicates);
         this.Controls.Add(this.comboBoxScaling);
         this.Controls.Add(this.labelOptimization);
         this.Controls.Add(this.comboBoxComboBoxFlattening);
         this.Controls.Add(this.labelGapTolerance);
         this.Controls.Add(this.textBoxGapTolerance);
         this.Controls.Add(this.labelCurveFlattening);
         this.Controls.Add(this.checkBoxRebuildPolylines);
         this.Controls.Add(this.checkBoxCenterImage);
         this.Controls.Add(this.labelPosition);
         this.Controls.Add(this.checkBoxShrinkToField);
         this.Controls.Add(this.labelScaling);
         this.Controls.Add(this.labelImportUnitsValue);
         this.Controls.Add(this.labelImportUnits);
         this.Controls.Add(this.labelFileVersionValue);
         this.Controls.Add(this.labelFileVersion);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "ImportGraphicForm";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
         this.Text = "Import Graphic";
         this.Shown += new System.EventHandler(this.ImportGraphicForm_Shown);
         this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImportGraphicForm_FormClosing);
         this.panel1.ResumeLayout(false);
         this.panel1.PerformLayout();
         this.ResumeLayout(false);
         this.PerformLayout();

      }
      #endregion

      #region Private Fields
      /// <summary>
      /// Default unspecified matches scaling index 0, which LocalizeStrings selects first.
      /// </summary>
      FileMeasurementUnits units      = FileMeasurementUnits.EnumFileUnitsUnspecified; 
      /// <summary>
      /// 32 matches flattening index 1, the initial selection in LocalizeStrings.
      /// </summary>
      int flattening                  = 32;
      /// <summary>
      /// True matches the designer's initially checked shrink box, so ManageScaling re-checks it on
      /// field scaling before any click.
      /// </summary>
      bool shrinkFlag                 = true;
      /// <summary>
      /// False matches the designer's unchecked center box.
      /// </summary>
      bool centerFlag;
      /// <summary>
      /// Both optimization flags start false, matching their unchecked designer checkboxes.
      /// </summary>
      bool deleteDuplicateVectorsFlag;
      bool rebuildPolylinesFlag;
      /// <summary>
      /// Stored already clamped; the GapTolerance setter is the only path that keeps 0..1000.
      /// </summary>
      int gapTolerance                = 5;
      /// <summary>
      /// Starts false and is set by ManageCloseOpenPolylines during restore and on combo changes.
      /// </summary>
      bool closeAllPolygonsFlag;

      /// <summary>
      /// Copies of the constructor arguments, kept only so the Shown handler can pass them to
      /// BuildUI.
      /// </summary>
      private string              libraryVersion;
      private GraphicFileFormat   fileFormat;
      private FileMeasurementUnits measurementUnits;
      private System.ComponentModel.IContainer components;
      private Label labelFileVersion;
      private Label labelFileVersionValue;
      private Label labelImportUnits;
      private Label labelImportUnitsValue;
      private Label labelScaling;
      private Label labelPosition;
      private Button buttonCancel;
      private Button buttonOK;
      private CheckBox checkBoxShrinkToField;
      private CheckBox checkBoxCenterImage;
      private CheckBox checkBoxRebuildPolylines;
      private Label labelCurveFlattening;
      /// <summary>
      /// Holds text as typed; its TextChanged handler turns that text into GapTolerance and writes
      /// the normalized number back.
      /// </summary>
      private TextBox textBoxGapTolerance;
      private Label labelGapTolerance;
      /// <summary>
      /// Its SelectedIndex is the only source of Flattening during the dialog, through
      /// ManageCurveFlattening.
      /// </summary>
      private ComboBox comboBoxComboBoxFlattening;
      private Label labelOptimization;
      /// <summary>
      /// Its SelectedIndex, not the constructor's units argument, decides Units and whether the
      /// shrink box is usable.
      /// </summary>
      private ComboBox comboBoxScaling;
      private CheckBox checkBoxDeleteDuplicates;
      /// <summary>
      /// Hidden by default in the designer and shown only while rebuilding polylines is checked.
      /// </summary>
      private ComboBox comboBoxCloseOpenPolys;
      private Panel panel1;
      private Label labelLibraryVersion;
      #endregion
   }
}

// Resources of MarkerLib.NET (CalriNo.MarkerLib.NET.Properties.Resources), in the form of the
// Resources.Designer.cs the resource designer makes; the generated file and its .resx with the
// art are not in the tree. Each property is one Resources.<name> the code of both halves
// (CalriNo.MarkerLib.NET and the copy in 004_CalriNoMarkerLibNET) reads.
// A resource the assembly carries is returned as the ResourceManager gives it; missing art is a
// blank placeholder bitmap of the size the code shows it at (16x16 for list and tool images,
// the wizard side panels and the about banner at their panel sizes).
namespace CalriNo.MarkerLib.NET.Properties
{
    /// <summary>
    /// Static access point to the images and the template blob embedded in this assembly. Missing
    /// art never throws: images fall back to blank bitmaps and the blob to null.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Holds the single manager for this assembly's resources. It stays null until
        /// ResourceManager is first read.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Null until Culture is set. While null, lookups follow the current UI culture rather than
        /// one fixed culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// All state and members are static, so nothing needs setting up here.
        /// </summary>
        internal Resources()
        {
        }

        /// <summary>
        /// Read by every property below and usable directly for names this class has no property
        /// for. The same missing-resource rules then do not apply, because such calls bypass
        /// GetResource.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is made once, on first use, and kept for the rest of the process.
                // Every property below goes through it.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // The base name must equal the manifest name of the embedded .resources file,
                    // that is, default namespace plus folder plus file name. If the namespace
                    // changes or the .resx moves, every lookup fails. Those failures are absorbed
                    // below, so all images silently turn blank and WibuTemplate becomes null.
                    resourceMan = new global::System.Resources.ResourceManager("CalriNo.MarkerLib.NET.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Leave this null to follow the UI culture of whichever thread reads a property.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            // A culture set here applies to every later lookup from any thread. Nothing is cached
            // in this class, so the next property read already sees the new culture.
            set { resourceCulture = value; }
        }

        /// <summary>
        /// The named object from the resource set, or null when the assembly carries no such
        /// resource.
        /// </summary>
        private static object GetResource(string name)
        {
            // The one place where lookup failures are turned into null. GetBitmap and WibuTemplate
            // both rely on that.
            try
            {
                // GetObject returns null when the resource set exists but has no entry of this
                // name. It throws MissingManifestResourceException when no resource set for the
                // neutral culture is embedded at all. Both cases end in null here. A null culture
                // makes the lookup use the current UI culture of the calling thread.
                return ResourceManager.GetObject(name, resourceCulture);
            }
            catch (global::System.Resources.MissingManifestResourceException)
            {
                // Only a missing resource set is absorbed here. Any other failure while reading an
                // entry still propagates to the caller of the property.
                return null;
            }
        }

        /// <summary>
        /// The named bitmap, or a blank one of the given size when the art is missing.
        /// </summary>
        private static global::System.Drawing.Bitmap GetBitmap(string name, int width, int height)
        {
            // The as-cast treats a resource stored under this name with any other type, such as an
            // icon or a byte array, the same as a missing one. The caller then gets a blank bitmap
            // instead of an exception, unlike the hard cast WibuTemplate uses.
            global::System.Drawing.Bitmap bitmap = GetResource(name) as global::System.Drawing.Bitmap;
            if (bitmap == null)
            {
                // A Bitmap made from a size alone is 32-bit ARGB with every pixel zero, so it is
                // fully transparent. It keeps list rows, toolbars and panels laid out at their
                // normal size when the art is absent. A new one is made on every call, so a caller
                // that disposes it never affects the next access.
                bitmap = new global::System.Drawing.Bitmap(width, height);
            }
            return bitmap;
        }

        internal static byte[] WibuTemplate
        {
            // This getter has no placeholder. It returns null whenever GetResource does, so every
            // reader must check for null. If the name holds something other than a byte array, the
            // hard cast throws InvalidCastException rather than returning null.
            get { return (byte[])GetResource("WibuTemplate"); }
        }

        /// <summary>
        /// ObreRen, ObreRenInUse and ObreRenNotAvailable share one 16x16 slot. A missing one shows
        /// as a blank cell of the same size, not as a gap.
        /// </summary>
        internal static global::System.Drawing.Bitmap ObreRen
        {
            get { return GetBitmap("ObreRen", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap ObreRenInUse
        {
            get { return GetBitmap("ObreRenInUse", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap ObreRenNotAvailable
        {
            get { return GetBitmap("ObreRenNotAvailable", 16, 16); }
        }

        /// <summary>
        /// The resource is keyed "default". That word is a C# keyword, so the property takes a
        /// leading underscore while the lookup string stays unprefixed. Renaming one side breaks
        /// the match.
        /// </summary>
        internal static global::System.Drawing.Bitmap _default
        {
            get { return GetBitmap("default", 16, 16); }
        }

        /// <summary>
        /// Every image getter does a fresh lookup on each read; this class keeps no copy. Reading a
        /// property inside a loop repeats the lookup each time, and a missing image is rebuilt each
        /// time. Lookup names are case-sensitive, because ResourceManager.IgnoreCase is off by
        /// default. Each string must therefore match the .resx entry exactly.
        /// </summary>
        internal static global::System.Drawing.Bitmap addfile
        {
            get { return GetBitmap("addfile", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap addinflection
        {
            get { return GetBitmap("addinflection", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap addleadinnode
        {
            get { return GetBitmap("addleadinnode", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap addnode
        {
            get { return GetBitmap("addnode", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap alignmentobj
        {
            get { return GetBitmap("alignmentobj", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap arrowbtn
        {
            get { return GetBitmap("arrowbtn", 16, 16); }
        }

        /// <summary>
        /// The nine barcode names cover a 3x3 grid of positions. All share the 16x16 size, so one
        /// image list can hold the whole set.
        /// </summary>
        internal static global::System.Drawing.Bitmap barcodebottomcenter
        {
            get { return GetBitmap("barcodebottomcenter", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap barcodebottomleft
        {
            get { return GetBitmap("barcodebottomleft", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap barcodebottomright
        {
            get { return GetBitmap("barcodebottomright", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap barcodecenter
        {
            get { return GetBitmap("barcodecenter", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap barcodecenterleft
        {
            get { return GetBitmap("barcodecenterleft", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap barcodecenterright
        {
            get { return GetBitmap("barcodecenterright", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap barcodeobj
        {
            get { return GetBitmap("barcodeobj", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap barcodetopcenter
        {
            get { return GetBitmap("barcodetopcenter", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap barcodetopleft
        {
            get { return GetBitmap("barcodetopleft", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap barcodetopright
        {
            get { return GetBitmap("barcodetopright", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap binaryfile
        {
            get { return GetBitmap("binaryfile", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap binaryfilelocked
        {
            get { return GetBitmap("binaryfilelocked", 16, 16); }
        }

        /// <summary>
        /// The nine position names without a barcode or string prefix likewise cover a 3x3 grid,
        /// each 16x16. They continue at middleleft, middleright and topleft onward.
        /// </summary>
        internal static global::System.Drawing.Bitmap bottomleft
        {
            get { return GetBitmap("bottomleft", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap bottommiddle
        {
            get { return GetBitmap("bottommiddle", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap bottomright
        {
            get { return GetBitmap("bottomright", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap breakapart
        {
            get { return GetBitmap("breakapart", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap center
        {
            get { return GetBitmap("center", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap centercenter
        {
            get { return GetBitmap("centercenter", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap charmap
        {
            get { return GetBitmap("charmap", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap clearall
        {
            get { return GetBitmap("clearall", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap coincident
        {
            get { return GetBitmap("coincident", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap colorblack
        {
            get { return GetBitmap("colorblack", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap colorwhite
        {
            get { return GetBitmap("colorwhite", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap copyimage
        {
            get { return GetBitmap("copyimage", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap cut
        {
            get { return GetBitmap("cut", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap delete
        {
            get { return GetBitmap("delete", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap devicefolder
        {
            get { return GetBitmap("devicefolder", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap dimensionimage
        {
            get { return GetBitmap("dimensionimage", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap error
        {
            get { return GetBitmap("error", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap exportimage
        {
            get { return GetBitmap("exportimage", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap filter
        {
            get { return GetBitmap("filter", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap flash
        {
            get { return GetBitmap("flash", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap flushmemlogs
        {
            get { return GetBitmap("flushmemlogs", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap folder
        {
            get { return GetBitmap("folder", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap go
        {
            get { return GetBitmap("go", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap go2
        {
            get { return GetBitmap("go2", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap handbmp
        {
            get { return GetBitmap("handbmp", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap hourglass
        {
            get { return GetBitmap("hourglass", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap importimage
        {
            get { return GetBitmap("importimage", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap ipgavailable
        {
            get { return GetBitmap("ipgavailable", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap ipgbusy
        {
            get { return GetBitmap("ipgbusy", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap ipgconnected
        {
            get { return GetBitmap("ipgconnected", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap ipgnotavailable
        {
            get { return GetBitmap("ipgnotavailable", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap jobfile
        {
            get { return GetBitmap("jobfile", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap join
        {
            get { return GetBitmap("join", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap laser
        {
            get { return GetBitmap("laser", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap lasercontrolobj
        {
            get { return GetBitmap("lasercontrolobj", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap lasertextobj
        {
            get { return GetBitmap("lasertextobj", 16, 16); }
        }

        /// <summary>
        /// The 100x254 fallback matches the wizard side panel it fills, so a missing picture leaves
        /// the panel layout unchanged.
        /// </summary>
        internal static global::System.Drawing.Bitmap laserwizardimage
        {
            get { return GetBitmap("laserwizardimage", 100, 254); }
        }

        internal static global::System.Drawing.Bitmap lecdevice
        {
            get { return GetBitmap("lecdevice", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap lecdeviceerror
        {
            get { return GetBitmap("lecdeviceerror", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap lecdevicelocalio
        {
            get { return GetBitmap("lecdevicelocalio", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap lecdevicelocalioload
        {
            get { return GetBitmap("lecdevicelocalioload", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap lecdevicelocked
        {
            get { return GetBitmap("lecdevicelocked", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap lecdevicenotavailable
        {
            get { return GetBitmap("lecdevicenotavailable", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap lecdevicewarning
        {
            get { return GetBitmap("lecdevicewarning", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap lecethernetdeviceconnected
        {
            get { return GetBitmap("lecethernetdeviceconnected", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap left
        {
            get { return GetBitmap("left", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap lens
        {
            get { return GetBitmap("lens", 16, 16); }
        }

        /// <summary>
        /// Same 100x254 wizard side-panel size as laserwizardimage, so both wizards lay out alike
        /// with or without the art.
        /// </summary>
        internal static global::System.Drawing.Bitmap lenswizardimage
        {
            get { return GetBitmap("lenswizardimage", 100, 254); }
        }

        internal static global::System.Drawing.Bitmap linearmotionobj
        {
            get { return GetBitmap("linearmotionobj", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap lineobj
        {
            get { return GetBitmap("lineobj", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap loopcontrolobj
        {
            get { return GetBitmap("loopcontrolobj", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap middleleft
        {
            get { return GetBitmap("middleleft", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap middleright
        {
            get { return GetBitmap("middleright", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap motion
        {
            get { return GetBitmap("motion", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap motionaxis
        {
            get { return GetBitmap("motionaxis", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap movetofolder
        {
            get { return GetBitmap("movetofolder", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap network
        {
            get { return GetBitmap("network", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap newbtn
        {
            get { return GetBitmap("newbtn", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap newfolder
        {
            get { return GetBitmap("newfolder", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap nodeedit
        {
            get { return GetBitmap("nodeedit", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap objectgroup
        {
            get { return GetBitmap("objectgroup", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap paragraphcenter
        {
            get { return GetBitmap("paragraphcenter", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap paragraphleft
        {
            get { return GetBitmap("paragraphleft", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap paragraphright
        {
            get { return GetBitmap("paragraphright", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap paste
        {
            get { return GetBitmap("paste", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap pc
        {
            get { return GetBitmap("pc", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap pciboard
        {
            get { return GetBitmap("pciboard", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap pciboardconnected
        {
            get { return GetBitmap("pciboardconnected", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap pciboardlocked
        {
            get { return GetBitmap("pciboardlocked", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap pointobj
        {
            get { return GetBitmap("pointobj", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap polygonobj
        {
            get { return GetBitmap("polygonobj", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap polylineobj
        {
            get { return GetBitmap("polylineobj", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap profile
        {
            get { return GetBitmap("profile", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap propertiesimage
        {
            get { return GetBitmap("propertiesimage", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap rectangleobj
        {
            get { return GetBitmap("rectangleobj", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap refresh
        {
            get { return GetBitmap("refresh", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap reverse
        {
            get { return GetBitmap("reverse", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap right
        {
            get { return GetBitmap("right", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap rotarymotionobj
        {
            get { return GetBitmap("rotarymotionobj", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap roundedrectangleobj
        {
            get { return GetBitmap("roundedrectangleobj", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap runappobj
        {
            get { return GetBitmap("runappobj", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap save
        {
            get { return GetBitmap("save", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap saveas
        {
            get { return GetBitmap("saveas", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap saveselection
        {
            get { return GetBitmap("saveselection", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap selectall
        {
            get { return GetBitmap("selectall", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap serialcommobj
        {
            get { return GetBitmap("serialcommobj", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap setoutputobj
        {
            get { return GetBitmap("setoutputobj", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap share
        {
            get { return GetBitmap("share", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap sharefolder
        {
            get { return GetBitmap("sharefolder", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap sharefoldernotavailable
        {
            get { return GetBitmap("sharefoldernotavailable", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap showall
        {
            get { return GetBitmap("showall", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap showmsgobj
        {
            get { return GetBitmap("showmsgobj", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap spiralobj
        {
            get { return GetBitmap("spiralobj", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap stop
        {
            get { return GetBitmap("stop", 16, 16); }
        }

        /// <summary>
        /// The nine string names follow the same 3x3 layout as the barcode names. Each lookup
        /// string must keep its exact spelling.
        /// </summary>
        internal static global::System.Drawing.Bitmap stringbottomcenter
        {
            get { return GetBitmap("stringbottomcenter", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap stringbottomleft
        {
            get { return GetBitmap("stringbottomleft", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap stringbottomright
        {
            get { return GetBitmap("stringbottomright", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap stringcenter
        {
            get { return GetBitmap("stringcenter", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap stringcenterleft
        {
            get { return GetBitmap("stringcenterleft", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap stringcenterright
        {
            get { return GetBitmap("stringcenterright", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap stringtopcenter
        {
            get { return GetBitmap("stringtopcenter", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap stringtopleft
        {
            get { return GetBitmap("stringtopleft", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap stringtopright
        {
            get { return GetBitmap("stringtopright", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap textfile
        {
            get { return GetBitmap("textfile", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap textfilelocked
        {
            get { return GetBitmap("textfilelocked", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap timedelayobj
        {
            get { return GetBitmap("timedelayobj", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap topleft
        {
            get { return GetBitmap("topleft", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap topmiddle
        {
            get { return GetBitmap("topmiddle", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap topright
        {
            get { return GetBitmap("topright", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap truetypetextobj
        {
            get { return GetBitmap("truetypetextobj", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap undobtn
        {
            get { return GetBitmap("undobtn", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap usb
        {
            get { return GetBitmap("usb", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap usberror
        {
            get { return GetBitmap("usberror", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap usbnotavailable
        {
            get { return GetBitmap("usbnotavailable", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap vectorobj
        {
            get { return GetBitmap("vectorobj", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap waitinputobj
        {
            get { return GetBitmap("waitinputobj", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap wl6banner
        {
            // The 503x45 fallback matches the about banner it fills, so the dialog keeps its
            // height when the banner art is missing.
            get { return GetBitmap("wl6banner", 503, 45); }
        }

        internal static global::System.Drawing.Bitmap xymotionobj
        {
            get { return GetBitmap("xymotionobj", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap zoomfull
        {
            get { return GetBitmap("zoomfull", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap zoominbtn
        {
            get { return GetBitmap("zoominbtn", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap zoomobjects
        {
            get { return GetBitmap("zoomobjects", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap zoomoutbtn
        {
            get { return GetBitmap("zoomoutbtn", 16, 16); }
        }

        internal static global::System.Drawing.Bitmap zoomselection
        {
            get { return GetBitmap("zoomselection", 16, 16); }
        }
    }
}

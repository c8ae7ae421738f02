// Replaces WW.Cad.Model and WW.Cad.Base of WoutWare CadLib (not served on NuGet).
// Own code: the drawing model that DxfReader fills (header units and version, layers, blocks, model and paper space
// entities), its validation messages, and entity colours; only the members MarkerLib.NET's DXFDWGFilter calls are public.
using System;
using System.Collections.Generic;
using WW.Cad.Base;
using WW.Cad.Model.Entities;
using WW.Drawing;

namespace WW.Cad.Base
{
    public enum Severity
    {
        Ignorable,
        Success,
        Information,
        Info = Information,
        Warning,
        Error,
        Fatal
    }

    /// <summary>A remark about the drawing, made while reading it or when it is validated.</summary>
    public class DxfMessage
    {
        public DxfMessage(Severity severity, string status)
        {
            Severity = severity;
            Status = status;
        }

        public Severity Severity { get; private set; }

        /// <summary>What was found, in words.</summary>
        public string Status { get; private set; }

        public override string ToString()
        {
            return Severity + ": " + Status;
        }
    }
}

namespace WW.Cad.Model
{
    /// <summary>DXF versions by their $ACADVER code (AC1009 is R12, AC1015 is 2000, ...).</summary>
    public enum DxfVersion
    {
        Unknown,
        Dxf12,
        Dxf13,
        Dxf14,
        Dxf15,
        Dxf18,
        Dxf21,
        Dxf24,
        Dxf27,
        Dxf32
    }

    /// <summary>Drawing units, numbered as the DXF header variable $INSUNITS stores them.</summary>
    public enum DrawingUnits
    {
        Unitless = 0,
        Inches = 1,
        Feet = 2,
        Miles = 3,
        Millimeters = 4,
        Centimeters = 5,
        Meters = 6,
        Kilometers = 7,
        Microinches = 8,
        Mils = 9,
        Yards = 10,
        Angstroms = 11,
        Nanometers = 12,
        Microns = 13,
        Decimeters = 14,
        Decameters = 15, Dekameters = Decameters,
        Hectometers = 16,
        Gigameters = 17,
        AstronomicalUnits = 18,
        LightYears = 19,
        Parsecs = 20
    }

    public class DxfHeader
    {
        internal DxfHeader()
        {
            AcadVersion = DxfVersion.Dxf12;
            InsUnits = DrawingUnits.Unitless;
            TileMode = true;
        }

        /// <summary>From $ACADVER; a file without it (an R12-style file with no header) counts as Dxf12.</summary>
        public DxfVersion AcadVersion { get; internal set; }

        /// <summary>From $INSUNITS; Unitless when the file does not say.</summary>
        public DrawingUnits InsUnits { get; internal set; }

        /// <summary>$TILEMODE: true when model space is the active layout.</summary>
        internal bool TileMode { get; set; }
    }

    /// <summary>A layout: model space, or the paper space whose entities carry group 67 = 1.</summary>
    public class DxfLayout
    {
        private readonly List<DxfEntity> entities = new List<DxfEntity>();

        internal DxfLayout(string name)
        {
            Name = name;
        }

        internal string Name { get; private set; }

        public IList<DxfEntity> Entities
        {
            get { return entities; }
        }
    }

    internal class DxfLayer
    {
        public string Name;
        public short ColorIndex = 7;
        public int Flags;

        public bool Frozen { get { return (Flags & 1) != 0; } }

        /// <summary>A layer that is switched off stores its colour negated.</summary>
        public bool Off { get { return ColorIndex < 0; } }
    }

    internal class DxfBlock
    {
        public string Name;
        public WW.Math.Vector3 BasePoint;
        public readonly List<DxfEntity> Entities = new List<DxfEntity>();
    }

    public class DxfModel : IDisposable
    {
        internal readonly DxfLayout ModelLayout = new DxfLayout("Model");
        internal readonly DxfLayout PaperLayout = new DxfLayout("Layout1");
        internal readonly Dictionary<string, DxfLayer> Layers = new Dictionary<string, DxfLayer>(StringComparer.OrdinalIgnoreCase);
        internal readonly Dictionary<string, DxfBlock> Blocks = new Dictionary<string, DxfBlock>(StringComparer.OrdinalIgnoreCase);
        /// <summary>Remarks made while reading (skipped entity kinds, unreadable values).</summary>
        internal readonly List<DxfMessage> ReadMessages = new List<DxfMessage>();

        internal DxfModel()
        {
            Header = new DxfHeader();
        }

        public DxfHeader Header { get; private set; }

        /// <summary>Model space unless $TILEMODE is 0, when paper space is the active layout.</summary>
        public DxfLayout ActiveLayout
        {
            get { return Header.TileMode ? ModelLayout : PaperLayout; }
        }

        /// <summary>
        /// Checks that the drawing hangs together: every block insert names a block that exists (an error
        /// otherwise); entities on undeclared layers, polylines with fewer than two vertices, and circles or arcs
        /// without a radius are warned about. The messages from reading come first. False when any message is an
        /// error.
        /// </summary>
        public bool Validate(out DxfMessage[] messages)
        {
            List<DxfMessage> found = new List<DxfMessage>(ReadMessages);
            Check(ModelLayout.Entities, "model space", found);
            Check(PaperLayout.Entities, "paper space", found);
            foreach (DxfBlock block in Blocks.Values)
                Check(block.Entities, "block " + block.Name, found);

            messages = found.ToArray();
            foreach (DxfMessage message in messages)
                if (message.Severity == Severity.Error || message.Severity == Severity.Fatal)
                    return false;
            return true;
        }

        private void Check(IList<DxfEntity> entities, string where, List<DxfMessage> found)
        {
            foreach (DxfEntity entity in entities)
            {
                string what = entity.KindName + " in " + where;
                if (Layers.Count > 0 && !Layers.ContainsKey(entity.Layer))
                    found.Add(new DxfMessage(Severity.Warning, what + " is on undeclared layer '" + entity.Layer + "'"));

                DxfInsert insert = entity as DxfInsert;
                if (insert != null && !Blocks.ContainsKey(insert.BlockName))
                    found.Add(new DxfMessage(Severity.Error, what + " refers to missing block '" + insert.BlockName + "'"));
                if (entity.VertexCount >= 0 && entity.VertexCount < 2)
                    found.Add(new DxfMessage(Severity.Warning, what + " has " + entity.VertexCount + " vertices"));
                DxfCircle circle = entity as DxfCircle;
                if (circle != null && !(circle.Radius > 0))
                    found.Add(new DxfMessage(Severity.Warning, what + " has no radius"));
                DxfArc arc = entity as DxfArc;
                if (arc != null && !(arc.Radius > 0))
                    found.Add(new DxfMessage(Severity.Warning, what + " has no radius"));
            }
        }

        public void Dispose()
        {
            ModelLayout.Entities.Clear();
            PaperLayout.Entities.Clear();
            Blocks.Clear();
            Layers.Clear();
            ReadMessages.Clear();
        }
    }

    /// <summary>
    /// An entity's colour as the file gives it: ByLayer, ByBlock, an AutoCAD colour index (1-255) or a true colour.
    /// </summary>
    public struct EntityColor
    {
        private const int ByLayerIndex = 256;
        private const int ByBlockIndex = 0;

        // index 1-255, ByLayerIndex, ByBlockIndex, or -1 for a true colour held in rgb
        private readonly short index;
        private readonly int rgb;

        internal EntityColor(short index, int rgb)
        {
            this.index = index;
            this.rgb = rgb;
        }

        internal static readonly EntityColor ByLayer = new EntityColor(ByLayerIndex, 0);

        internal static EntityColor FromIndex(short index)
        {
            if (index < 0)
                index = (short)-index;
            return new EntityColor(index > ByLayerIndex ? (short)ByLayerIndex : index, 0);
        }

        internal static EntityColor FromRgb(int rgb)
        {
            return new EntityColor(-1, rgb & 0xFFFFFF);
        }

        internal bool IsByLayer { get { return index == ByLayerIndex; } }
        internal bool IsByBlock { get { return index == ByBlockIndex; } }

        /// <summary>The drawn colour; ByLayer and ByBlock are resolved by the caller first.</summary>
        internal ArgbColor ToArgb()
        {
            if (index == -1)
                return new ArgbColor((rgb >> 16) & 0xFF, (rgb >> 8) & 0xFF, rgb & 0xFF);
            return AciColor(index);
        }

        /// <summary>
        /// The AutoCAD colour index: 1-7 red, yellow, green, cyan, blue, magenta, white; 8 and 9 greys; 10-249 run
        /// round the hue circle in steps of 15 degrees, ten shades each (darker down the group, odd ones paler);
        /// 250-255 greys.
        /// </summary>
        internal static ArgbColor AciColor(int i)
        {
            switch (i)
            {
                case 1: return new ArgbColor(255, 0, 0);
                case 2: return new ArgbColor(255, 255, 0);
                case 3: return new ArgbColor(0, 255, 0);
                case 4: return new ArgbColor(0, 255, 255);
                case 5: return new ArgbColor(0, 0, 255);
                case 6: return new ArgbColor(255, 0, 255);
                case 8: return new ArgbColor(128, 128, 128);
                case 9: return new ArgbColor(192, 192, 192);
            }
            if (i >= 10 && i <= 249)
            {
                double hue = ((i - 10) / 10) * 15.0;
                int shade = i % 10;
                double[] values = { 1.0, 1.0, 0.8, 0.8, 0.6, 0.6, 0.5, 0.5, 0.3, 0.3 };
                double value = values[shade];
                double saturation = (shade % 2 == 0) ? 1.0 : 0.5;
                return FromHsv(hue, saturation, value);
            }
            if (i >= 250 && i <= 255)
            {
                int grey = 51 + (i - 250) * 41;
                return new ArgbColor(grey, grey, grey);
            }
            return new ArgbColor(255, 255, 255);
        }

        private static ArgbColor FromHsv(double hue, double s, double v)
        {
            double c = v * s;
            double x = c * (1 - System.Math.Abs((hue / 60.0) % 2 - 1));
            double m = v - c;
            double r, g, b;
            if (hue < 60) { r = c; g = x; b = 0; }
            else if (hue < 120) { r = x; g = c; b = 0; }
            else if (hue < 180) { r = 0; g = c; b = x; }
            else if (hue < 240) { r = 0; g = x; b = c; }
            else if (hue < 300) { r = x; g = 0; b = c; }
            else { r = c; g = 0; b = x; }
            return new ArgbColor((int)System.Math.Round((r + m) * 255), (int)System.Math.Round((g + m) * 255), (int)System.Math.Round((b + m) * 255));
        }

        public override string ToString()
        {
            if (index == ByLayerIndex)
                return "ByLayer";
            if (index == ByBlockIndex)
                return "ByBlock";
            if (index == -1)
                return string.Format("RGB({0}, {1}, {2})", (rgb >> 16) & 0xFF, (rgb >> 8) & 0xFF, rgb & 0xFF);
            return "ColorIndex " + index;
        }
    }
}

// Replaces WW.Drawing.ArgbColor of WoutWare CadLib (not served on NuGet).
// Own code: a 32-bit ARGB colour, made from System.Drawing.Color the way MarkerLib.NET's DXFDWGFilter builds its GraphicsConfig.
namespace WW.Drawing
{
    public struct ArgbColor
    {
        private readonly int argb;

        public ArgbColor(int argb)
        {
            this.argb = argb;
        }

        public ArgbColor(int r, int g, int b)
        {
            argb = unchecked((int)0xFF000000) | ((r & 0xFF) << 16) | ((g & 0xFF) << 8) | (b & 0xFF);
        }

        public int Argb
        {
            get { return argb; }
        }

        public static implicit operator ArgbColor(System.Drawing.Color color)
        {
            return new ArgbColor(color.ToArgb());
        }

        public override string ToString()
        {
            return string.Format("#{0:X8}", argb);
        }
    }
}

/*
 * Mutable float rectangle with Y increasing upward: Height is top minus bottom, so top 5 and
 * bottom 2 give 3.
 */
namespace CalriNo.LECCommonLib
{
    public class LECRectangleF
    {
        public float left;
        public float top;
        public float right;
        public float bottom;

        public LECRectangleF()
        {
            left = 0;
            top = 0;
            right = 0;
            bottom = 0;
        }

        public float Width { get { return right - left; } }
        public float Height { get { return top - bottom; } }

    }
}

/*
 * Declares an internal handler type that receives only the sender, no event arguments.
 */
namespace CalriNo.MarkerLib.NET
{
    internal delegate void ImageChangeEventHandler(object sender);
}

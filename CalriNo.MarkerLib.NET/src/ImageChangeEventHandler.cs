/*
 * Delegate for notifying that an image changed; it carries only the sender.
 */
namespace CalriNo.MarkerLib.NET
{
	internal delegate void ImageChangeEventHandler(object sender);
}

/*
 * This is the project's application class, built on ApplicationBase and adding nothing.
 */
using Microsoft.VisualBasic.ApplicationServices;

namespace melmefen.LaserControl.My
{
    internal class MyApplication : ApplicationBase
    {
    }
}

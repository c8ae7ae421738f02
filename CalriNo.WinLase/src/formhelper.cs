using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalriNo.WinLase
{
	internal sealed class formhelper
	{
    /// <summary>
    /// Make sure the form is visible on screen.
    /// </summary>
    /// <param name="form"></param>
		internal static void MakeFormVisible(Form form)
		{
			if(form == null)
				return;

            if (form.Visible == false)
                return;

			//make sure that both the form visible and show the button
			if(IsFormVisible(form) == false)
      {
        // The quadrant test below reads this new location, not the original one.
        form.SetDesktopLocation(100,100);

        Rectangle prim = Screen.PrimaryScreen.WorkingArea;
        // This is the midpoint of the primary working area; for 0,0 to 1920x1040 it gives x 960
        // and y 520.
        int x = (prim.Right-prim.Left)/2 + prim.Left;
        int y = (prim.Top - prim.Bottom)/2 + prim.Bottom;

        Point screenCenter = new Point(x,y);

        // The form snaps to a corner; a location exactly on either midline matches no branch and
        // stays at (100,100).
        if(form.Location.X < screenCenter.X && form.Location.Y > screenCenter.Y)
          form.SetDesktopLocation(prim.Left, prim.Bottom-form.Height);
        else if(form.Location.X < screenCenter.X && form.Location.Y < screenCenter.Y)
          form.SetDesktopLocation(prim.Left, prim.Top);
        else if(form.Location.X > screenCenter.X && form.Location.Y < screenCenter.Y )
          form.SetDesktopLocation(prim.Right-form.Width, prim.Top);
        else if(form.Location.X > screenCenter.X && form.Location.Y > screenCenter.Y)
          form.SetDesktopLocation(prim.Right-form.Width, prim.Bottom-form.Height);
      }
		}

    /// <summary>
    /// Returns true if all of form is visible on any monitor.
    /// </summary>
    /// <param name="form">Form to check.</param>
    /// <returns></returns>
    internal static Boolean IsFormVisible(Form form)
    {
      if (form == null)
        return false;

      Screen[] screens = Screen.AllScreens;
      foreach (Screen screen in screens)
      {
        // The whole form must fit inside one screen's working area; a form straddling two monitors
        // counts as not visible.
        if ((screen.WorkingArea.Contains(form.Bounds)) == true)
          return (true);
      }

      //Neither monitor was large enough to display form completely
      return (false);
    }

    /// <summary>
    /// Set the Enabled property of a ToolStrip to the state given.
    /// </summary>
    /// <param name="ts"></param>
    /// <param name="state"></param>
    internal static void EnableToolStripItems(ToolStrip ts, bool state)
    {
			// Only top-level items change; drop-down children keep their own state.
			foreach (ToolStripItem tsi in ts.Items)
      {
        tsi.Enabled = state;
      }
    }

  }// formhelper
}

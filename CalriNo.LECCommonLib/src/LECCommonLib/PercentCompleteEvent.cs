/*
 * Progress callback that receives the sender, a percent complete and a message.
 */
using System;

namespace CalriNo.LECCommonLib
{
    public delegate void PercentCompleteEvent(Object sender,
                                              int percentComplete,
                                              string eventMessage);
}

/*
 * Declares the handler signature for advertise events, which takes a sender and an
 * AdvertiseEventArgs.
 */
using System;

namespace CalriNo.LECCommonLib
{
    public delegate void AdvertiseEventHandler(Object sender, AdvertiseEventArgs e);
}

/*
 * Event data with two public flags, Cancel and HookQueryRemove, that a handler can set; the
 * constructor starts both at false.
 */
using System;

namespace USBClassLibrary
{
    

public class USBDeviceEventArgs : EventArgs
{
    // ***************************************************************************
    //  USBDeviceEventArgs class
    //
    // ***************************************************************************
    //
    public bool Cancel;
    public bool HookQueryRemove;

    public USBDeviceEventArgs()
    {
        Cancel = false;
        HookQueryRemove = false;
    }


    // class USBDeviceEventArgs
}

// namespace USBClassLibrary
}

/*
 * Option values for preferences: UpdateOnConnectOption and ConfirmType share the 0, 1, 2 scheme,
 * and XMLDataNode names stored data sections.
 */
using System;
using PolyWorksObmeVo.Logic.Core.UDF;

namespace PolyWorksObmeVo.Logic.IO
{
    public enum UpdateOnConnectOption
    {
        False = 0,
        True = 1,
        Confirm = 2
    }
    public enum ConfirmType
    {
        False = 0,
        True = 1,
        Confirm = 2
    }

    public enum XMLDataNode
    {
        Version,
        Snapshot,
        ProjectData
    }
}

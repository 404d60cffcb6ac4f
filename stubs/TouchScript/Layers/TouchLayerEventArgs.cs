// Stand-in for TouchScript: the arguments of a touch layer's events. The game names it only as a
// type argument (the hotfix delegate registrations).
using System;

namespace TouchScript.Layers
{
    public class TouchLayerEventArgs : EventArgs
    {
    }
}

// Stand-in for TouchScript: the arguments of a gesture's state change event. The game names it
// only as a type argument (the hotfix delegate registrations).
using System;

namespace TouchScript.Gestures
{
    public class GestureStateChangeEventArgs : EventArgs
    {
    }
}

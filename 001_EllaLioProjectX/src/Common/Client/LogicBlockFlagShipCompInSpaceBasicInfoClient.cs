/*
 * Serializable client-side subclass adding nothing to its base class beyond an empty public
 * constructor.
 */
using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Common.Client
{
    [Serializable]
    public class LogicBlockFlagShipCompInSpaceBasicInfoClient : LogicBlockFlagShipCompInSpaceBasicInfoBase
    {
        public LogicBlockFlagShipCompInSpaceBasicInfoClient()
        {
        }
    }
}

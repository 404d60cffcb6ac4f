using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// A parameter of a tactical equipment, read by its place in the list.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = @"ShipTacticalEquipInfoParams")]
    [Serializable]
    public class ShipTacticalEquipInfoParams
    {
        private float _Value;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"Value", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
    }
}

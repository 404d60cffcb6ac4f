/*
 * Names seventeen super equip function kinds, numbered 1 to 17, as a protobuf-net contract; the
 * binary encoding carries these numbers, not the names. Each ProtoEnum attribute repeats its
 * member's name and number. Keeping the attribute and the C# constant equal is what lets both ends
 * map the same number to the same member.
 */
namespace EllaLio.ConfigData
{
    [global::ProtoBuf.ProtoContract(Name = @"SuperEquipFunctionType")]
    public enum SuperEquipFunctionType
    {
            
        /// <summary>
        /// No member is 0, so default(SuperEquipFunctionType), as in an unset field or a fresh
        /// array element, holds 0 and matches none of the named kinds. A switch over this type
        /// reaches its default branch for that value.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SuperEquipFunctionType_AttachBuf2Self", Value = 1)]
        SuperEquipFunctionType_AttachBuf2Self = 1,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SuperEquipFunctionType_AttachBuf2Enemy", Value = 2)]
        SuperEquipFunctionType_AttachBuf2Enemy = 2,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SuperEquipFunctionType_AoeAndAttachBuf", Value = 3)]
        SuperEquipFunctionType_AoeAndAttachBuf = 3,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SuperEquipFunctionType_AddEnergyAndAttachBuf", Value = 4)]
        SuperEquipFunctionType_AddEnergyAndAttachBuf = 4,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SuperEquipFunctionType_AddShieldAndAttachBuf", Value = 5)]
        SuperEquipFunctionType_AddShieldAndAttachBuf = 5,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SuperEquipFunctionType_BlinkAndAttachBuf2Self", Value = 6)]
        SuperEquipFunctionType_BlinkAndAttachBuf2Self = 6,
            
        /// <summary>
        /// The ProtoEnum Name string matches the member name exactly. Renaming one without the
        /// other makes the schema name and the C# name differ, while the encoded value 7 still
        /// decodes to the same member.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SuperEquipFunctionType_ShipShield2ShieldExAndAttachBuff2Self", Value = 7)]
        SuperEquipFunctionType_ShipShield2ShieldExAndAttachBuff2Self = 7,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SuperEquipFunctionType_ClearCDAndAttachBuff2Self", Value = 8)]
        SuperEquipFunctionType_ClearCDAndAttachBuff2Self = 8,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SuperEquipFunctionType_ChannelMakeDamageAndAttachBuff", Value = 9)]
        SuperEquipFunctionType_ChannelMakeDamageAndAttachBuff = 9,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SuperEquipFunctionType_PeriodicDamageAndRecovrgyEnergy", Value = 10)]
        SuperEquipFunctionType_PeriodicDamageAndRecovrgyEnergy = 10,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SuperEquipFunctionType_BlinkAndAoeAttachBuf2Target", Value = 11)]
        SuperEquipFunctionType_BlinkAndAoeAttachBuf2Target = 11,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SuperEquipFunctionType_DamageRebound", Value = 12)]
        SuperEquipFunctionType_DamageRebound = 12,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SuperEquipFunctionType_TranslateEnergyFromDamageOfTarget", Value = 13)]
        SuperEquipFunctionType_TranslateEnergyFromDamageOfTarget = 13,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SuperEquipFunctionType_AddShieldWhenEnergyCosting", Value = 14)]
        SuperEquipFunctionType_AddShieldWhenEnergyCosting = 14,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SuperEquipFunctionType_AddExtraShieldByCurrEnergy", Value = 15)]
        SuperEquipFunctionType_AddExtraShieldByCurrEnergy = 15,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SuperEquipFunctionType_AntiJumpingForceShield", Value = 16)]
        SuperEquipFunctionType_AntiJumpingForceShield = 16,
            
        /// <summary>
        /// This is the highest value. A new kind would take 18, because giving an existing number a
        /// new meaning would make data already encoded with it decode as the new kind.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SuperEquipFunctionType_TransformToTeleportTunnel", Value = 17)]
        SuperEquipFunctionType_TransformToTeleportTunnel = 17
    }

}

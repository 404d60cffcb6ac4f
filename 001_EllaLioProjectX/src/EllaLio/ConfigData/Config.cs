/*
 * Declares the numeric codes that configuration data and the rest of the program share for zodiac
 * signs, costs, currencies, parameters, development trees, device ratings, drones, scene placement
 * and equipment. Each enum carries protobuf-net attributes: a value travels as its number, and the
 * ProtoContract and ProtoEnum names label the type and its members in the protobuf schema. Every
 * attributed member's ProtoEnum Value equals its C# value. The members without attributes are
 * either zero-valued placeholders or second names for numbers already taken. Several enums end in
 * a Max member one past their last real value, which marks the top of their valid range.
 */
using ProtoBuf;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// Signs run 1 to 12 with no zero member. So default(ConstellationType), an unset field or a
    /// fresh array element holds 0, which names no sign and is not Aries.
    /// </summary>
    [ProtoContract(Name=@"ConstellationType")]
    public enum ConstellationType
    {
        
        [ProtoEnum(Name=@"ConstellationType_Aries", Value=1)]
        ConstellationType_Aries = 1,
        [ProtoEnum(Name=@"ConstellationType_Taurus", Value=2)]
        ConstellationType_Taurus = 2,
        [ProtoEnum(Name=@"ConstellationType_Gemini", Value=3)]
        ConstellationType_Gemini = 3,
        [ProtoEnum(Name=@"ConstellationType_Cancer", Value=4)]
        ConstellationType_Cancer = 4,
        [ProtoEnum(Name=@"ConstellationType_Leo", Value=5)]
        ConstellationType_Leo = 5,
        [ProtoEnum(Name=@"ConstellationType_Virgo", Value=6)]
        ConstellationType_Virgo = 6,
        [ProtoEnum(Name=@"ConstellationType_Libra", Value=7)]
        ConstellationType_Libra = 7,
        [ProtoEnum(Name=@"ConstellationType_Scorpio", Value=8)]
        ConstellationType_Scorpio = 8,
        [ProtoEnum(Name=@"ConstellationType_Sagittarius", Value=9)]
        ConstellationType_Sagittarius = 9,
        [ProtoEnum(Name=@"ConstellationType_Capricorn", Value=10)]
        ConstellationType_Capricorn = 10,
        [ProtoEnum(Name=@"ConstellationType_Aquarius", Value=11)]
        ConstellationType_Aquarius = 11,
        [ProtoEnum(Name=@"ConstellationType_Pisces", Value=12)]
        ConstellationType_Pisces = 12
    }
    
    /// <summary>
    /// Two kinds of cost, numbered 1 and 2. As in the other enums that start at 1, a default value
    /// of 0 is neither currency nor item.
    /// </summary>
    [ProtoContract(Name=@"CostType")]
    public enum CostType
    {
        
        [ProtoEnum(Name=@"CostType_Currency", Value=1)]
        CostType_Currency = 1,
        [ProtoEnum(Name=@"CostType_Item", Value=2)]
        CostType_Item = 2
    }
    
    /// <summary>
    /// Box kinds run 1 to 4 with no zero member, so a zero-initialised value matches no kind.
    /// </summary>
    [ProtoContract(Name=@"CrackBoxType")]
    public enum CrackBoxType
    {
        
        [ProtoEnum(Name=@"CrackBoxType_Common", Value=1)]
        CrackBoxType_Common = 1,
        [ProtoEnum(Name=@"CrackBoxType_Mineral", Value=2)]
        CrackBoxType_Mineral = 2,
        [ProtoEnum(Name=@"CrackBoxType_Chip", Value=3)]
        CrackBoxType_Chip = 3,
        [ProtoEnum(Name=@"CrackBoxType_NpcCaptainFeats", Value=4)]
        CrackBoxType_NpcCaptainFeats = 4
    }
    
    /// <summary>
    /// Real currencies are numbered 1 to 12, with Max at 13 and the unattributed Invalid at 0, so a
    /// real currency v satisfies Invalid &lt; v &lt; Max. The names at the end reuse numbers
    /// already taken and add no new values: casting 4 back yields a value equal to both
    /// CreditCurrency_One and CreditCurrency_Neutral.
    /// </summary>
    [ProtoContract(Name=@"CurrencyType")]
    public enum CurrencyType
    {
        
        [ProtoEnum(Name=@"CurrencyType_BindMoney", Value=1)]
        CurrencyType_BindMoney = 1,
        [ProtoEnum(Name=@"CurrencyType_TradeMoney", Value=2)]
        CurrencyType_TradeMoney = 2,
        [ProtoEnum(Name=@"CurrencyType_RealMoney", Value=3)]
        CurrencyType_RealMoney = 3,
        [ProtoEnum(Name=@"CurrencyType_CreditCurrency_One", Value=4)]
        CurrencyType_CreditCurrency_One = 4,
        [ProtoEnum(Name=@"CurrencyType_CreditCurrency_ECD", Value=5)]
        CurrencyType_CreditCurrency_ECD = 5,
        [ProtoEnum(Name=@"CurrencyType_CreditCurrency_NEF", Value=6)]
        CurrencyType_CreditCurrency_NEF = 6,
        [ProtoEnum(Name=@"CurrencyType_CreditCurrency_RS", Value=7)]
        CurrencyType_CreditCurrency_RS = 7,
        [ProtoEnum(Name=@"CurrencyType_CreditCurrency_OE", Value=8)]
        CurrencyType_CreditCurrency_OE = 8,
        [ProtoEnum(Name=@"CurrencyType_CreditCurrency_USG", Value=9)]
        CurrencyType_CreditCurrency_USG = 9,
        [ProtoEnum(Name=@"CurrencyType_CreditCurrency_CIV", Value=10)]
        CurrencyType_CreditCurrency_CIV = 10,
        [ProtoEnum(Name=@"CurrencyType_PanGala", Value=11)]
        CurrencyType_PanGala = 11,
        [ProtoEnum(Name=@"CurrencyType_GuildGala", Value=12)]
        CurrencyType_GuildGala = 12,
        [ProtoEnum(Name=@"CurrencyType_Max", Value=13)]
        CurrencyType_Max = 13,

        // No value: 0, which no member above takes.
        CurrencyType_Invalid = 0,

        // Other names callers use. Neutral and ECD_Originium are the exclusive bounds of the faction
        // credit currencies (ECD .. CIV): the battle credit below them belongs to no faction, the
        // galas above them are no credit. A trade shop pays for what it buys back in trade money.
        CurrencyType_CreditCurrency_Neutral = CurrencyType_CreditCurrency_One,
        /// <summary>
        /// With exclusive bounds 4 and 11, a faction check passes 5 through 10, which is ECD, NEF,
        /// RS, OE, USG and CIV, six currencies. Because two names share 4, 11 and 2, Enum.ToString
        /// or Enum.GetName on those values is not guaranteed to return a particular one of the two
        /// names.
        /// </summary>
        CurrencyType_CreditCurrency_ECD_Originium = CurrencyType_PanGala,
        /// <summary>
        /// TradeSellItem equals 2, so a switch over CurrencyType cannot give it and TradeMoney
        /// separate case labels; the compiler rejects the duplicate constant.
        /// </summary>
        CurrencyType_TradeSellItem = CurrencyType_TradeMoney,
    }
    
    /// <summary>
    /// Real parameters sit strictly between Invalid 0 and Max 5, four in all. A zero, as from
    /// default, reads as Invalid. The fourth one's name marks its amount as a percentage, where the
    /// first three are counts.
    /// </summary>
    [ProtoContract(Name=@"CustomizedParameter")]
    public enum CustomizedParameter
    {
        
        [ProtoEnum(Name=@"CustomizedParameter_Invalid", Value=0)]
        CustomizedParameter_Invalid = 0,
        [ProtoEnum(Name=@"CustomizedParameter_ExtraDailyWormholePlayCount", Value=1)]
        CustomizedParameter_ExtraDailyWormholePlayCount = 1,
        [ProtoEnum(Name=@"CustomizedParameter_ExtraDailyShipSalvageCount", Value=2)]
        CustomizedParameter_ExtraDailyShipSalvageCount = 2,
        [ProtoEnum(Name=@"CustomizedParameter_ExtraAuctionSlotCount", Value=3)]
        CustomizedParameter_ExtraAuctionSlotCount = 3,
        [ProtoEnum(Name=@"CustomizedParameter_ExtraTechUpgradeSpeedupPercentage", Value=4)]
        CustomizedParameter_ExtraTechUpgradeSpeedupPercentage = 4,
        [ProtoEnum(Name=@"CustomizedParameter_Max", Value=5)]
        CustomizedParameter_Max = 5
    }
    
    /// <summary>
    /// Indexes count from 0, so Invalid takes -1 instead, and default(DevelopmentNodeIndex) is
    /// Project, not Invalid. A slot index v is in range when 0 &lt;= v &lt; Max, which gives three
    /// slots: Project 0, Secondary 1 and Tertiary 2.
    /// </summary>
    [ProtoContract(Name=@"DevelopmentNodeIndex")]
    public enum DevelopmentNodeIndex
    {
        
        /// <summary>
        /// On the protobuf wire an enum field holding -1 is written as a negative int32 varint.
        /// That takes ten bytes, where the values 0 to 2 take one byte each.
        /// </summary>
        [ProtoEnum(Name=@"DevelopmentNodeIndex_Invalid", Value=-1)]
        DevelopmentNodeIndex_Invalid = -1,
        [ProtoEnum(Name=@"DevelopmentNodeIndex_Project", Value=0)]
        DevelopmentNodeIndex_Project = 0,
        [ProtoEnum(Name=@"DevelopmentNodeIndex_Secondary", Value=1)]
        DevelopmentNodeIndex_Secondary = 1,
        [ProtoEnum(Name=@"DevelopmentNodeIndex_Tertiary", Value=2)]
        DevelopmentNodeIndex_Tertiary = 2,
        [ProtoEnum(Name=@"DevelopmentNodeIndex_Max", Value=3)]
        DevelopmentNodeIndex_Max = 3
    }
    
    /// <summary>
    /// One enum spans several runs of names. Ship, Weapon, Device, Ammo, Component and Chip are 1
    /// to 6. Frigate to BattleShip are 7 to 11. N, S, M and L are 12 to 15. Attack, Defence,
    /// Electron and Drive are 16 to 19. The six names matching DevelopmentType are 20 to 25.
    /// Invalid is 0 and Max is 26.
    /// </summary>
    [ProtoContract(Name=@"DevelopmentNodeType")]
    public enum DevelopmentNodeType
    {
        
        [ProtoEnum(Name=@"DevelopmentNodeType_Invalid", Value=0)]
        DevelopmentNodeType_Invalid = 0,
        [ProtoEnum(Name=@"DevelopmentNodeType_Ship", Value=1)]
        DevelopmentNodeType_Ship = 1,
        [ProtoEnum(Name=@"DevelopmentNodeType_Weapon", Value=2)]
        DevelopmentNodeType_Weapon = 2,
        [ProtoEnum(Name=@"DevelopmentNodeType_Device", Value=3)]
        DevelopmentNodeType_Device = 3,
        [ProtoEnum(Name=@"DevelopmentNodeType_Ammo", Value=4)]
        DevelopmentNodeType_Ammo = 4,
        [ProtoEnum(Name=@"DevelopmentNodeType_Component", Value=5)]
        DevelopmentNodeType_Component = 5,
        [ProtoEnum(Name=@"DevelopmentNodeType_Chip", Value=6)]
        DevelopmentNodeType_Chip = 6,
        [ProtoEnum(Name=@"DevelopmentNodeType_Frigate", Value=7)]
        DevelopmentNodeType_Frigate = 7,
        [ProtoEnum(Name=@"DevelopmentNodeType_Destroyer", Value=8)]
        DevelopmentNodeType_Destroyer = 8,
        [ProtoEnum(Name=@"DevelopmentNodeType_Cruiser", Value=9)]
        DevelopmentNodeType_Cruiser = 9,
        [ProtoEnum(Name=@"DevelopmentNodeType_BattleCruiser", Value=10)]
        DevelopmentNodeType_BattleCruiser = 10,
        [ProtoEnum(Name=@"DevelopmentNodeType_BattleShip", Value=11)]
        DevelopmentNodeType_BattleShip = 11,
        [ProtoEnum(Name=@"DevelopmentNodeType_N", Value=12)]
        DevelopmentNodeType_N = 12,
        [ProtoEnum(Name=@"DevelopmentNodeType_S", Value=13)]
        DevelopmentNodeType_S = 13,
        [ProtoEnum(Name=@"DevelopmentNodeType_M", Value=14)]
        DevelopmentNodeType_M = 14,
        [ProtoEnum(Name=@"DevelopmentNodeType_L", Value=15)]
        DevelopmentNodeType_L = 15,
        [ProtoEnum(Name=@"DevelopmentNodeType_Attack", Value=16)]
        DevelopmentNodeType_Attack = 16,
        [ProtoEnum(Name=@"DevelopmentNodeType_Defence", Value=17)]
        DevelopmentNodeType_Defence = 17,
        [ProtoEnum(Name=@"DevelopmentNodeType_Electron", Value=18)]
        DevelopmentNodeType_Electron = 18,
        [ProtoEnum(Name=@"DevelopmentNodeType_Drive", Value=19)]
        DevelopmentNodeType_Drive = 19,
        /// <summary>
        /// Each of these six equals the DevelopmentType of matching name plus 19: Rapid 1 gives
        /// RapidPrototype 20, Spiral 3 gives 22, and 4GL 6 gives 25. The relation holds only while
        /// both enums keep the same order and numbering.
        /// </summary>
        [ProtoEnum(Name=@"DevelopmentNodeType_RapidPrototype", Value=20)]
        DevelopmentNodeType_RapidPrototype = 20,
        [ProtoEnum(Name=@"DevelopmentNodeType_Stagewise", Value=21)]
        DevelopmentNodeType_Stagewise = 21,
        [ProtoEnum(Name=@"DevelopmentNodeType_Spiral", Value=22)]
        DevelopmentNodeType_Spiral = 22,
        [ProtoEnum(Name=@"DevelopmentNodeType_Fountain", Value=23)]
        DevelopmentNodeType_Fountain = 23,
        [ProtoEnum(Name=@"DevelopmentNodeType_Evolutionary", Value=24)]
        DevelopmentNodeType_Evolutionary = 24,
        [ProtoEnum(Name=@"DevelopmentNodeType_4GL", Value=25)]
        DevelopmentNodeType_4GL = 25,
        [ProtoEnum(Name=@"DevelopmentNodeType_Max", Value=26)]
        DevelopmentNodeType_Max = 26
    }
    
    /// <summary>
    /// Modes run 1 to 6 with Max at 7 and no zero member. A default value of 0 is therefore no
    /// mode, and Max minus 1 gives the count of real modes, six.
    /// </summary>
    [ProtoContract(Name=@"DevelopmentType")]
    public enum DevelopmentType
    {
        
        [ProtoEnum(Name=@"DevelopmentType_Rapid", Value=1)]
        DevelopmentType_Rapid = 1,
        [ProtoEnum(Name=@"DevelopmentType_Stagewise", Value=2)]
        DevelopmentType_Stagewise = 2,
        [ProtoEnum(Name=@"DevelopmentType_Spiral", Value=3)]
        DevelopmentType_Spiral = 3,
        [ProtoEnum(Name=@"DevelopmentType_Fountain", Value=4)]
        DevelopmentType_Fountain = 4,
        [ProtoEnum(Name=@"DevelopmentType_Evolutionary", Value=5)]
        DevelopmentType_Evolutionary = 5,
        [ProtoEnum(Name=@"DevelopmentType_4GL", Value=6)]
        DevelopmentType_4GL = 6,
        [ProtoEnum(Name=@"DevelopmentType_Max", Value=7)]
        DevelopmentType_Max = 7
    }
    
    /// <summary>
    /// Levels rise with their number, so comparing two ratings with &lt; or &gt;= orders them from
    /// UnSupported 0 through Low, Medium and High to Perfect 4. A default or unset value lands on
    /// UnSupported.
    /// </summary>
    [ProtoContract(Name=@"DeviceRatingLevel")]
    public enum DeviceRatingLevel
    {
        
        [ProtoEnum(Name=@"DeviceRatingLevel_UnSupported", Value=0)]
        DeviceRatingLevel_UnSupported = 0,
        [ProtoEnum(Name=@"DeviceRatingLevel_Low", Value=1)]
        DeviceRatingLevel_Low = 1,
        [ProtoEnum(Name=@"DeviceRatingLevel_Medium", Value=2)]
        DeviceRatingLevel_Medium = 2,
        [ProtoEnum(Name=@"DeviceRatingLevel_High", Value=3)]
        DeviceRatingLevel_High = 3,
        [ProtoEnum(Name=@"DeviceRatingLevel_Perfect", Value=4)]
        DeviceRatingLevel_Perfect = 4
    }
    
    /// <summary>
    /// Three drone kinds, numbered 1 to 3. There is no zero member, so a default value matches none
    /// of them.
    /// </summary>
    [ProtoContract(Name=@"DroneType")]
    public enum DroneType
    {
        
        [ProtoEnum(Name=@"DroneType_Attacker", Value=1)]
        DroneType_Attacker = 1,
        [ProtoEnum(Name=@"DroneType_Defender", Value=2)]
        DroneType_Defender = 2,
        [ProtoEnum(Name=@"DroneType_Sniper", Value=3)]
        DroneType_Sniper = 3
    }
    
    /// <summary>
    /// Random takes 1 and the named placements follow at 2 to 8. With no zero member, a default
    /// value is neither Random nor a placement.
    /// </summary>
    [ProtoContract(Name=@"DynamicSceneLocationType")]
    public enum DynamicSceneLocationType
    {
        
        [ProtoEnum(Name=@"DynamicSceneLocationType_Random", Value=1)]
        DynamicSceneLocationType_Random = 1,
        [ProtoEnum(Name=@"DynamicSceneLocationType_CloseToSun", Value=2)]
        DynamicSceneLocationType_CloseToSun = 2,
        [ProtoEnum(Name=@"DynamicSceneLocationType_NearSun", Value=3)]
        DynamicSceneLocationType_NearSun = 3,
        [ProtoEnum(Name=@"DynamicSceneLocationType_EearthLike", Value=4)]
        DynamicSceneLocationType_EearthLike = 4,
        [ProtoEnum(Name=@"DynamicSceneLocationType_Gaint", Value=5)]
        DynamicSceneLocationType_Gaint = 5,
        [ProtoEnum(Name=@"DynamicSceneLocationType_AsteroidBelt", Value=6)]
        DynamicSceneLocationType_AsteroidBelt = 6,
        [ProtoEnum(Name=@"DynamicSceneLocationType_FarSun", Value=7)]
        DynamicSceneLocationType_FarSun = 7,
        [ProtoEnum(Name=@"DynamicSceneLocationType_Outer", Value=8)]
        DynamicSceneLocationType_Outer = 8
    }
    
    /// <summary>
    /// None at 0 is the default. After the plain CloseTo 1 and Near 2, each gets sun, dawn and
    /// shadow side variants in that order: the CloseTo sides are 3 to 5 and the Near sides 6 to 8.
    /// So a Near side value is its CloseTo counterpart plus 3, for example CloseToDawnSide 4 and
    /// NearDawnSide 7. NearMoon at 9 has no side variants.
    /// </summary>
    [ProtoContract(Name=@"DynamicSceneNearCelestialType")]
    public enum DynamicSceneNearCelestialType
    {
        
        [ProtoEnum(Name=@"DynamicSceneNearCelestialType_None", Value=0)]
        DynamicSceneNearCelestialType_None = 0,
        [ProtoEnum(Name=@"DynamicSceneNearCelestialType_CloseTo", Value=1)]
        DynamicSceneNearCelestialType_CloseTo = 1,
        [ProtoEnum(Name=@"DynamicSceneNearCelestialType_Near", Value=2)]
        DynamicSceneNearCelestialType_Near = 2,
        [ProtoEnum(Name=@"DynamicSceneNearCelestialType_CloseToSunSide", Value=3)]
        DynamicSceneNearCelestialType_CloseToSunSide = 3,
        [ProtoEnum(Name=@"DynamicSceneNearCelestialType_CloseToDawnSide", Value=4)]
        DynamicSceneNearCelestialType_CloseToDawnSide = 4,
        [ProtoEnum(Name=@"DynamicSceneNearCelestialType_CloseToShadowSide", Value=5)]
        DynamicSceneNearCelestialType_CloseToShadowSide = 5,
        [ProtoEnum(Name=@"DynamicSceneNearCelestialType_NearSunSide", Value=6)]
        DynamicSceneNearCelestialType_NearSunSide = 6,
        [ProtoEnum(Name=@"DynamicSceneNearCelestialType_NearDawnSide", Value=7)]
        DynamicSceneNearCelestialType_NearDawnSide = 7,
        [ProtoEnum(Name=@"DynamicSceneNearCelestialType_NearShadowSide", Value=8)]
        DynamicSceneNearCelestialType_NearShadowSide = 8,
        [ProtoEnum(Name=@"DynamicSceneNearCelestialType_NearMoon", Value=9)]
        DynamicSceneNearCelestialType_NearMoon = 9
    }
    
    /// <summary>
    /// Categories fall into two runs split by Separator 20: 1 to 9 below it and 21 to 25 above it,
    /// with 10 to 19 unused. One comparison against Separator tells the runs apart. For example,
    /// ShieldEnhancer 24 is above it and SelfRecover 4 is below it. There is no zero member.
    /// </summary>
    [ProtoContract(Name=@"EquipCategory")]
    public enum EquipCategory
    {
        
        [ProtoEnum(Name=@"EquipCategory_SelfEnhancer", Value=1)]
        EquipCategory_SelfEnhancer = 1,
        [ProtoEnum(Name=@"EquipCategory_RemoteEnhancer", Value=2)]
        EquipCategory_RemoteEnhancer = 2,
        [ProtoEnum(Name=@"EquipCategory_RangeEnhancer", Value=3)]
        EquipCategory_RangeEnhancer = 3,
        [ProtoEnum(Name=@"EquipCategory_SelfRecover", Value=4)]
        EquipCategory_SelfRecover = 4,
        [ProtoEnum(Name=@"EquipCategory_RemoteRecover", Value=5)]
        EquipCategory_RemoteRecover = 5,
        [ProtoEnum(Name=@"EquipCategory_RangeRecover", Value=6)]
        EquipCategory_RangeRecover = 6,
        [ProtoEnum(Name=@"EquipCategory_RemoteDisturber", Value=7)]
        EquipCategory_RemoteDisturber = 7,
        [ProtoEnum(Name=@"EquipCategory_RangeDisturber", Value=8)]
        EquipCategory_RangeDisturber = 8,
        [ProtoEnum(Name=@"EquipCategory_TacticalEquipment", Value=9)]
        EquipCategory_TacticalEquipment = 9,
        /// <summary>
        /// Separator and Max are markers, not categories. A range test for the upper run must use
        /// strict comparisons at both ends, 20 &lt; v &lt; 26, so that neither marker counts as a
        /// category.
        /// </summary>
        [ProtoEnum(Name=@"EquipCategory_Separator", Value=20)]
        EquipCategory_Separator = 20,
        [ProtoEnum(Name=@"EquipCategory_DamageEnhancer", Value=21)]
        EquipCategory_DamageEnhancer = 21,
        [ProtoEnum(Name=@"EquipCategory_ShootRangeEnhancer", Value=22)]
        EquipCategory_ShootRangeEnhancer = 22,
        [ProtoEnum(Name=@"EquipCategory_ElectronicEnhancer", Value=23)]
        EquipCategory_ElectronicEnhancer = 23,
        [ProtoEnum(Name=@"EquipCategory_ShieldEnhancer", Value=24)]
        EquipCategory_ShieldEnhancer = 24,
        [ProtoEnum(Name=@"EquipCategory_DrivingEnhancer", Value=25)]
        EquipCategory_DrivingEnhancer = 25,
        [ProtoEnum(Name=@"EquipCategory_Max", Value=26)]
        EquipCategory_Max = 26,

        // Other names callers use for the members above.
        EquipCategory_LimitTypeSplitLine = EquipCategory_Separator,
    }
    
    /// <summary>
    /// Functions run 1 to 16 with Max at 17. The NONE member at the end takes 0, so an unset or
    /// default value reads as NONE rather than as Passive 1. A real function v satisfies NONE &lt;
    /// v &lt; Max.
    /// </summary>
    [ProtoContract(Name=@"EquipFunctionType")]
    public enum EquipFunctionType
    {
        
        [ProtoEnum(Name=@"EquipFunctionType_Passive", Value=1)]
        EquipFunctionType_Passive = 1,
        [ProtoEnum(Name=@"EquipFunctionType_AttachBuf2Self", Value=2)]
        EquipFunctionType_AttachBuf2Self = 2,
        [ProtoEnum(Name=@"EquipFunctionType_AttachBuf2EnemyTarget", Value=3)]
        EquipFunctionType_AttachBuf2EnemyTarget = 3,
        [ProtoEnum(Name=@"EquipFunctionType_AttachBuf2NoenemyTarget", Value=4)]
        EquipFunctionType_AttachBuf2NoenemyTarget = 4,
        [ProtoEnum(Name=@"EquipFunctionType_AttachBuf2TeamMamber", Value=5)]
        EquipFunctionType_AttachBuf2TeamMamber = 5,
        [ProtoEnum(Name=@"EquipFunctionType_Blink", Value=6)]
        EquipFunctionType_Blink = 6,
        [ProtoEnum(Name=@"EquipFunctionType_ClearCD4HightSlot", Value=7)]
        EquipFunctionType_ClearCD4HightSlot = 7,
        [ProtoEnum(Name=@"EquipFunctionType_StartAllWeaponEquipGroupCD", Value=8)]
        EquipFunctionType_StartAllWeaponEquipGroupCD = 8,
        [ProtoEnum(Name=@"EquipFunctionType_Bomb", Value=9)]
        EquipFunctionType_Bomb = 9,
        [ProtoEnum(Name=@"EquipFunctionType_EMP4Shield", Value=10)]
        EquipFunctionType_EMP4Shield = 10,
        [ProtoEnum(Name=@"EquipFunctionType_AttachBuf2EnemyListAround", Value=11)]
        EquipFunctionType_AttachBuf2EnemyListAround = 11,
        [ProtoEnum(Name=@"EquipFunctionType_AttachBuf2AroundFriend", Value=12)]
        EquipFunctionType_AttachBuf2AroundFriend = 12,
        [ProtoEnum(Name=@"EquipFunctionType_AttachBuf2Around", Value=13)]
        EquipFunctionType_AttachBuf2Around = 13,
        [ProtoEnum(Name=@"EquipFunctionType_EMP4Energy", Value=14)]
        EquipFunctionType_EMP4Energy = 14,
        [ProtoEnum(Name=@"EquipFunctionType_Invisibility", Value=15)]
        EquipFunctionType_Invisibility = 15,
        [ProtoEnum(Name=@"EquipFunctionType_AttachBuf2EnemyListAroundAndClearInvisible", Value=16)]
        EquipFunctionType_AttachBuf2EnemyListAroundAndClearInvisible = 16,
        [ProtoEnum(Name=@"EquipFunctionType_Max", Value=17)]
        EquipFunctionType_Max = 17,

        // No value: 0, which no member above takes.
        EquipFunctionType_NONE = 0,
    }
}

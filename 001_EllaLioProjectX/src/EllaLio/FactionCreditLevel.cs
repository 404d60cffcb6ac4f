/*
 * Ranks a faction standing on an eleven-step scale, from N5 = 1 through Neutral = 6 to P5 = 11, so
 * a greater number means a better standing and levels compare as ints. No member is 0, so
 * default(FactionCreditLevel) names no level.
 */
using UnityEngine;



using ProtoBuf;

namespace EllaLio
{
	namespace ConfigData
	{

		[ProtoBuf.ProtoContract(Name = "FactionCreditLevel")] 
		public enum FactionCreditLevel : int
		{
			[ProtoBuf.ProtoEnum(Name = "FactionCreditLevel_N5", Value = 1)]
			FactionCreditLevel_N5 = 1, 
			[ProtoBuf.ProtoEnum(Name = "FactionCreditLevel_N4", Value = 2)]
			FactionCreditLevel_N4 = 2, 
			[ProtoBuf.ProtoEnum(Name = "FactionCreditLevel_N3", Value = 3)]
			FactionCreditLevel_N3 = 3, 
			[ProtoBuf.ProtoEnum(Name = "FactionCreditLevel_N2", Value = 4)]
			FactionCreditLevel_N2 = 4, 
			[ProtoBuf.ProtoEnum(Name = "FactionCreditLevel_N1", Value = 5)]
			FactionCreditLevel_N1 = 5, 
			[ProtoBuf.ProtoEnum(Name = "FactionCreditLevel_Neutral", Value = 6)]
			FactionCreditLevel_Neutral = 6, 
			[ProtoBuf.ProtoEnum(Name = "FactionCreditLevel_P1", Value = 7)]
			FactionCreditLevel_P1 = 7, 
			[ProtoBuf.ProtoEnum(Name = "FactionCreditLevel_P2", Value = 8)]
			FactionCreditLevel_P2 = 8, 
			[ProtoBuf.ProtoEnum(Name = "FactionCreditLevel_P3", Value = 9)]
			FactionCreditLevel_P3 = 9, 
			[ProtoBuf.ProtoEnum(Name = "FactionCreditLevel_P4", Value = 10)]
			FactionCreditLevel_P4 = 10, 
			[ProtoBuf.ProtoEnum(Name = "FactionCreditLevel_P5", Value = 11)]
			FactionCreditLevel_P5 = 11, 

			// The bounds the IFF check compares with: from P1 up a faction is friendly, from N1
			// down hostile; only Neutral is neither.
			Friend = FactionCreditLevel_P1,
			/// <summary>
			/// Worked check: P3 is 9, and 9 &gt;= Friend (7), so it is friendly. N2 is 4, and 4
			/// &lt;= Hate (5), so it is hostile. Neutral, 6, passes neither. The two aliases have
			/// no ProtoEnum attribute and share numbers with P1 and N1, so ToString on 7 or 5 may
			/// return either name.
			/// </summary>
			Hate = FactionCreditLevel_N1,
		}
	}
}

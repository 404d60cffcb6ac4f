/*
 * Declares the static delegate slots of an unsafe partial class in ILRuntime's generated-binding
 * namespace. It has sixty-two slots of ILRuntime's CLR redirection delegate type, named redirect0
 * to redirect61, and one slot of its array-instance creation delegate type. Nothing in these
 * declarations assigns them, so each starts out null, as any static reference field does, and
 * stays null until some code writes it. Because the fields are static, every use of the class
 * shares a single copy of each slot.
 */
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime;
using ILRuntime.CLR.Utils;
using System.Runtime.CompilerServices;
namespace ILRuntime.Runtime.Generated
{
	unsafe partial class wxb_RefType_Binding
	{
		/// <summary>
		/// Slots are numbered from 0 with no gaps. The number is the only thing that tells one slot
		/// from another here, so which member a slot serves cannot be read from these declarations
		/// alone. The fields are private, so only code inside this class, in any of its partial
		/// declarations, can read or write them.
		/// </summary>
		private static Enviorment.CLRRedirectionDelegate redirect0;
		private static Enviorment.CLRRedirectionDelegate redirect1;
		private static Enviorment.CLRRedirectionDelegate redirect2;
		private static Enviorment.CLRRedirectionDelegate redirect3;
		private static Enviorment.CLRRedirectionDelegate redirect4;
		private static Enviorment.CLRRedirectionDelegate redirect5;
		private static Enviorment.CLRRedirectionDelegate redirect6;
		private static Enviorment.CLRRedirectionDelegate redirect7;
		private static Enviorment.CLRRedirectionDelegate redirect8;
		private static Enviorment.CLRRedirectionDelegate redirect9;
		private static Enviorment.CLRRedirectionDelegate redirect10;
		private static Enviorment.CLRRedirectionDelegate redirect11;
		private static Enviorment.CLRRedirectionDelegate redirect12;
		private static Enviorment.CLRRedirectionDelegate redirect13;
		private static Enviorment.CLRRedirectionDelegate redirect14;
		private static Enviorment.CLRRedirectionDelegate redirect15;
		private static Enviorment.CLRRedirectionDelegate redirect16;
		private static Enviorment.CLRRedirectionDelegate redirect17;
		private static Enviorment.CLRRedirectionDelegate redirect18;
		private static Enviorment.CLRRedirectionDelegate redirect19;
		private static Enviorment.CLRRedirectionDelegate redirect20;
		private static Enviorment.CLRRedirectionDelegate redirect21;
		private static Enviorment.CLRRedirectionDelegate redirect22;
		private static Enviorment.CLRRedirectionDelegate redirect23;
		private static Enviorment.CLRRedirectionDelegate redirect24;
		private static Enviorment.CLRRedirectionDelegate redirect25;
		private static Enviorment.CLRRedirectionDelegate redirect26;
		private static Enviorment.CLRRedirectionDelegate redirect27;
		private static Enviorment.CLRRedirectionDelegate redirect28;
		private static Enviorment.CLRRedirectionDelegate redirect29;
		/// <summary>
		/// Each slot is its own named field rather than an element of an array. Code must name the
		/// field directly to reach it, and there is no lookup by number.
		/// </summary>
		private static Enviorment.CLRRedirectionDelegate redirect30;
		private static Enviorment.CLRRedirectionDelegate redirect31;
		private static Enviorment.CLRRedirectionDelegate redirect32;
		private static Enviorment.CLRRedirectionDelegate redirect33;
		private static Enviorment.CLRRedirectionDelegate redirect34;
		private static Enviorment.CLRRedirectionDelegate redirect35;
		private static Enviorment.CLRRedirectionDelegate redirect36;
		private static Enviorment.CLRRedirectionDelegate redirect37;
		private static Enviorment.CLRRedirectionDelegate redirect38;
		private static Enviorment.CLRRedirectionDelegate redirect39;
		private static Enviorment.CLRRedirectionDelegate redirect40;
		private static Enviorment.CLRRedirectionDelegate redirect41;
		private static Enviorment.CLRRedirectionDelegate redirect42;
		private static Enviorment.CLRRedirectionDelegate redirect43;
		private static Enviorment.CLRRedirectionDelegate redirect44;
		private static Enviorment.CLRRedirectionDelegate redirect45;
		private static Enviorment.CLRRedirectionDelegate redirect46;
		private static Enviorment.CLRRedirectionDelegate redirect47;
		private static Enviorment.CLRRedirectionDelegate redirect48;
		private static Enviorment.CLRRedirectionDelegate redirect49;
		private static Enviorment.CLRRedirectionDelegate redirect50;
		private static Enviorment.CLRRedirectionDelegate redirect51;
		private static Enviorment.CLRRedirectionDelegate redirect52;
		private static Enviorment.CLRRedirectionDelegate redirect53;
		private static Enviorment.CLRRedirectionDelegate redirect54;
		private static Enviorment.CLRRedirectionDelegate redirect55;
		private static Enviorment.CLRRedirectionDelegate redirect56;
		private static Enviorment.CLRRedirectionDelegate redirect57;
		private static Enviorment.CLRRedirectionDelegate redirect58;
		private static Enviorment.CLRRedirectionDelegate redirect59;
		private static Enviorment.CLRRedirectionDelegate redirect60;
		/// <summary>
		/// This is the last redirection slot, which makes sixty-two in all, from 0 through 61.
		/// </summary>
		private static Enviorment.CLRRedirectionDelegate redirect61;
		/// <summary>
		/// Unlike the redirect slots, this field uses ILRuntime's delegate type for creating array
		/// instances rather than for redirecting a call. Like them, it starts null and has one
		/// static copy shared by the whole class.
		/// </summary>
		private static Enviorment.CLRCreateArrayInstanceDelegate createArrayInstance;
	}
}

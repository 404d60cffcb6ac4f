// Stand-in for the game server: what a character has seen of the station's functions.
using System.Collections.Generic;

namespace GameServer
{
    public partial class PlayerCharacter
    {
        // The functions whose open animation the client has played (SystemFuncType numbers).
        public readonly HashSet<int> FunctionOpenAnimationsShown = new HashSet<int>();

        /// <summary>
        /// The shown animations as the client's bit set reads them: the bit of each function's
        /// number, 64 a word.
        /// </summary>
        public List<ulong> BuildFunctionOpenAnimationBits()
        {
            var bits = new List<ulong>();
            foreach (var function in FunctionOpenAnimationsShown)
            {
                while (bits.Count <= function / 64)
                {
                    bits.Add(0);
                }
                bits[function / 64] |= 1UL << (function % 64);
            }
            return bits;
        }
    }
}

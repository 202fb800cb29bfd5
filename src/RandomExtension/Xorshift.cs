/*
 * Xorshift pseudo-random generator with 128 bits of state held in four uints. Each NextUInt32 call
 * shifts the words along and mixes a new value into w, and Next and GetRange reduce that value by
 * modulo.
 */
using System;

namespace RandomExtension
{
    public class Xorshift
    {
        protected uint x;
        protected uint y;
        protected uint z;
        protected uint w;

        /// <summary>
        /// Seeded from Environment.TickCount, so instances created within the same tick give the
        /// same sequence.
        /// </summary>
        public Xorshift() : this( Environment.TickCount ) { }
        public Xorshift( int seed ) : this( ( uint )seed, 362436069u, 521288629u, 88675123u ) { }
        public Xorshift( uint seed1, uint seed2, uint seed3, uint seed4 )
        {
            x = seed1;
            y = seed2;
            z = seed3;
            w = seed4;
        }

        public uint NextUInt32()
        {
            uint t = x ^ ( x << 11 );
            x = y;
            y = z;
            z = w;
            return w = ( w ^ ( w >> 19 ) ) ^ ( t ^ ( t >> 8 ) );
        }
        public Int32 Next()
        {
            UInt32 randomUInt = NextUInt32();
            int minValue = Int32.MinValue;
            int maxValue = Int32.MaxValue;
            // The divisor is 2^32 - 1, so results run from Int32.MinValue to Int32.MaxValue - 1.
            return ( int )( minValue + ( ( ( Int64 )( UInt64 )randomUInt ) % ( ( Int64 )maxValue - minValue ) ) );
        }

        /// <summary>
        /// min 以上 max 未満のランダムな整数値を返します。
        /// 《max = 5, min = 1 なら 1, 2, 3, 4 のみ生成される》
        /// </summary>
        /// <returns></returns>
        public Int32 GetRange( int min, int max )
        {
			UInt32 randomUInt = NextUInt32();
            // For example, min 1, max 5 and a drawn value of 10 give 1 + 10 % 4 = 3.
            return ( min + ( int )( ( ( Int64 )( UInt64 )randomUInt ) % ( max - min ) ) );
        }
    }
}

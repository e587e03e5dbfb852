// FloatingPointBinary (Float/double inversion routines)

namespace BriteLix
{
	using System;
	using System.Linq;
	using System.Runtime.InteropServices;
	using UnityEngine;
	
	/// <summary>
	/// A container for binary representation of IEEE-754 single-precision floating-point values.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	public struct Binary32 : IEquatable<Binary32>, IComparable<Binary32>
	{
		// Instance data	
		[FieldOffset(0)]
		public float AsFloat;
		/// <summary>
		/// AsFloat, AsUInt32 and mAsInt32 all sit at offset 0, so they are three views of the same
		/// four bytes, and writing any one of them changes the other two.
		/// </summary>
		[FieldOffset(0)]
		public uint AsUInt32;
		[FieldOffset(0)]
		private int mAsInt32;
		
		// Constructors
		public Binary32(float aFloatVal)
		{
			// A struct constructor must assign every field, so each overlapping view is set; only
			// the last write, the float value, is kept in memory.
			mAsInt32	= 0;
			this.AsUInt32		= 0u;
			this.AsFloat		= aFloatVal;
		}
			
		public Binary32(uint aRawBitsVal)
		{
			mAsInt32	= 0;
			// The long literal converts to a float zero, and the next line overwrites all four
			// bytes with the raw bits, so the result is exactly aRawBitsVal.
			this.AsFloat		= 0L;
			this.AsUInt32		= aRawBitsVal;
		}
		
		// Constants
		public const int DEFAULT_MAX_ULPS_FLOAT	= 0xFF;
		
		// Masks
		private const uint BIN32_BITMASK_SIGN						= 0x80000000;
		private const uint BIN32_BITMASK_EXPONENT					=  0x7F800000;
		private const uint BIN32_BITMASK_SIGNIFICAND				=  0x007FFFFF;
		private const uint BIN32_BITMASK_SIGN_EXPONENT			    = 0xFF800000;
		private const uint BIN32_BITMASK_EXPONENT_SIGNIFICAND	    =  0x7FFFFFFF;
		
		// Binary exponent
		private const uint BIN32_INF_NAN_EXPONENT			  = 0x7F800000;
		private const uint BIN32_SUBNORMAL_EXPONENT			  = 0x00000000;
		
		
		// IEEE-754 exponent bias
		private const int BIN32_EXPONENT_BIAS	=  127;
		
		// Exponent limit (unbiased exponent)
		private const int BIN32_MIN_EXPONENT	  =  -BIN32_EXPONENT_BIAS+1;
		private const int BIN32_MAX_EXPONENT	  =   BIN32_EXPONENT_BIAS;
		
		/// <summary>
		/// int.MinValue, the bit pattern of -0.0f when read as int; Index mirrors negative patterns
		/// around it.
		/// </summary>
		private const int BIN32_TWOS_COMPLEMENT = -0x7FFFFFFF-1;
		/// <summary>
		/// Exclusive upper bound for the ULP tolerance, 0x400000 steps, which is half of the 23-bit
		/// significand range.
		/// </summary>
		private const int BIN32_ULPS_LIMIT = 0x400000;
		private const int BIN32_INCR_LIMIT = 0x800000;
		
		bool IEquatable<Binary32>.Equals(Binary32 aOther)
		{ return (this == aOther); }
		
		/// <summary>
		/// Shared by every Binary32, so a change to the tolerance affects all == , !=, &lt;, &lt;=,
		/// &gt;, &gt;= and CompareTo results at once; defaults to 255 ULPs.
		/// </summary>
		private static int mUlps = DEFAULT_MAX_ULPS_FLOAT;
	
		int IComparable<Binary32>.CompareTo(Binary32 aOther)
		{
			// Returns 0 when within tolerance; if NaN is involved both tests fail, so the result
			// is -1.
			return ((aOther == this) ? 0 : ((aOther < this) ? 1 : -1));
		}
		
		private static int ComparisonToleranceUlps
		{
			get{ return mUlps; }
			set{
				// Zero and negative tolerances are rejected, as are 0x400000 and above; on a bad
				// value the stored tolerance stays unchanged.
				if(value <= 0 || value >= BIN32_ULPS_LIMIT)
					throw new System.ArgumentOutOfRangeException ("ComparisonToleranceUlps", value,
						string.Format("Must be between {0} and {1}, exclusively.", 0, BIN32_ULPS_LIMIT));
				mUlps = value;
			}
		}
		
				
		public int Index 
		{
			// Maps sign-magnitude bits to an ordered integer: negatives become int.MinValue minus
			// their pattern. For example -1.0f (0xBF800000) gives -0x3F800000, the negation of
			// 1.0f's Index, and -0.0f gives 0, the same as +0.0f.
			get { return (mAsInt32 < 0 ) ? BIN32_TWOS_COMPLEMENT - mAsInt32 : mAsInt32; }
			// Inverse of the getter; int.MinValue itself is stored unchanged, which is the -0.0f
			// pattern, while 0 stores +0.0f.
			set { mAsInt32 = (value < 0 && value > BIN32_TWOS_COMPLEMENT) ? BIN32_TWOS_COMPLEMENT - value : value; }
		}

		public uint SignBit 
		{
			get { return (((AsUInt32) & BIN32_BITMASK_SIGN                )  >> 31); }
			// Only the lowest bit of value survives the shift and mask; exponent and significand
			// are kept.
			set { AsUInt32 = ((AsUInt32 & BIN32_BITMASK_EXPONENT_SIGNIFICAND)) | (((value) << 31) & BIN32_BITMASK_SIGN       ); }
		}
	
		public uint ExponentBits 
		{
			get { return (((AsUInt32) & BIN32_BITMASK_EXPONENT) >> 23); }
			// Only the low 8 bits of value are kept; for example writing 127 leaves a finite
			// non-zero number with magnitude in [1, 2).
			set { AsUInt32 = ((AsUInt32 & ~BIN32_BITMASK_EXPONENT   )) | (((value) << 23) & BIN32_BITMASK_EXPONENT   ); }
		}
	
		public uint SignificandBits 
		{
			get { return (((AsUInt32) & BIN32_BITMASK_SIGNIFICAND) >>  0); }
			// Bits of value above bit 22 are dropped; sign and exponent are kept.
			set { AsUInt32 = ((AsUInt32 & BIN32_BITMASK_SIGN_EXPONENT )) | (((value) <<  0) & BIN32_BITMASK_SIGNIFICAND); }
		}
	
		public int Sign
		{
			get { return ((AsUInt32 & BIN32_BITMASK_SIGN) == 0) ? 1 : -1;}
			// A positive value clears the sign bit, a negative value sets it, and zero leaves it
			// as it was.
			set{AsUInt32 = (value > 0) ? (AsUInt32 & ~BIN32_BITMASK_SIGN) : (value < 0) ? (AsUInt32 | BIN32_BITMASK_SIGN) : AsUInt32;}
		}
	
		public int Exponent 
		{
			// Unbiased exponent: 1.0f gives 0, zero and subnormals give -127, infinity and NaN
			// give 128.
			get { return ((int)((((AsUInt32) & BIN32_BITMASK_EXPONENT) >> 23)) - BIN32_EXPONENT_BIAS); }
			// The value is clamped to -126..127 before the bias is added, so only the biased codes
			// 1..254 can be written and the setter never produces a zero, subnormal, infinite or
			// NaN exponent.
			set { AsUInt32 = (AsUInt32 & ~BIN32_BITMASK_EXPONENT) | ((uint)(Mathf.Clamp(value, BIN32_MIN_EXPONENT, BIN32_MAX_EXPONENT) + BIN32_EXPONENT_BIAS) << 23); }
		}
	
		public float Significand
		{
			// ORs the fraction with the exponent bits of 1.0f and a clear sign, giving a value in
			// [1, 2); 6.0f yields 1.5f. A subnormal also yields 1.f even though its leading bit is
			// 0.
			get { return new Binary32(AsUInt32 & BIN32_BITMASK_SIGNIFICAND | 0x3F800000).AsFloat; }
			// Copies only the fraction bits of value's own encoding, so setting 3.0f copies the
			// same fraction as 1.5f (0x400000).
			set { AsUInt32 = (AsUInt32 & ~BIN32_BITMASK_SIGNIFICAND) | (new Binary32(value).AsUInt32 & BIN32_BITMASK_SIGNIFICAND); }
		}
	
		/// <summary>
		/// Zero has a zero exponent too but is excluded by the non-zero fraction test.
		/// </summary>
		public bool IsSubnormal
		{ get { return ((AsUInt32 & BIN32_BITMASK_EXPONENT) == BIN32_SUBNORMAL_EXPONENT) && ((AsUInt32 & BIN32_BITMASK_SIGNIFICAND) != 0); } }
		
		/// <summary>
		/// An all-ones exponent means infinity when the fraction is zero and NaN otherwise.
		/// </summary>
		public bool IsInfinite
		{ get { return ((AsUInt32 & BIN32_BITMASK_EXPONENT) == BIN32_INF_NAN_EXPONENT) && ((AsUInt32 & BIN32_BITMASK_SIGNIFICAND) == 0); } }
		
		public bool IsNan
		{ get { return ((AsUInt32 & BIN32_BITMASK_EXPONENT) == BIN32_INF_NAN_EXPONENT) && ((AsUInt32 & BIN32_BITMASK_SIGNIFICAND) != 0); } }
		
		// Object member functions.
		public override bool Equals(System.Object aOther)
		{
			if(aOther == null) return false;
			// A boxed float is wrapped and compared with the ULP tolerance; any other type,
			// including double, returns false.
			if(aOther is Binary32)
			{ return (this == (Binary32)aOther); }
			else if(aOther is float)
			{ return (this == new Binary32((float)aOther)); }
			return false;
		}
		
		// Values within the tolerance are equal, and such steps chain through every finite value: only one hash agrees with ==.
		public override int GetHashCode()
		{ return 0; }
	
		// Operators
		// Implicit
		public static implicit operator Binary32(float aVal)
		{ return new Binary32(aVal); }
	
		/// <summary>
		/// Takes the uint as raw bits, not as a number: 1u becomes the smallest positive subnormal,
		/// not 1.0f.
		/// </summary>
		public static implicit operator Binary32(uint aVal)
		{ return new Binary32(aVal); }
		  

		public static implicit operator float(Binary32 aVal)
		{ return (aVal.AsFloat); }

		public static implicit operator uint(Binary32 aVal)
		{ return (aVal.AsUInt32); }
	
		// Comparison
		public static bool operator == (Binary32 aX, Binary32 aY)
		{		
			// When both exponents are below all ones, the values are equal if their Index values
			// differ by at most the tolerance; the subtraction is done in long because the gap
			// between two int Index values can exceed int range. Otherwise plain float == applies,
			// so NaN never matches and infinity only matches the same-signed infinity.
			return((((aX.AsUInt32 & BIN32_BITMASK_EXPONENT) != BIN32_INF_NAN_EXPONENT)
		  && ((aY.AsUInt32 & BIN32_BITMASK_EXPONENT) != BIN32_INF_NAN_EXPONENT))
		  ? Math.Abs((long)aX.Index - aY.Index) <= ComparisonToleranceUlps
		  : aX.AsFloat == aY.AsFloat);
		}
		
		/// <summary>
		/// Same branches as == with each test inverted, so != is always the negation of ==.
		/// </summary>
		public static bool operator != (Binary32 aX, Binary32 aY)
		{
		  return((((aX.AsUInt32 & BIN32_BITMASK_EXPONENT) != BIN32_INF_NAN_EXPONENT)
		  && ((aY.AsUInt32 & BIN32_BITMASK_EXPONENT) != BIN32_INF_NAN_EXPONENT))
		  ? Math.Abs((long)aX.Index - aY.Index) > ComparisonToleranceUlps
		  : aX.AsFloat != aY.AsFloat);
		}
		
		/// <summary>
		/// A value within the tolerance is neither less nor greater than another, though both &lt;=
		/// and &gt;= return true for it.
		/// </summary>
		public static bool operator < (Binary32 aX, Binary32 aY)
		{ return((aX.AsFloat < aY.AsFloat) && (aX != aY)); }
		
		public static bool operator > (Binary32 aX, Binary32 aY)
		{ return((aX.AsFloat > aY.AsFloat) && (aX != aY)); }
		
		public static bool operator <= (Binary32 aX, Binary32 aY)
		{ return((aX.AsFloat <= aY.AsFloat) || (aX == aY)); }
		
		public static bool operator >= (Binary32 aX, Binary32 aY)
		{ return((aX.AsFloat >= aY.AsFloat) || (aX == aY)); }
		
		// Increment/Decrement
		public static Binary32 operator ++ (Binary32 aX)
		{ aX.Index++; return aX; }
		
		/// <summary>
		/// The struct parameter is a copy; moving Index by one steps one representable value, so
		/// from +0.0f or -0.0f, -- gives the negative subnormal with bits 0x80000001.
		/// </summary>
		public static Binary32 operator -- (Binary32 aX)
		{ aX.Index--; return aX; }
	}
	
	/// <summary>
	/// A class for binary representation of IEEE-754 double-precision floating-point values.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	public struct Binary64 : IEquatable<Binary64>, IComparable<Binary64>
	{
		// Instance data
		[FieldOffset(0)]
		public double AsDouble;
		/// <summary>
		/// AsDouble, AsUInt64 and mAsInt64 share the same eight bytes.
		/// </summary>
		[FieldOffset(0)]
		public ulong AsUInt64;
		[FieldOffset(0)]
		private long mAsInt64;
		
		// Constructors
		public Binary64(double aDoubleVal)
		{
			mAsInt64		= 0L;
			this.AsUInt64	= 0UL;
			AsDouble		= aDoubleVal;
		}
		
		public Binary64(ulong aRawBitsVal)
		{
			mAsInt64		= 0L;
			// Zeroes the double view before the raw bits overwrite all eight bytes.
			this.AsDouble	= 0L;
			this.AsUInt64	= aRawBitsVal;
		}
			
		// Constants
		public const long DEFAULT_MAX_ULPS_DOUBLE	= 0x3FFFF;
			
		// Masks
		private const ulong BIN64_BITMASK_SIGN				= 0x8000000000000000;
		private const ulong BIN64_BITMASK_EXPONENT			= 0x7FF0000000000000;
		private const ulong BIN64_BITMASK_SIGNIFICAND			= 0x000FFFFFFFFFFFFF;
		private const ulong BIN64_BITMASK_SIGN_EXPONENT		= 0xFFF0000000000000;
		private const ulong BIN64_BITMASK_EXPONENT_SIGNIFICAND	= 0x7FFFFFFFFFFFFFFF;
		
		// Binary exponent
		private const ulong BIN64_INF_NAN_EXPONENT = 0x7FF0000000000000;
		private const ulong BIN64_SUBNORMAL_EXPONENT = 0x0000000000000000;
		
		// IEEE-754 exponent bias
		private const long BIN64_EXPONENT_BIAS	= 1023;
		
		// Exponent limit (unbiased exponent)
		private const long BIN64_MIN_EXPONENT	= -BIN64_EXPONENT_BIAS+1;
		private const long BIN64_MAX_EXPONENT	= BIN64_EXPONENT_BIAS;
		
		/// <summary>
		/// long.MinValue, the -0.0 bit pattern read as long, used as the mirror point for negative
		/// Index values.
		/// </summary>
		private const long BIN64_TWOS_COMPLEMENT = -0x7FFFFFFFFFFFFFFF -1;

		private const long BIN64_ULPS_LIMIT = 0x8000000000000;
		private const long BIN64_INCR_LIMIT = 0x10000000000000;
		
		bool IEquatable<Binary64>.Equals(Binary64 aOther)
		{ return (this == aOther); }
		
		/// <summary>
		/// Shared by every Binary64; default tolerance is 0x3FFFF (262143) ULPs.
		/// </summary>
		private static long mUlps = DEFAULT_MAX_ULPS_DOUBLE;
		  
		int IComparable<Binary64>.CompareTo(Binary64 aOther)
		{
			return ((aOther == this) ? 0 : ((aOther < this) ? 1 : -1));
		}
		
		private static long ComparisonToleranceUlps
		{
			get{ return mUlps; }
			set{
				// Accepts only values strictly between 0 and 2^51.
				if(value <= 0 || value >= BIN64_ULPS_LIMIT)
				throw new System.ArgumentOutOfRangeException ("ComparisonToleranceUlps", value,
					string.Format("Must be between {0} and {1}, exclusively.", 0, BIN64_ULPS_LIMIT));
				mUlps = value;
			}
		}
		
				
		public long Index 
		{
			// Same mapping as the 32-bit Index: -0.0 and +0.0 both give 0 and -x gives the
			// negation of x's Index.
			get { return (mAsInt64 < 0) ? BIN64_TWOS_COMPLEMENT - mAsInt64 : mAsInt64; }
			set { mAsInt64 = (value < 0 && value > BIN64_TWOS_COMPLEMENT) ? BIN64_TWOS_COMPLEMENT - value : value; }
		}
		  
		public ulong SignBit
		{
			get { return ((AsUInt64 & BIN64_BITMASK_SIGN                )) >> 63; }
			set { AsUInt64 = ((AsUInt64 & BIN64_BITMASK_EXPONENT_SIGNIFICAND)) | (((value) << 63) & BIN64_BITMASK_SIGN          ); }
		}
		  
		public ulong ExponentBits 
		{
			get { return ((AsUInt64) & BIN64_BITMASK_EXPONENT) >> 52; }
			set { AsUInt64 = ((AsUInt64 & ~BIN64_BITMASK_EXPONENT )) | (((value) << 52) & BIN64_BITMASK_EXPONENT   ); }
		}
		  
		public ulong SignificandBits 
		{
			get { return ((AsUInt64) & BIN64_BITMASK_SIGNIFICAND) >>  0; }
			set { AsUInt64 = ((AsUInt64 & BIN64_BITMASK_SIGN_EXPONENT )) | (((value) <<  0) & BIN64_BITMASK_SIGNIFICAND); }
		}
		  
		public long Sign 
		{
			get { return ((AsUInt64 & BIN64_BITMASK_SIGN) == 0) ? 1 : -1;}
			set{AsUInt64 = (value > 0) ? (AsUInt64 & ~BIN64_BITMASK_SIGN) : (value < 0) ? (AsUInt64 | BIN64_BITMASK_SIGN) : AsUInt64;}
		}
	
		public long Exponent 
		{
			get { return ((long)((((AsUInt64) & BIN64_BITMASK_EXPONENT) >> 52)) - BIN64_EXPONENT_BIAS); }
			// Clamping is done in float to -1022..1023, then the bias is added, so the biased code
			// written is in 1..2046.
			set { AsUInt64 = (AsUInt64 & ~BIN64_BITMASK_EXPONENT) | ((ulong)(Mathf.Clamp(value, (float)BIN64_MIN_EXPONENT, (float)BIN64_MAX_EXPONENT) + BIN64_EXPONENT_BIAS) << 52); }
		}
	
		public double Significand 
		{
			// Uses the exponent bits of 1.0 so the result lies in [1, 2).
			get { return new Binary64(AsUInt64 & BIN64_BITMASK_SIGNIFICAND | 0x3FF0000000000000).AsDouble; }
			set { AsUInt64 = (AsUInt64 & ~BIN64_BITMASK_SIGNIFICAND) | (new Binary64(value).AsUInt64 & BIN64_BITMASK_SIGNIFICAND); }
		}
		  
		public bool IsSubnormal 
		{
			get { return ((AsUInt64 & BIN64_BITMASK_EXPONENT) == BIN64_SUBNORMAL_EXPONENT) && ((AsUInt64 & BIN64_BITMASK_SIGNIFICAND) != 0); }
		}
		  
		public bool IsInfinite 
		{ get { return ((AsUInt64 & BIN64_BITMASK_EXPONENT) == BIN64_INF_NAN_EXPONENT) && ((AsUInt64 & BIN64_BITMASK_SIGNIFICAND) == 0); } }
		  
		public bool IsNan 
		{ get { return ((AsUInt64 & BIN64_BITMASK_EXPONENT) == BIN64_INF_NAN_EXPONENT) && ((AsUInt64 & BIN64_BITMASK_SIGNIFICAND) != 0); } }
		
		// Object member functions.
		public override bool Equals(System.Object aOther)
		{
			if(aOther == null) return false;
			if(aOther is Binary64)
			{ return (this == (Binary64)aOther); }
			else if(aOther is double)
			{ return (this == new Binary64((double)aOther)); }
			return false;
		}
	
		// Values within the tolerance are equal, and such steps chain through every finite value: only one hash agrees with ==.
		public override int GetHashCode()
		{ return 0; }
		
		// Operators
		// Implicit
		public static implicit operator Binary64(double aVal)
		{ return new Binary64(aVal); }
		  
		public static implicit operator Binary64(ulong aVal)
		{ return new Binary64(aVal); }
	
		public static implicit operator double(Binary64 aVal)
		{ return (aVal.AsDouble); }
	
		public static implicit operator ulong(Binary64 aVal)
		{ return (aVal.AsUInt64); }
		
		// Comparison
		
		public static bool operator == (Binary64 aX, Binary64 aY)
		{
			// Finite pairs compare by the absolute Index gap against the tolerance; any infinity
			// or NaN falls back to IEEE double ==.
			return((((aX.AsUInt64 & BIN64_BITMASK_EXPONENT) != BIN64_INF_NAN_EXPONENT)
			&& ((aY.AsUInt64 & BIN64_BITMASK_EXPONENT) != BIN64_INF_NAN_EXPONENT))
			? Mathf.Abs(aX.Index - aY.Index) <= ComparisonToleranceUlps
			: aX.AsDouble == aY.AsDouble);
		}
		
		/// <summary>
		/// Mirrors == with the tests inverted.
		/// </summary>
		public static bool operator != (Binary64 aX, Binary64 aY)
		{
		return((((aX.AsUInt64 & BIN64_BITMASK_EXPONENT) != BIN64_INF_NAN_EXPONENT)
		&& ((aY.AsUInt64 & BIN64_BITMASK_EXPONENT) != BIN64_INF_NAN_EXPONENT))
		? Mathf.Abs(aX.Index - aY.Index) > ComparisonToleranceUlps
		: aX.AsDouble != aY.AsDouble);
		}
		
		public static bool operator < (Binary64 aX, Binary64 aY)
		{ return((aX.AsDouble < aY.AsDouble) && (aX != aY)); }
		
		public static bool operator > (Binary64 aX, Binary64 aY)
		{ return((aX.AsDouble > aY.AsDouble) && (aX != aY)); }
		
		public static bool operator <= (Binary64 aX, Binary64 aY)
		{ return((aX.AsDouble <= aY.AsDouble) || (aX == aY)); }
		
		public static bool operator >= (Binary64 aX, Binary64 aY)
		{ return((aX.AsDouble >= aY.AsDouble) || (aX == aY)); }
		
		// Increment/Decrement
		public static Binary64 operator ++ (Binary64 aX)
		{ aX.Index++; return aX; }
		
		/// <summary>
		/// Operates on the copied parameter and returns it one representable step lower in Index
		/// order.
		/// </summary>
		public static Binary64 operator -- (Binary64 aX)
		{ aX.Index--; return aX; }
	}
} // End namespace BriteLix

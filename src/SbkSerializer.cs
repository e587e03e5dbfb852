using System.IO;
using DravatroSerialization;

namespace SbkSerialization
{
	// -<- The achievement configuration's serializer: same binary layout as DravatroSerializer, whose
	// -<- values it shares a stream with (BaseAchievement.SaveBinaryConfiguration).
	public static class SbkSerializer<T>
	{
		public static void Write( BinaryWriter i_Writer, T i_Value )
		{
			DravatroSerializer<T>.Write( i_Writer, i_Value );
		}

		public static void Read( BinaryReader i_Reader, ref T io_Value )
		{
			DravatroSerializer<T>.Read( i_Reader, ref io_Value );
		}
	} // -<- class SbkSerializer
}

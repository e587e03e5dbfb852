using System;
using System.IO;

namespace DravatroSerialization
{
	// -<- Writes and reads one value of a simple type (bool, sbyte, int, uint, ulong, float, string) in binary.
	public static class DravatroSerializer<T>
	{
		public static void Write( BinaryWriter i_Writer, T i_Value )
		{
			object l_Value = i_Value;
			switch( Type.GetTypeCode( typeof( T ) ) )
			{
			case TypeCode.Boolean:	i_Writer.Write( (bool)l_Value ); break;
			case TypeCode.SByte:	i_Writer.Write( (sbyte)l_Value ); break;
			case TypeCode.Int32:	i_Writer.Write( (int)l_Value ); break;
			case TypeCode.UInt32:	i_Writer.Write( (uint)l_Value ); break;
			case TypeCode.UInt64:	i_Writer.Write( (ulong)l_Value ); break;
			case TypeCode.Single:	i_Writer.Write( (float)l_Value ); break;
			case TypeCode.String:	i_Writer.Write( (string)l_Value ?? string.Empty ); break;
			default: throw new NotSupportedException( "DravatroSerializer cannot write " + typeof( T ).Name );
			}
		}

		public static void Read( BinaryReader i_Reader, ref T io_Value )
		{
			object l_Value;
			switch( Type.GetTypeCode( typeof( T ) ) )
			{
			case TypeCode.Boolean:	l_Value = i_Reader.ReadBoolean(); break;
			case TypeCode.SByte:	l_Value = i_Reader.ReadSByte(); break;
			case TypeCode.Int32:	l_Value = i_Reader.ReadInt32(); break;
			case TypeCode.UInt32:	l_Value = i_Reader.ReadUInt32(); break;
			case TypeCode.UInt64:	l_Value = i_Reader.ReadUInt64(); break;
			case TypeCode.Single:	l_Value = i_Reader.ReadSingle(); break;
			case TypeCode.String:	l_Value = i_Reader.ReadString(); break;
			default: throw new NotSupportedException( "DravatroSerializer cannot read " + typeof( T ).Name );
			}
			io_Value = (T)l_Value;
		}
	} // -<- class DravatroSerializer
}

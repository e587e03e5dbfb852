using System.Collections.Generic;
using System.IO;
using DravatroSerialization;

namespace BriteLix
{
	public static class SerializationExtention
	{
		// -<- The count, then each key and value with DravatroSerializer.
		public static byte[] DravatroSerialize<K, V>( this Dictionary<K, V> i_Dictionary )
		{
			MemoryStream l_Stream = new MemoryStream();
			using( BinaryWriter l_Writer = new BinaryWriter( l_Stream ) )
			{
				DravatroSerializer<int>.Write( l_Writer, i_Dictionary.Count );
				foreach( KeyValuePair<K, V> l_Pair in i_Dictionary )
				{
					DravatroSerializer<K>.Write( l_Writer, l_Pair.Key );
					DravatroSerializer<V>.Write( l_Writer, l_Pair.Value );
				}
			}
			return( l_Stream.ToArray() );
		}

		public static Dictionary<K, V> DravatroDeserializeToDictionary<K, V>( this byte[] i_Data )
		{
			Dictionary<K, V> l_Dictionary = new Dictionary<K, V>();
			using( BinaryReader l_Reader = new BinaryReader( new MemoryStream( i_Data ) ) )
			{
				int l_Count = 0;
				DravatroSerializer<int>.Read( l_Reader, ref l_Count );
				for( int i = 0; i < l_Count; i++ )
				{
					K l_Key = default( K );
					V l_Value = default( V );
					DravatroSerializer<K>.Read( l_Reader, ref l_Key );
					DravatroSerializer<V>.Read( l_Reader, ref l_Value );
					l_Dictionary[ l_Key ] = l_Value;
				}
			}
			return( l_Dictionary );
		}
	} // -<- class SerializationExtention
}

using System.IO;

namespace SbkSerialization
{
	// -<- Scrambles a whole stream with a repeating key (Encrypt adds it byte by byte, Decrypt takes it away).
	public static class DataTransform
	{
		private static readonly byte[] s_Key = System.Text.Encoding.ASCII.GetBytes( "OneButtonSports/Sbk" );

		public static void Encrypt( Stream i_Input, Stream o_Output )
		{
			Transform( i_Input, o_Output, 1 );
		}

		// -<- The output is rewound so that it can be read at once.
		public static void Decrypt( Stream i_Input, Stream o_Output )
		{
			Transform( i_Input, o_Output, -1 );
			o_Output.Position = 0;
		}

		private static void Transform( Stream i_Input, Stream o_Output, int i_Sign )
		{
			int l_Byte;
			for( long i = 0; ( l_Byte = i_Input.ReadByte() ) != -1; i++ )
			{
				o_Output.WriteByte( (byte)( l_Byte + i_Sign * s_Key[ i % s_Key.Length ] ) );
			}
			o_Output.Flush();
		}
	} // -<- class DataTransform
}

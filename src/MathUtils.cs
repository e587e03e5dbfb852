using UnityEngine;

public static class MathUtils
{
	// -<- A race time in seconds as "m:ss.ff" (minutes, seconds, hundredths).
	public static string FloatTimeToString( float i_Time )
	{
		int l_Hundredths = Mathf.RoundToInt( i_Time * 100f );
		return( string.Format( "{0}:{1:00}.{2:00}", l_Hundredths / 6000, l_Hundredths / 100 % 60, l_Hundredths % 100 ) );
	}
}

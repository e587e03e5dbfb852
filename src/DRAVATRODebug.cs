using UnityEngine;

public static class DRAVATRODebug
{
	// -<- Like Debug.Assert: logs the message as an error when the condition does not hold.
	public static void AssertFail( bool i_Condition, string i_Message )
	{
		if( !i_Condition )
		{
			Debug.LogError( "Assert failed: " + i_Message );
		}
	}
}

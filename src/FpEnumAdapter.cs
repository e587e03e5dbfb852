using System.Collections.Generic;

// -<- The values of an enum with their labels, in the order an EnumListInitialization method adds them.
public class FpEnumAdapter<T>
{
	private static readonly Dictionary<T, string> s_Labels = new Dictionary<T, string>();

	public static void Initialize( EnumListInitialization i_Init )
	{
		s_Labels.Clear();
		i_Init();
	}

	public static void AddEnumLabel( T i_Value, string i_Label )
	{
		s_Labels[ i_Value ] = i_Label;
	}

	public static T[] GetValues()
	{
		return( new List<T>( s_Labels.Keys ).ToArray() );
	}
}

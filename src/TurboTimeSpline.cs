using UnityEngine;

// The race track: a closed Catmull-Rom spline through its points, walked by distance from the start line.
public class TurboTimeSpline : MonoBehaviour
{
	public Vector3[]	m_Points;				// the middle of the track, in race order; the first is on the start line
	public float		m_TrackSize = 6f;		// half the width of the track

	const int			SAMPLES_PER_POINT = 16;

	Vector3[]			m_Samples;
	float[]				m_Distances;			// distance from the start line of each sample

	public float Length
	{
		get
		{
			Sample();
			return( m_Distances[m_Distances.Length - 1] );
		}
	}

	// The middle of the track at that distance from the start line (any distance: the track loops).
	public Vector3 GetPosition( float i_Distance )
	{
		Sample();
		float lDistance = Mathf.Repeat( i_Distance, Length );
		int lLow = 0, lHigh = m_Distances.Length - 1;
		while( lHigh - lLow > 1 )
		{
			int lMid = ( lLow + lHigh ) / 2;
			if( m_Distances[lMid] <= lDistance )
				lLow = lMid;
			else
				lHigh = lMid;
		}
		float lSegment = m_Distances[lHigh] - m_Distances[lLow];
		return( Vector3.Lerp( m_Samples[lLow], m_Samples[lHigh], lSegment > 0f ? ( lDistance - m_Distances[lLow] ) / lSegment : 0f ) );
	}

	public Vector3 GetDirection( float i_Distance )
	{
		return( ( GetPosition( i_Distance + 0.5f ) - GetPosition( i_Distance - 0.5f ) ).normalized );
	}

	void Sample()
	{
		if( m_Samples != null )
			return;

		int lCount = m_Points.Length;
		m_Samples = new Vector3[lCount * SAMPLES_PER_POINT + 1];
		m_Distances = new float[m_Samples.Length];
		for( int i = 0; i < m_Samples.Length; i++ )
		{
			int lPoint = i / SAMPLES_PER_POINT;
			float t = ( i % SAMPLES_PER_POINT ) / (float)SAMPLES_PER_POINT;
			Vector3 p0 = m_Points[( lPoint + lCount - 1 ) % lCount], p1 = m_Points[lPoint % lCount];
			Vector3 p2 = m_Points[( lPoint + 1 ) % lCount], p3 = m_Points[( lPoint + 2 ) % lCount];
			m_Samples[i] = 0.5f * ( 2f * p1 + ( p2 - p0 ) * t + ( 2f * p0 - 5f * p1 + 4f * p2 - p3 ) * ( t * t ) + ( 3f * p1 - p0 - 3f * p2 + p3 ) * ( t * t * t ) );
			m_Distances[i] = i == 0 ? 0f : m_Distances[i - 1] + Vector3.Distance( m_Samples[i - 1], m_Samples[i] );
		}
	}
}

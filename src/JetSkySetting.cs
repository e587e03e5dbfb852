using System;

// The race's settings shared by every AI racer: how it slows down ahead of the leader and catches up behind it,
// and its speeds in the corners.
[Serializable]
public class JetSkySetting
{
	public float m_AICatchBackMin = -5;			// metres ahead of the leader before slowing down
	public float m_AICatchBackRange = 40;		// metres over which the slow-down grows to its full factor
	public float m_AICatchBackFactor = 0.35f;	// share of the top speed lost at most
	public float m_AICatchFrontMin = 10;		// metres behind the leader before catching up
	public float m_AICatchFrontRange = 50;
	public float m_AICatchFrontFactor = 0.35f;	// share of the top speed gained at most
	public float m_MaxCornerSpeed = 30f;
	public float m_MinCornerSpeed = 20f;
}

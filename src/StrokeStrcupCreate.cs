/*
 * Serializable containers that nest MegaShape arrays by play side, stroke type and line kind
 * (stroke, shot, out, miss heights and serve phases), letting Unity store and show them on
 * components.
 */
using System;

[Serializable]
public class LineTypeList
{
	public MegaShape[] lineStroke;
	public MegaShape[] lineShot;

	public MegaShape[] lineOut;
}

[Serializable]
public class MissLineTypeList
{
	public MegaShape[] lineMid;

	public MegaShape[] lineHigh;
}

[Serializable]
public class ServeTypeList
{
	public MegaShape[] serveToss;
	public MegaShape[] serveStroke;
	public MegaShape[] serveShot;
	public MegaShape[] serveOut;
}

[Serializable]
public class StrokeTypeList
{
	public string info;
	public LineTypeList[] lineType;
	public MissLineTypeList missLineList;
	public ServeTypeList serveLineList;
}

[Serializable]
public class PlaySide
{
	public StrokeTypeList[] playSide;
}

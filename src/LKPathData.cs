/*
 * Describes one path between grid points: a type from the LKPathType enum plus up to four integer
 * coordinate pairs and four float coordinate pairs.
 */
using UnityEngine;

public enum LKPathType
{
	AToB,
	AToBC,
	ABToC,
	ABToCD,
	LineHType,
	LineWType,
	OneCornerHType,
	OneCornerWType,
	TwoCornerAWType,
	TwoCornerAHType,
	TwoCornerBRightType,
	TwoCornerBLeftType,
	TwoCornerBTopType,
	TwoCornerBDownType,
	None
}

public class LKPathData{
	
	public LKPathType pathType;
	
	public int x1;
	public int y1;
	public int x2;
	public int y2;
	public int x3;
	public int y3;
	public int x4;
	public int y4;
	
	public float fx1;
	public float fy1;
	public float fx2;
	public float fy2;
	public float fx3;
	public float fy3;
	public float fx4;
	public float fy4;

	public LKPathData()
	{
		// New instances start as None, the last enum member, rather than the default first value
		// AToB.
		pathType=LKPathType.None;
	}
}

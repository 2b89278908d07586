/*
 * Decides whether two grid cells can be linked by a path of at most three straight segments (up to
 * two corners) over a map where true marks a blocked cell, and returns the corner points found.
 * FindPath stores the caller's array in the static mMapData field, unblocks both endpoints, and
 * runs DoFindPath. DoFindPath tries a straight line, then one corner, then a detour between the
 * points, then a detour beyond them, and keeps the first match. Each helper reads mMapData, so
 * they only work while FindPath has it set.
 */
using System;

public class LKPathFinder
{
	public LKPathFinder()
	{
	}

	// 是否可以通过单直线路径直接连接
	private static bool[,] mMapData=null;

	/// <summary>
	/// True when neither endpoint is blocked and every cell of the straight row or column between
	/// them, both ends included, is free. Points differing in both coordinates always give false.
	/// </summary>
	private static bool IsReachibleDirectly(int x1, int y1, int x2, int y2)
	{
		if (mMapData[x1, y1] || mMapData[x2, y2])
			return false;
		
		if (x1 == x2 && y1 == y2)
			return true;
		
		// 横向
		if (x1 == x2)
		{
			int yMaxNew = y1 > y2 ? y1 : y2;
			// Sum minus the max gives the min without a second comparison, e.g. y1=7, y2=3 gives
			// max 7 and min 10-7=3.
			int yMinNew = y1 + y2 - yMaxNew;
			
			for(int y = yMinNew; y <= yMaxNew; ++y )
			{
				if (mMapData[x1, y])
					return false;
			}
			
			return true;
		}
		
		// 纵向
		if (y1 == y2)
		{
			int xMaxNew = x1 > x2 ? x1 : x2;
			int xMinNew = x1 + x2 - xMaxNew;
			
			for (int x = xMinNew; x <= xMaxNew; ++x)
			{
				if (mMapData[x, y1])
					return false;
			}
			
			return true;
		}
		
		return false;
	}
	
	// 寻找联通路径，不存在则返回null
	public static LKPathData FindPath(int x1, int y1, int x2, int y2, bool[,] mapData)
	{
		// The endpoints hold tiles, so they are marked free for the search; otherwise the endpoint
		// check in IsReachibleDirectly would reject every segment.
		mMapData = mapData;

		LKPathData path = null;

		// calculates data
		mMapData[x1, y1] = false;
		mMapData[x2, y2] = false;
		
		path = DoFindPath(x1, y1, x2, y2);
		
		// resumes data
		mMapData[x1, y1] = true;
		// Both endpoints are set back to blocked whatever they held before, and the field is
		// cleared so later calls cannot see this array.
		mMapData[x2, y2] = true;
		
		mMapData = null;
		
		return path;
	}
	
	// 实际寻找路径
	public static LKPathData DoFindPath(int x1, int y1, int x2, int y2)
	{
		// Expects mMapData to be set by FindPath. The straight case stores the endpoints with the
		// smaller varying coordinate first, so both points of a LineHType or LineWType path run in
		// ascending order.
		LKPathData path = null;
		
		// 单线直连
		if (IsReachibleDirectly(x1, y1, x2, y2))
		{
			path = new LKPathData();
			
			if (x1 == x2)
			{
				if (y1 > y2)
				{
					// swap
					int temp = x2;
					x2 = x1;
					x1 = temp;
					
					temp = y2;
					y2 = y1;
					y1 = temp;
				}
				
				path.pathType = LKPathType.LineHType;
			}
			else
			{
				if (x1 > x2)
				{
					// swap
					int temp = x2;
					x2 = x1;
					x1 = temp;

					temp = y2;
					y2 = y1;
					y1 = temp;
				}
				
				path.pathType = LKPathType.LineWType;
			}
			
			path.x1 = x1;
			path.y1 = y1;
			path.x2 = x2;
			path.y2 = y2;
			
			return path;
		}
		else // 至少有一个拐角
		{
			//test if approach 1/2: up & down
			if (mMapData[x1 - 1, y1] && mMapData[x1 + 1, y1] && mMapData[x1, y1 + 1] && mMapData[x1, y1 - 1])
			{
				// If every neighbour of the first point is blocked, no path with a corner can
				// leave it. The next test does the same for the second point.
				return null;
			}
			
			//test if approach 2/2: left & right
			if (mMapData[x2 - 1, y2] && mMapData[x2 + 1, y2] && mMapData[x2, y2 + 1] && mMapData[x2, y2 - 1])
			{
				return null;
			}
			
			// 检查是否有A点或B点可以一次拐角可以连接另外一个点
			path = IsReachibleOneCorner(x1, y1, x2, y2);
			if (path != null)
				return path;
			path = IsReachibleTwoCornerAType(x1, y1, x2, y2);
			if (path != null)
				return path;
			path = IsReachibleTwoCornerBType(x1, y1, x2, y2);
			if (path != null)
				return path;
		}
		
		return null;
	}
	
	// 是否可以通过一个拐角连接
	private static LKPathData IsReachibleOneCorner(int x1, int y1, int x2, int y2)
	{
		// A single corner needs both coordinates to differ, e.g. (1,2) and (4,5) try the corner
		// (1,5) first, then (4,2).
		if (x1 == x2 || y1 == y2)
			return null;
		
		// 按x大小排好顺序
		if (x1 > x2)
		{
			// swap
			int temp = x2;
			x2 = x1;
			x1 = temp;
			
			temp = y2;
			y2 = y1;
			y1 = temp;
		}
		
		if (IsReachibleDirectly(x1, y1, x1, y2) && IsReachibleDirectly(x1, y2, x2, y2))//Horizontal Line First 
		{
			return new LKPathData()
			{
				pathType = LKPathType.OneCornerHType,
				x1 = x1,
				y1 = y1,
				x2 = x1,
				y2 = y2,
				x3 = x2,
				y3 = y2
			};
		}
		else if (IsReachibleDirectly(x1, y1, x2, y1) && IsReachibleDirectly(x2, y1, x2, y2)) //// Vertical Line First
		{
			return new LKPathData()
			{
				pathType = LKPathType.OneCornerWType,
				x1 = x1,
				y1 = y1,
				x2 = x2,
				y2 = y1,
				x3 = x2,
				y3 = y2
			};
		}
		
		return null;
	}
	
	// 是否可以通过A型2拐角连接
	private static LKPathData IsReachibleTwoCornerAType(int x1, int y1, int x2, int y2)
	{
		// Cells touching on a side or diagonally are handled by the earlier checks, so only pairs
		// at least two apart in some axis are scanned.
		int xDif = Math.Abs(x1 - x2);
		int yDif = Math.Abs(y1 - y2);

		// 相邻点视图没有折线
		if (xDif < 2 && yDif < 2)
			return null;
		
		// 保证x1小的点第一个赋值，便于统一处理
		if (x1 > x2)
		{
			int temp = x2;
			x2 = x1;
			x1 = temp;
			
			temp = y2;
			y2 = y1;
			y1 = temp;
		}
		
		// 横向查找
		// 只需要一个水平直线，另一个可以分解为另一个水平和垂直的2个直线
		for (int x = x1 + 1; x < x2; ++x)
		{
			// Once the first leg from the start is blocked at x, every larger x is blocked too, so
			// the scan stops.
			if (!IsReachibleDirectly(x1, y1, x, y1))
				break;
			
			// For (1,1) and (4,3), x=2 tests the column from (2,1) to (2,3) and the row from (2,3)
			// to (4,3).
			if (IsReachibleDirectly(x, y1, x, y2) && IsReachibleDirectly(x, y2, x2, y2))
			{
				return new LKPathData()
				{
					pathType = LKPathType.TwoCornerAWType,
					x1 = x1,
					y1 = y1,
					x2 = x,
					y2 = y1,
					x3 = x,
					y3 = y2,
					x4 = x2,
					y4 = y2
				};
			}
		}
		
		// 纵向查找
		// 只需要一个垂直直线，另一个可以分解为另一个垂直和水平的2个直线
		// 整体上面的代码可以重复，差别只是水平和垂直的变换
		// swap Y
		if (y1 > y2)
		{
			int temp = x2;
			x2 = x1;
			x1 = temp;
			
			temp = y2;
			y2 = y1;
			y1 = temp;
		}
		
		// The same search on the other axis, with the points now ordered by y.
		for (int y = y1 + 1; y < y2; ++y)
		{
			if (!IsReachibleDirectly(x1, y1, x1, y))
				break;
			
			if (IsReachibleDirectly(x1, y, x2, y) && IsReachibleDirectly(x2, y, x2, y2))
			{
				return new LKPathData()
				{
					pathType = LKPathType.TwoCornerAHType,
					x1 = x1,
					y1 = y1,
					x2 = x1,
					y2 = y,
					x3 = x2,
					y3 = y,
					x4 = x2,
					y4 = y2
				};
			}
		}
		
		// A型双直线拐角不存在
		return null;
	}
	
	// 是否可以通过B型2拐角连接
	private static LKPathData IsReachibleTwoCornerBType(int x1, int y1, int x2, int y2)
	{
	// Looks for a U-shaped detour whose middle segment lies beyond both points: past the larger x,
	// before the smaller x, past the larger y, then before the smaller y.
	LKPathData path = null;
		
		// 找左右
		if (x1 > x2)//保证x1小
		{
			int temp = x2;
			x2 = x1;
			x1 = temp;

			temp = y2;
			y2 = y1;
			y1 = temp;
		}
		
		//Start Left And Right Check
		//Horizontal 
		if (y1 != y2 && IsReachibleDirectly(x1, y1, x2 + 1, y1))
		{
			// The scan runs up to GP.mSlotXCount minus one and stops at the first index where
			// either point's line is blocked, since the two outer legs cannot pass that cell.
			for (int x = x2 + 1; x < GP.mSlotXCount; ++x)
			{
				if (mMapData[x, y1] || mMapData[x, y2])
					break;
				
				if (IsReachibleDirectly(x, y1, x, y2))
				{
					path = new LKPathData();

					path.pathType = LKPathType.TwoCornerBRightType;
					path.x1 = x1;
					path.y1 = y1;
					path.x2 = x;
					path.y2 = y1;
					path.x3 = x;
					path.y3 = y2;
					path.x4 = x2;
					path.y4 = y2;
					
					return path;
				}
			}
		}

		// The second point's line must reach one step before the smaller x, so the scan can head
		// toward index 0.
		if (y1 != y2 && IsReachibleDirectly(x1 - 1, y2, x2, y2))
		{
			for (int x = x1 - 1; x >= 0; --x)
			{
				if (mMapData[x, y1] || mMapData[x, y2])
					break;
				
				if (IsReachibleDirectly(x, y1, x, y2))
				{
					path = new LKPathData();
					
					path.pathType = LKPathType.TwoCornerBLeftType;
					path.x1 = x1;
					path.y1 = y1;
					path.x2 = x;
					path.y2 = y1;
					path.x3 = x;
					path.y3 = y2;
					path.x4 = x2;
					path.y4 = y2;
					
					return path;
				}
			}
		}
		
		//Vertical
		if (y1 > y2)
		{
			int temp = x2;
			x2 = x1;
			x1 = temp;
			
			temp = y2;
			y2 = y1;
			y1 = temp;
		}
		
		// The points are reordered by y here, so the top and bottom scans use new endpoint roles.
		if (x1 != x2 && IsReachibleDirectly(x1, y1, x1, y2 + 1))
		{
			for (int y = y2 + 1; y < GP.mSlotYCount; ++ y)
			{
				if (mMapData[x1, y] || mMapData[x2, y])
					break;
				
				if (IsReachibleDirectly(x1, y, x2, y))
				{
					path = new LKPathData();
					
					path.pathType = LKPathType.TwoCornerBTopType;
					path.x1 = x1;
					path.y1 = y1;
					path.x2 = x1;
					path.y2 = y;
					path.x3 = x2;
					path.y3 = y;
					path.x4 = x2;
					path.y4 = y2;
					
					return path;
				}
			}
		}
		
		// The second point's column must reach one step before the smaller y, and the scan then
		// moves down to index 0.
		if (x1 != x2 && IsReachibleDirectly(x2, y2, x2, y1 - 1))
		{
			for (int y = y1 - 1; y >= 0; -- y)
			{
				if (mMapData[x1, y] || mMapData[x2, y])
					break;
				
				if (IsReachibleDirectly(x1, y, x2, y))
				{
					path = new LKPathData();
					
					path.pathType = LKPathType.TwoCornerBDownType;
					path.x1 = x1;
					path.y1 = y1;
					path.x2 = x1;
					path.y2 = y;
					path.x3 = x2;
					path.y3 = y;
					path.x4 = x2;
					path.y4 = y2;
					
					return path;
				}
			}
		}
		
		// No path with two corners or fewer was found.
		return null;
	}
}

/*
 * Models an axis-aligned rectangle on the ground plane, where corner.y and height run along world
 * z, with splitting, joining, containment, clamping and grid-cell lookups. BuildGrid must run
 * before the grid methods, since it sets the spacing they divide and multiply by. Cells are
 * numbered from 1, row by row from the corner, counting along x first.
 */
using UnityEngine;

/* A rect type class which has its own method to get position on itself*/
public class FieldRect
{

	public Vector2 corner;
	public float width;
	public float height;
	float h_spacing;
	float v_spacing;
	public int horizontal_parts = 1;
	public int vertical_parts = 1;

	
	public FieldRect ()
	{
	}

	public FieldRect (float x, float y, float w, float h)
	{
		corner = new Vector2 (x, y);
		width = w;
		height = h;
	}

	public FieldRect (Vector2 _corner, float w, float h)
	{
		corner = _corner;
		width = w;
		height = h;
	}
	
	
	/// <summary>
	/// Returns slice number no (1-based) of parts equal columns; for width 10, parts 4 and no 3,
	/// the slice starts at corner.x + 5 and is 2.5 wide.
	/// </summary>
	public FieldRect DivideRectHorizontally (int parts, int no)
	{
		FieldRect rect = new FieldRect ();
		rect.corner.y = this.corner.y;
		rect.corner.x = this.corner.x + (no - 1) * this.width / (parts);
		rect.width = this.width / (parts);
		rect.height = this.height;
		return rect;
	}

	
	public FieldRect DivideRectVertically (int parts, int no)
	{
		FieldRect rect = new FieldRect ();
		rect.corner.y = this.corner.y + (no - 1) * this.height / (parts);
		rect.corner.x = this.corner.x;
		rect.width = this.width;
		rect.height = this.height / (parts);
		return rect;
	}
	
	
	/// <summary>
	/// Joins two side-by-side rects that share corner.y, provided the right one starts within 0.1
	/// of where the left one ends; the result takes the left corner and height with the widths
	/// summed, and otherwise an error is logged and null returned.
	/// </summary>
	public static FieldRect AddRectHorizontally (FieldRect a, FieldRect b)
	{
		if (a.corner == b.corner) {
			Debug.LogError ("Invalid Rectangle Input");
			return null;
		}
		if (a.corner.y != b.corner.y) {
			Debug.LogError ("Invalid Rectangle Input");
			return null;
		}
		
		
		FieldRect l, r;
		
		if (a.corner.x < b.corner.x) {
			l = a;
			r = b;
		} else {
			l = b;
			r = a;
		}
		if (Mathf.Abs (r.corner.x - l.width - l.corner.x) > 0.1f) {
			Debug.LogError ("Invalid Rectangle Input");
			return null;
		}
		
		
		FieldRect target = new FieldRect (l.corner, l.width, l.height);
		target.width += r.width;
		
		return target;
	}
	
	
	/// <summary>
	/// Same rule along the other axis: shared corner.x, the upper rect starting within 0.1 of the
	/// lower one's top, heights summed.
	/// </summary>
	public static FieldRect AddRectVertically (FieldRect a, FieldRect b)
	{
		if (a.corner == b.corner) {
			Debug.LogError ("Invalid Rectangle Input");
			return null;
		}
		if (a.corner.x != b.corner.x) {
			Debug.LogError ("Invalid Rectangle Input");
			return null;
		}
		
		
		FieldRect l, r;
		
		if (a.corner.y < b.corner.y) {
			l = a;
			r = b;
		} else {
			l = b;
			r = a;
		}
		if (Mathf.Abs (r.corner.y - l.height - l.corner.y) > 0.1f) {
			Debug.LogError ("Invalid Rectangle Input");
			return null;
		}
		
		
		FieldRect target = new FieldRect (l.corner, l.width, l.height);
		target.height += r.height;
		
		return target;
	}
	
	public Vector3 GetCenterInSpace ()
	{
		Vector3 temp;
		temp.x = this.corner.x + this.width / 2f;
		temp.y = 1f;
		temp.z = this.corner.y + this.height / 2f;
		return temp;
	}
	
	public Vector2 GetCenterInSpaceV2 ()
	{
		Vector2 temp;
		temp.x = this.corner.x + this.width / 2f;
		temp.y = this.corner.y + this.height / 2f;
		return temp;
	}

	public bool Contains (Vector3 point)
	{
		Vector2 p = new Vector2 (point.x, point.z);
		return Contains (p);
	}
	
	
	/// <summary>
	/// Edges count as inside, so a point exactly on the border is contained.
	/// </summary>
	public bool Contains (Vector2 point)
	{
		//If point is outside
		if (((point.x < corner.x) || (point.x > (corner.x + width))) || ((point.y < corner.y) || (point.y > (corner.y + height)))) {
			return false;
		}
		//If it is inside
		return true;
	}
	
	public enum RespectivePosition
	{
		Inside,
		LeftSide,
		TopSide,
		RightSide,
		BottomSide
	};
	
	public RespectivePosition GetRespectivePosition (Vector3 point)
	{
		if (Contains (point)) {
			return RespectivePosition.Inside;
		}
		// Checked before x, so a point outside diagonally, such as below and to the left, reports
		// BottomSide or TopSide.
		if (point.z < corner.y) {
			return RespectivePosition.BottomSide;
		} else if (point.z > (corner.y + height)) {
			return RespectivePosition.TopSide;
		} else if (point.x < corner.x) {
			return RespectivePosition.LeftSide;
		}
		return RespectivePosition.RightSide;
	}
	
	
	public Vector3 GetNearestPoint (Vector3 point)
	{
		point.x = Mathf.Clamp (point.x, corner.x, corner.x + width);
		point.z = Mathf.Clamp (point.z, corner.y, corner.y + height);
		return point;
	}
	
	public Vector3 GetNearestPoint (Vector3 point, float offset)
	{
		// Keeps the point at least offset inside every edge; y is left unchanged.
		point.x = Mathf.Clamp (point.x, corner.x + offset, corner.x + width - offset);
		point.z = Mathf.Clamp (point.z, corner.y + offset, corner.y + height - offset);
		return point;
	}
	
	public void BuildGrid (int h_no, int v_no)
	{
		horizontal_parts = h_no;
		vertical_parts = v_no;
		h_spacing = width / (float)h_no;
		v_spacing = height / (float)v_no;
	}
	
	public int GetGridNo (Vector3 pos)
	{
		Vector2 v2 = new Vector2 (pos.x, pos.z);
		return GetGridNo (v2);
	}
	
	public int GetGridNo (Vector2 pos)
	{
		if (!Contains (pos)) {
			return -1;
		}
		
		// Example: a 10 by 6 rect with BuildGrid(5, 3) has spacing 2; a point 5 along and 3 up
		// gives i = ceil(2.5) = 3 and j = ceil(1.5) = 2, so cell (2-1)*5+3 = 8.
		float hx = (pos.x - corner.x) / h_spacing;
		// A point exactly on the lower or left edge counts in the first column or row.
		int i = Mathf.Clamp (Mathf.CeilToInt (hx), 1, int.MaxValue);
		
		float vy = (pos.y - corner.y) / v_spacing;
		int j = Mathf.Clamp (Mathf.CeilToInt (vy), 1, int.MaxValue);
		
		return (j - 1) * horizontal_parts + i;
	}
	
	public int GetAbsoulateGridNo (Vector3 pos)
	{
		Vector2 v2 = new Vector2 (pos.x, pos.z);
		return GetAbsoulateGridNo (v2);
	}
	
	public int GetAbsoulateGridNo (Vector2 pos)
	{
		// Clamping first maps points outside the rect to the nearest border cell instead of
		// returning -1.
		pos.x = Mathf.Clamp (pos.x, corner.x, corner.x + width);
		pos.y = Mathf.Clamp (pos.y, corner.y, corner.y + height);
		
		float hx = (pos.x - corner.x) / h_spacing;
		int i = Mathf.CeilToInt (hx);
		i = Mathf.Clamp (i, 1, int.MaxValue);
		
		float vy = (pos.y - corner.y) / v_spacing;
		int j = Mathf.CeilToInt (vy);
		j = Mathf.Clamp (j, 1, int.MaxValue);
		
		return (j - 1) * horizontal_parts + i;
	}
	
	//inverse co-ordinate for away team
	public Vector2 GetCoOrdinateFromPoint (int p, bool inverseCoOrdinate)
	{
		// Inversion reflects the cell center through the rect center: with corner 0,0, size 10 by
		// 6 and a 5 by 3 grid, cell 1 at (1,1) becomes (9,5), the center of cell 15.
		Vector2 vec = GetCoOrdinateFromPoint(p);
		if(inverseCoOrdinate)
		{
			Vector2 center = GetCenterInSpaceV2();
			return new Vector2()
			{
				x = (center.x * 2f) - vec.x,
				y = (center.y * 2f) - vec.y
			}; 
		}
		return vec;
	}
	
	public Vector2 GetCoOrdinateFromPoint (int p)
	{
		// Column (p-1) mod horizontal_parts and row floor((p-1)/horizontal_parts) locate the cell,
		// plus half a spacing to reach its center; cell 8 in the grid above yields (5,3).
		float x = corner.x + ((p - 1) % horizontal_parts) * h_spacing + h_spacing / 2f;
		float y = corner.y + ((int)(Mathf.FloorToInt((float)(p - 1) / (float)horizontal_parts)) * v_spacing) + v_spacing / 2f;
		return new Vector2 (x, y);
	}
	
	public Vector3 GetCoOrdinateFromPoint (int p, float yPos)
	{
		Vector2 pos = GetCoOrdinateFromPoint (p);
		return new Vector3 (pos.x, yPos, pos.y);
	}
	
	public float GetHorizontalSpacing ()
	{
		return h_spacing;
	}
	
	public float GetVerticalSpacing ()
	{
		return v_spacing;
	}

	public override string ToString ()
	{
		return string.Format("x:{0}, y:{1}, w:{2}, h:{3}", this.corner.x, this.corner.y, this.width, this.height);
	}
}

/*
 * A mutable integer x,y pair with value equality, usable as a hash key.
 */
using System;

public struct Posn: IEquatable<Posn>
{
	public int x;
	public int y;

	public Posn(int _x, int _y)
	{
		x = _x;
		y = _y;
	}

	public void SetX(int newX)
	{
		x = newX;
	}
	
	public void SetY(int newY)
	{
		y = newY;
	}

	public override bool Equals (object obj)
	{
		if (obj == null)
		{
			return false;
		}

		Posn otherPosn = (Posn)obj;

		return ((this.x == otherPosn.x) && (this.y == otherPosn.y));
	}

	public override int GetHashCode ()
	{
		// (1,0) hashes to 13 and (0,1) hashes to 91; (7,0) also gives 91.
		return (x * 13) + (y * 91);
	}

	public bool Equals (Posn other)
	{
		return ((this.x == other.x) && (this.y == other.y));
	}
}

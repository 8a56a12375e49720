/*
 * Quadratic easing in double precision: each method maps elapsed time t of duration d to b plus a
 * share of change c, with t/d as progress.
 */
using UnityEngine;

public static class GoEaseQuadraticDouble
{
	#region easeIn quad

	public static double EaseIn( double t, double b, double c, double d )
	{
		return c * ( t /= d ) * t + b;
	}

	#endregion

	#region easeOut quad

	public static double EaseOut( double t, double b, double c, double d )
	{
		return -c * ( t /= d ) * ( t - 2 ) + b;
	}

	#endregion

	#region easeInOut quad

	public static double EaseInOut( double t, double b, double c, double d )
	{
		if( ( t /= d / 2 ) < 1 )
			return c / 2 * t * t + b;
		
		return -c / 2 * ( ( --t ) * ( t - 2 ) - 1 ) + b;
	}

	#endregion
}

/*
 * Draws a debug arrow as a shaft from pos to pos + direction, plus two head strokes that start at
 * a point along the shaft. The overloads without a color use white, and all of them pass to
 * DrawArrowEnd, which draws through Gizmos when gizmos is true and through Debug.DrawLine
 * otherwise.
 */
using UnityEngine;

public static class DrawArrow 
{
	public static void ForGizmo(Vector3 pos, Vector3 direction, float arrowHeadLength = 0.25f, float arrowHeadAngle = 20.0f, float arrowPosition = 0.5f) {
		ForGizmo( pos, direction, Color.white, arrowHeadLength, arrowHeadAngle, arrowPosition );
	}

	/// <summary>
	/// Gizmos drawing only takes effect when it is called from OnDrawGizmos or
	/// OnDrawGizmosSelected.
	/// </summary>
	public static void ForGizmo(Vector3 pos, Vector3 direction, Color color, float arrowHeadLength = 0.25f, float arrowHeadAngle = 20.0f, float arrowPosition = 0.5f) 
	{
		DrawArrowEnd( true, pos, direction, color, arrowHeadLength, arrowHeadAngle, arrowPosition );
	}

	public static void ForDebug(Vector3 pos, Vector3 direction, float arrowHeadLength = 0.25f, float arrowHeadAngle = 20.0f, float arrowPosition = 0.5f) {
		ForDebug( pos, direction, Color.white, arrowHeadLength, arrowHeadAngle, arrowPosition );
	}

	public static void ForDebug(Vector3 pos, Vector3 direction, Color color, float arrowHeadLength = 0.25f, float arrowHeadAngle = 20.0f, float arrowPosition = 0.5f) {
		DrawArrowEnd( false, pos, direction, color, arrowHeadLength, arrowHeadAngle, arrowPosition );
	}

	static void DrawArrowEnd(bool gizmos, Vector3 pos, Vector3 direction, Color color, float arrowHeadLength = 0.25f, float arrowHeadAngle = 20.0f, float arrowPosition = 0.5f) {
		// arrowPosition picks where the head starts: with pos (0,0,0), direction (0,0,4) and
		// arrowPosition 0.5, position is (0,0,2), and a value of 1 puts it at the tip.
		var position = Vector3.Lerp( pos, pos + direction, arrowPosition );
		var pointA = direction + ( position - pos + direction ) * 0.5f;
		var pointAExtend = pointA - Quaternion.AngleAxis( arrowHeadAngle, Vector3.up ) * Vector3.forward * 0.75f;
		var pointB = direction + ( position - pos + direction ) * 0.5f;
		var pointBExtend = pointB - Quaternion.AngleAxis( -arrowHeadAngle, Vector3.up ) * Vector3.forward * 0.75f;
		// A rotation facing from the tip back toward pos, used to turn the two head offsets.
		var quaternion = Quaternion.LookRotation(pos - (pos + direction), Vector3.up);
		pointAExtend = quaternion * pointAExtend;
		pointBExtend = quaternion * pointBExtend;
		Vector3 v1 = pointAExtend - pointA, v2 = pointBExtend - pointB, v3 = v1 + v2;
		// Moves each head end by arrowHeadLength along the direction of v3.
		pointA = pointA + ( v3.normalized * arrowHeadLength );
		pointB = pointB + ( v3.normalized * arrowHeadLength );

		if (gizmos) {
			// Gizmos.color is global, so it stays set after this call.
			Gizmos.color = color;
			Gizmos.DrawLine( pos, pos + direction );
			Gizmos.DrawLine( position, position + pointA );
			Gizmos.DrawLine( position, position + pointB );
		}
		else {
			// Without a duration argument, each line lasts one frame.
			Debug.DrawLine( pos, pos + direction, color );
			Debug.DrawLine( position, position + pointA, color );
			Debug.DrawLine( position, position + pointB, color );
		}
	}
}

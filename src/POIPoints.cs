using System.Collections.Generic;

/// <summary>
/// The points of interest (covers, exits, ...) of the loaded level, as the AI director hands them out.
/// </summary>
public class POIPoints
{
    public readonly List<PointOfInterest> points;

    public POIPoints(IEnumerable<PointOfInterest> points)
    {
        this.points = new List<PointOfInterest>(points);
    }
}

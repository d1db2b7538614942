/*
 * Holds a position as latitude, longitude and elevation.
 */
namespace MCAIOx
{
public class Location
{
    public double Latitude;
    public double Longitude;
    public double Elevation;
}
}

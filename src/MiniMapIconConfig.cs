/// <summary>
/// Mini map icon config.
/// </summary>
public class MiniMapIconConfig
{
    public string name;
    public string matName;
    public double posX;
    public double posY;
    public double posZ;
    public double scaleX;
    public double scaleY;
    public double scaleZ;
}

using UnityEngine;

/// <summary>
/// Frame range and timing for a sprite animation. The interval fields bound a random pause between
/// plays.
/// </summary>
public struct UVAnimStruct
{
    public int UVstart;             //the animation frame begin
    public int UVend;               //the animation frame end
    public float UVspeed;           //the frame speed
    public float UVintervalMin;     //the random minimum interval of two
    public float UVintervalMax;     //the random maximum interval of two
    public bool UVneedReturn;       //the if it needs to return

    public UVAnimStruct(int start, int end, float speed, float intervalMin, float intervalMax, bool needReturn)
    {
        this.UVstart = start;
        this.UVend = end;
        this.UVspeed = speed;
        this.UVintervalMin = intervalMin;
        this.UVintervalMax = intervalMax;
        this.UVneedReturn = needReturn;
    }

    /// <summary>
    /// Short form with no pause between plays and no return.
    /// </summary>
    public UVAnimStruct(int start, int end, float speed)
    {
        this.UVstart = start;
        this.UVend = end;
        this.UVspeed = speed;
        this.UVintervalMin = 0;
        this.UVintervalMax = 0;
        this.UVneedReturn = false;
    }
}

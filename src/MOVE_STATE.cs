/// <summary>
/// Move states of BattleMoveComponent. Int constants, as the component keeps its state in an int
/// field; 5 (set directly by InitRetreat) is the retreat.
/// </summary>
public class MOVE_STATE
{
    public const int STAND = 0;
    public const int ROTATE = 1;
    public const int MOVE = 2;
    public const int ROTATE2 = 3;
}

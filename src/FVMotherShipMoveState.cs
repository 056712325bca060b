/// <summary>
/// Move states of FVMotherShipMoveComponent. Int constants, as the component keeps its state in an
/// int field and also sets it directly (GoTarget sets 2, rotate to point).
/// </summary>
public class FVMotherShipMoveState
{
    public const int FVMS_MOVE_STATE_STOP = 0;
    public const int FVMS_MOVE_STATE_MOVE = 1;
    public const int FVMS_MOVE_STATE_ROTATE_TO_POINT = 2;
    public const int FVMS_MOVE_STATE_ROTATE_TO_DIR = 3;
    public const int FVMS_MOVE_STATE_RETREAT = 4;
}

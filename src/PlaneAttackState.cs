/// <summary>
/// States of PlaneAttackComponent, stored as int: 1 turns to the target, 2 flies at it, 3 turns back
/// to the owner, 4 flies back, 5 circles the owner.
/// </summary>
public enum PlaneAttackState
{
    FaceToTarget = 1,
    MoveToTarget = 2,
    FlyToParent = 3,
    MoveToParent = 4,
    FlyAround = 5,
}

/*
 * Groups integer constants for movement states, merchant movement and movement attributes. The
 * MoveType values 1 to 5 match the raw numbers the move components store in m_state: stop, face
 * target, move, final turn and retreat.
 */
using UnityEngine;

public class MoveConfig {

    public class MoveType//move type
    {
        public const int k_None = 0;
        public const int k_Stop = 1;
        public const int k_FaceToTarget = 2;
        public const int k_MoveToTarget = 3;
        public const int k_ReachTargetRotate = 4;
        public const int k_Retreat = 5;
        public const int k_RotateToAngle = 6;

        public const int k_PreRotateToFly = 7;
        public const int k_Fly_Takeoff = 8;
        public const int k_Flying = 9;
        public const int k_Fly_Land = 10;
    };

    public class MerchantMove
    {
        public const int k_Stay = 1;
        public const int k_Leave = 2;
        public const int k_Come = 3;
        public const int k_Destroy = 4;
    };

    public class MoveAttribute
    {
        public const int k_Normal = 0;
        public const int k_MoveOut = 1;
        public const int k_MoveIn = 2;
        public const int k_MoveSlow = 3;
    };
}

/*
 * Integer codes for a base's state, from normal through battle lost or won.
 */
using UnityEngine;

public class BaseConfig {
	// state of base
	public class BaseState
	{
		public const int k_normal = 0;
		public const int k_inBattle = 1;
		public const int k_battleFail = 2;
		public const int k_battleWin = 3;
	};
}

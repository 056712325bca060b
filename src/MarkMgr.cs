/*
 * Declares a two-point Line whose Swap exchanges its ends in place. Also declares GlobalConst,
 * which holds slot indexes into building data arrays with their counts, an object layer number,
 * and four direction codes numbered clockwise from up.
 */
using UnityEngine;


public struct Line{
	public Vector3 p1;
	public Vector3 p2;
	
	public Line(Vector3 p1 , Vector3 p2){
		this.p1 = p1;
		this.p2 = p2;
	}
	
	/// <summary>
	/// Line is a struct, so Swap changes only the variable it is called on. A copy taken before the
	/// call keeps the old order.
	/// </summary>
	public void Swap(){
		Vector3 t = p1;
		p1 = p2;
		p2 = t;
	}
}

public static  class GlobalConst  {

	public const int BUILDING_DBID_INDEX = 0;
	public const int BUILDING_ID_INDEX = 1;
	public const int BUILDING_TILE_X_INDEX = 2;
	public const int BUILDING_TILE_Y_INDEX = 3;
	public const int BUILDING_STATE_INDEX = 4;
	public const int BUILDING_FLAG_INDEX = 5;

	/// <summary>
	/// The number of building index slots above, which is the length an array needs to hold all of
	/// them.
	/// </summary>
	public const int BUILDING_INDEX_COUNT = 6;
	

	/* For City Kaizo*/
	
	public const int BUILDING_COMMON_MAIN_ID_INDEX = 0;
	public const int BUILDING_COMMON_WIDTH_INDEX = 1;
	public const int BUILDING_COMMON_HEIGHT_INDEX = 2;
	public const int BUILDING_COMMON_CAN_MOVE_INDEX = 3;
	
	public const int BUILDING_COMMON_INDEX_COUNT = 4;
	
	/* For City Animation*/
	public const int MapCityBuilding_ID = 0;
	public const int MapCityBuilding_TileX = 1;
	public const int MapCityBuilding_TileY = 2;
	public const int MapCityBuilding_Count = 3;

	public static readonly int LAYER_OBJ = 31;

	public const int DIR_UP = 0;
	public const int DIR_RIGHT = 1;
	public const int DIR_DOWN = 2;
	public const int DIR_LEFT = 3;
}

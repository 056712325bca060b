/*
 * Shared layout numbers for a 40 by 40 city tile grid, a physical grid ten times finer, road-edge
 * flags, four rotation codes and tunable static scales and limits. The nested struct turns a world
 * position into tile coordinates using TileStartX, TileStartY and CityTileSide, then flattens them
 * into a row-major index, so TileStartX and TileStartY must be set before converting.
 */
using UnityEngine;

public class CityTileConfig : MonoBehaviour {
	public const int AllCityTileWidthCount = 40;
	public const int AllCityTileHeightCount = 40;
	public const int CityPetWidthCount = 12;
	public const int CityPetHeightCount = 12;
	public const int PhyTileMutiple = 10;
	public const int BUILDING_ID_RADIX = 1000;
	public const int CityTileAmountPerRow = AllCityTileWidthCount;
	public const int CityTileAmountPerLine = AllCityTileHeightCount;
	public const int phyX_NumPerLine = AllCityTileWidthCount * PhyTileMutiple;
	public const int phyY_NumPerLine = AllCityTileHeightCount * PhyTileMutiple;
	/// <summary>
	/// Edge flags are distinct powers of two, so several sides fit in one int by bitwise OR, e.g.
	/// top and left give 5.
	/// </summary>
	public const int roadTop = 1;
	public const int roadRight = 2;
	public const int roadLeft = 4;
	public const int roadBottom = 8;
	public const int roadWidthAndHeight = 1;
	public const float cityBirdScale = 0.04f;
	public const float mTowerBirdScale = 0.15f;
	public const int dir_0 = 0;
	public const int dir_90 = 1;
	public const int dir_180 = 2;
	public const int dir_270 = 3;

	public static float BuildingArrowHeight;
	public static float TileStartX;
	public static float TileStartY;

	public static float BuildingScale = 0.75f;
	public static float BuildingPopScale = 0.7f;
	public static float CityTileSide = 0.025f;
	public static float MoveThreshold = 0.55f;
	public static float CityTileHeight = 0.07f;
	public static float CityTileBaseHeight = 0.02f;
	public static float CityTileBaseLowOffY = -0.05f;
	public static float MapCityBuildInitScale = 0.2f;
	public static float BuildingBaseHeight = -0.01f;
	public static float CameraLimitX = 8f;
	public static float CameraLimitY = 8f;

	public struct citytilestruct {
		public cityTileStatus stat;
		public int coordX;
		public int coordY;
		public float posX;
		public float posY;

		public void ConvertPosToCoord(){
			// Subtracting 0.5 before rounding maps a tile-centre position to its tile: with
			// CityTileSide 0.025, posX = TileStartX + 0.0375 gives 1.5 - 0.5 = 1, so coordX is 1.
			// Nothing is clamped here.
			int x = Mathf.RoundToInt((posX - TileStartX) / CityTileSide - 0.5f);
			int y = Mathf.RoundToInt((posY - TileStartY) / CityTileSide - 0.5f);
			coordX = x;
			coordY = y;
		}

		public int GetAllTileIndex(){
			// Off-grid coordinates give -1; otherwise the index is row-major, e.g. coordX 3,
			// coordY 2 gives 2 * 40 + 3 = 83.
			if(coordX < 0 || coordY < 0){
				return -1;
			}
			if(coordX >= AllCityTileWidthCount || coordY >= AllCityTileHeightCount){
				return -1;
			}
			int x = coordX;
			int y = coordY;
			return y * AllCityTileWidthCount + x;
		}
	}

	public enum cityTileStatus {
		state_useless = -1,
		state_free = 0,
		state_hold = 1,
		state_conflict = 2,
		state_hasBuilding = 3,
	}
}

/*
 * Moves and zooms an image mesh behind a square crop region of half-side radius centred on the
 * screen. Touch handlers only set targets and flags: setOffset or setTwoPointBegin runs at touch
 * start, dragImage or zoomImage while the fingers move, and TouchUp at release. Update then moves
 * the mesh or the main camera toward those targets each frame. A drag follows the finger while the
 * mesh's projected corners enclose the square, and is damped once they do not. On release the mesh
 * springs back, and a camera height outside 15..38 returns to the nearer limit.
 */
using UnityEngine;


public class EditAvatarView : MonoBehaviour
{
	//Mouse
	private Vector3 _vec3TargetScreenSpace;        // Screen space position of the mouse.

	//private fields
	private Vector3 _vec3TargetWorldSpace;         // World space position of the mouse.
	private Transform _trans;                       // Cached transform of an actor object.

	private Vector3 _vec3MouseScreenSpace;         // Screen space position of the mouse.
	private Vector3 _vec3Offset;                   // Distanc between where mouse grabbed and objects pivot point.

	/// <summary>
	/// Screen positions of the mesh corners. dragImage refreshes them and TouchUp reuses them to
	/// compute the rebound.
	/// </summary>
	private Vector3 rightUp;
	private Vector3 leftUp;
	private Vector3 rightBottom;
	private Vector3 leftBottom;

	//向外发送当前图片的大小和位置
	public int radius;//截取半径
	int screenCenterX ;//屏幕中心点
	int screenCenterY ;
	float sizeX;  //图片大小
	float sizeY;
	float sizeZ;
	bool rebound = false;	//碰到反弹
	public float distance;	//边界范围

	//取图获取MAINCAMERA
	private Camera mainCamera;

	//照像机
	public GameObject avatarCamera;	

	//移动全局变量
	bool isMoving;
	bool isZoom;	//缩放移动状态
	bool zoomRebound = false;	//缩放反弹状态
	float offsetX;	//两顶点的坐标差
	float offsetY;
	Vector2 beginTouch1;
	Vector2 beginTouch2;
	Vector3 _vec3TargetPosition;	//仅移动使用的本地坐标
	Vector3 _vec3ReboundWorldSpace;	//含有反弹的DRAGIMAGE
	Vector3 _vec3CameraTargetPosition;
	/// <summary>
	/// The mesh's screen position at the moment it first stopped enclosing the square. Damped drags
	/// are measured from this point.
	/// </summary>
	Vector3 notContainVector;
	bool contain = true;
	/// <summary>
	/// A zoom may overshoot 15 or 38 toward the hard values 12 and 41. TouchUp then sets
	/// zoomRebound to pull the camera back to 15 or 38.
	/// </summary>
	float miniCameraY = 15;	//限制照相机的缩小O
	float mostMiniCameraY = 12;	//最小的照相机的Y 值
	float maxCameraY = 38;	//限制照相机的增大
	float mostMaxCameraY = 41;// 最大的照相机的Y的值
	
	// Use this for initialization
	void Start () {
		screenCenterX = Screen.width / 2;
		screenCenterY = Screen.height / 2;
		mainCamera = ImageEffectsDrawer.getInstance ().m_photoEditor.GetComponent<AvatarImage> ().m_mainCamera;
		// The world size is computed once from mesh bounds times scale, so later scale changes are
		// not reflected here.
		sizeX = this.gameObject.GetComponent<MeshFilter> ().mesh.bounds.size.x * this.gameObject.transform.localScale.x;	//p习惯使用具体缩放值计算
		sizeY = this.gameObject.GetComponent<MeshFilter> ().mesh.bounds.size.y * this.gameObject.transform.localScale.y;
		sizeZ = this.gameObject.GetComponent<MeshFilter> ().mesh.bounds.size.z * this.gameObject.transform.localScale.z;
	}

	void Update ()
	{
		if (isMoving) {
			// With t of 1, Lerp returns the target, so moves and zooms jump in a single frame. The
			// rebound uses 0.1 and covers a tenth of the remaining distance per frame.
			this.transform.position  = Vector3.Lerp (this.transform.position, _vec3TargetPosition, 1f);
			if (Vector3.Distance (this.transform.position, _vec3TargetPosition) < 0.001) {
				isMoving = false;
			}
		}
		
		// Rebound clears isMoving and zoom clears isMoving, so a pending drag target stops being
		// applied once either starts.
		if (rebound) {
			isMoving = false;
			this.transform.position = Vector3.Lerp(this.transform.position, _vec3ReboundWorldSpace, 0.1f);
			if (Vector3.Distance (this.transform.position, _vec3ReboundWorldSpace) < 0.001) {
				rebound = false;
			}
		}
		
		if (isZoom) {
			isMoving = false;
			mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, _vec3CameraTargetPosition, 1f);
			if (Vector3.Distance (mainCamera.transform.position, _vec3CameraTargetPosition) < 0.001) {
				isZoom = false;
			}
		}
		if (zoomRebound) {
			isZoom = false;
			if (mainCamera.transform.position.y < miniCameraY) {
				_vec3CameraTargetPosition = new Vector3 (mainCamera.transform.position.x, miniCameraY, mainCamera.transform.position.z);
				mainCamera.transform.position = Vector3.Lerp (mainCamera.transform.position, _vec3CameraTargetPosition, 1f);
				if (Vector3.Distance (mainCamera.transform.position, _vec3CameraTargetPosition) < 0.001) {
					zoomRebound = false;
				}
			}
			if (mainCamera.transform.position.y > maxCameraY) {
				_vec3CameraTargetPosition = new Vector3 (mainCamera.transform.position.x, maxCameraY, mainCamera.transform.position.z);
				mainCamera.transform.position = Vector3.Lerp (mainCamera.transform.position, _vec3CameraTargetPosition, 1f);
				if (Vector3.Distance (mainCamera.transform.position, _vec3CameraTargetPosition) < 0.001) {
					zoomRebound = false;
				}
			}
		}
	}
	
	//当操作双点的时候判断他们的位置比
	public void setTwoPointBegin(Vector2 touch1, Vector2 touch2){
		beginTouch1 = touch1;
		beginTouch2 = touch2;
	}

	//当touch开始的时候确定偏移量
	public void setOffset (Vector2 Point)
	{  
		//将世界坐标转换为屏幕坐标
		_vec3TargetScreenSpace = mainCamera.WorldToScreenPoint (this.gameObject.transform.position);
		// The grab offset in screen pixels keeps the touched point of the image under the finger
		// during dragImage.
		offsetX = Point.x - _vec3TargetScreenSpace.x;
		offsetY = Point.y - _vec3TargetScreenSpace.y;
	}
	//记录非正常状态下图片的偏移量
	public void setNotContain(){
		_vec3TargetScreenSpace = mainCamera.WorldToScreenPoint (this.gameObject.transform.position);
		notContainVector = _vec3TargetScreenSpace ;
	}

	//拖拽
	public void dragImage (Vector2 Point)
	{
		isMoving = true;
		Transform edit_trans = this.gameObject.transform;
		rebound = false;
		// This projection's z is kept when the target is built, so ScreenToWorldPoint returns a
		// point at the mesh's current depth.
		this._vec3TargetScreenSpace = mainCamera.WorldToScreenPoint (edit_trans.position);//获取彩图的中心位置在屏幕中的映射
		rightUp = mainCamera.WorldToScreenPoint (new Vector3 (edit_trans.position.x - sizeX/2, edit_trans.position.y, edit_trans.position.z - sizeZ/2));
		leftUp = mainCamera.WorldToScreenPoint (new Vector3 (edit_trans.position.x + sizeX/2, edit_trans.position.y, edit_trans.position.z - sizeZ/2));
		rightBottom = mainCamera.WorldToScreenPoint (new Vector3 (edit_trans.position.x - sizeX/2, edit_trans.position.y, edit_trans.position.z + sizeZ/2));
		leftBottom = mainCamera.WorldToScreenPoint (new Vector3 (edit_trans.position.x + sizeX/2, edit_trans.position.y, edit_trans.position.z + sizeZ/2));
		//判断上一状态
		if (containEditArea (leftBottom, leftUp, rightBottom, rightUp )) {
			//当状态为包容状态时执行
			contain = true;	//记录状态<移出边界--更改--回复包容--存在运算量>
			this._vec3TargetScreenSpace.x = Point.x - offsetX;
			this._vec3TargetScreenSpace.y = Point.y - offsetY;
			_vec3TargetWorldSpace = mainCamera.ScreenToWorldPoint (this._vec3TargetScreenSpace );
			_vec3TargetPosition = _vec3TargetWorldSpace;
		} else {
			// The anchor is taken only on the transition out of the enclosing state, not on every
			// damped frame.
			if(contain){
				setNotContain();
			}
			//当状态为非包容状态时执行
			contain = false;
			Vector2 Center = new Vector2(screenCenterX, screenCenterY);
			float calculatorX = Point.x - offsetX - notContainVector.x;	//改用接触屏幕的点x方向变量值
			float calculatorY = Point.y - offsetY - notContainVector.y;
			// Finger travel beyond the anchor is scaled by 60 over (Screen.width/2 - radius). With
			// width 1080 and radius 300, a 240-pixel move shifts the target by 60 pixels.
			this._vec3TargetScreenSpace.x = notContainVector.x + (calculatorX  )/ (Screen.width / 2 - radius) * 60;
			this._vec3TargetScreenSpace.y = notContainVector.y + (calculatorY )/ (Screen.height / 2 - radius) * 60;
			this._vec3TargetWorldSpace = mainCamera.ScreenToWorldPoint (this._vec3TargetScreenSpace );
			_vec3TargetPosition= _vec3TargetWorldSpace ;
		}
	}
	
	public void TouchUp ()
	{
		if (!contain) {
			// The mesh centre is taken as the midpoint of two opposite projected corners.
			Vector2 centerPoint = new Vector2((leftBottom.x +  rightUp.x ) /2, (leftBottom.y + rightUp.y)/2) ;
			float reboundX = centerPoint.x;
				float reboundY = centerPoint.y;
			float distX = Mathf.Abs(centerPoint.x - (screenCenterX -radius) );
			float distX2 = Mathf.Abs(centerPoint.x - (screenCenterX + radius) );
			// The centre is compared with the left and right edges of the square. A shift happens
			// only when the centre lies more than 2·radius from the farther edge. With
			// screenCenterX 540 and radius 300 the edges are 240 and 840. A centre at 1000 gives
			// distances 760 and 160, and leftBottom.x at 400 gives reboundX 1000 - 160 = 840.
			if (distX >= distX2) {
				if(distX > (radius*2))
				reboundX = centerPoint.x - (leftBottom.x - (screenCenterX - radius));
			} else {
				if(distX2 > (radius *2))
				reboundX = centerPoint.x + (screenCenterX + radius - rightBottom.x);
			}
			float distY = Mathf.Abs(centerPoint.y - (screenCenterY + radius));
			float distY2 = Mathf.Abs(centerPoint.y - (screenCenterY - radius));
			if(distY >= distY2){	//这个其实是反着的
				if(distY > (radius*2))
				reboundY = centerPoint.y + (screenCenterY + radius - leftUp.y);
			}
			else{
				if(distY2 > (radius * 2))
				reboundY = centerPoint.y - (leftBottom.y - (screenCenterY -radius));
			}

			// The depth comes from the last drag projection, so the rebound target stays at the
			// mesh's depth.
			Vector3 screen = new Vector3(reboundX,reboundY, _vec3TargetScreenSpace.z );
			_vec3ReboundWorldSpace = mainCamera.ScreenToWorldPoint (screen );
			//反弹状态
			rebound = true;

		}
		// The zoom rebound is checked on every release, whether or not the mesh still enclosed the
		// square.
		if (mainCamera.transform.position.y < miniCameraY || mainCamera.transform.position.y > maxCameraY) {
			zoomRebound = true;
		}
	}

	//根据手指的拖动大小缩放图像
	public void zoomImage(Vector2 touch1, Vector2 touch2){
		Vector3 position = mainCamera.transform.position;
		// Finger spread is measured as a Manhattan distance. The baseline is reset at the end of
		// every call, so the 10-pixel threshold applies per call.
		float beginTemp = Mathf.Abs (beginTouch1.x - beginTouch2.x) + Mathf.Abs (beginTouch1.y - beginTouch2.y);
		//2) update状态下的y的长度
		float updateTemp = Mathf.Abs (touch1.x - touch2.x) + Mathf.Abs (touch1.y - touch2.y);
		//3)v3.New(x,y) new.y = Old.Y左 - ((new - old)/100); 返回边界值
		float temp = updateTemp - beginTemp;
		float newCameraY = 0;
		if (Mathf.Abs (temp) > 10) {
			isZoom = true;
			if (temp > 0) {
				// Each 100 pixels of added spread lowers the camera by one unit. Below 15 the
				// excess is compressed: from y 20, a temp of 800 reaches 15 after 500 pixels, and
				// the remaining 300 give 15 - 0.3·3 = 14.1.
				newCameraY = position.y - temp / 100;
				if (newCameraY < miniCameraY) {
					float tempY = (position.y - miniCameraY) * 100;
					temp = temp - tempY;
					newCameraY = miniCameraY - ((temp) / 1000) * (miniCameraY - mostMiniCameraY);
				}
			} else {
				newCameraY = position.y + Mathf.Abs (temp) / 100;
				if (newCameraY > maxCameraY) {
					float tempY = (maxCameraY - position.y) * 100;
					// The same compression applies above 38. From y 35, a temp of -600 leaves 300
					// pixels past 38, giving 38 + 0.3·3 = 38.9.
					newCameraY = maxCameraY + (Mathf.Abs (temp) - tempY) / 1000 * (mostMaxCameraY - maxCameraY);
				}
			}
			_vec3CameraTargetPosition = new Vector3 (position.x, newCameraY, position.z);
		}
		beginTouch1 = touch1;
		beginTouch2 = touch2;
	}
	
	/// <summary>
	/// Returns true only when v1 is below-left, v2 above-left, v3 below-right and v4 above-right of
	/// the square spanning screen centre ± radius.
	/// </summary>
	public bool containEditArea (Vector3 v1, Vector3 v2, Vector3 v3, Vector3 v4)
	{
		//计算p屏幕中心point为起点的长宽的范围的封闭性
		if (v1.x <= screenCenterX - radius && v1.y <= screenCenterY - radius 
			&& v2.x <= screenCenterX - radius && v2.y >= screenCenterY + radius 
			&& v3.x >= screenCenterX + radius && v3.y <= screenCenterY - radius 
			&& v4.x >= screenCenterX + radius && v4.y >= screenCenterY + radius) {
			return true;
		}
		return false;
	}
}

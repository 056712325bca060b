/*
 * Loads an image file into a texture for a mesh material and then scales testObject so that its
 * projected size fills the screen along one axis. The aspect ratio comes from testObject's
 * texture. dark_corner is scaled by the same factor. GetAvatar captures the main camera's
 * full-screen view and crops it to a circle, using the radius that the EditAvatarView on
 * edit_photo uses for its bounds test.
 */
using UnityEngine;
using System.IO;

public enum AvatarShape{
		Circle = 0,
		Rect = 1,
}

public class AvatarImage : MonoBehaviour {
	public static AvatarImage instance;
	public MeshRenderer  testObject;
	public ImageEffectsDrawer imageOne;
	public  GameObject dark_corner;
	public  GameObject high_light;
	public  GameObject edit_photo;
	public Camera m_mainCamera;

	public void showImage (string path, int width, int height ){
		try {
			FileStream fs = new FileStream(path,FileMode.Open,FileAccess.Read);//填写文件位置 //FileMode.Open尝试打开一个文件如果有一个文件 没有返回一个异常
			fs.Seek(0, SeekOrigin.Begin);	//(Int64, SeekOrigin)不让有空
			byte[] bytes = new byte[fs.Length] ;
			fs.Read(bytes,0, ( int ) fs.Length);
		fs.Close();
		fs.Dispose();
		fs = null ;
		// The size given here is only a starting point, because LoadImage resizes the texture to
		// the decoded image's dimensions.
		Texture2D tex = new Texture2D(width, height); 
		tex.LoadImage(bytes);
 		imageOne.sourceMesh.sharedMaterial.mainTexture = tex;
			// The x scale is set to the texture's aspect ratio before the mesh is measured. For
			// example, an 800×600 texture gives 1.333.
			testObject.transform.localScale = new Vector3 (testObject.sharedMaterial.mainTexture.width/(float)testObject.sharedMaterial.mainTexture.height,1,1);
			float sizeX = testObject.GetComponent<MeshFilter> ().mesh.bounds.size.x * testObject.transform.localScale.x;
			float sizeY = testObject.GetComponent<MeshFilter> ().mesh.bounds.size.y * testObject.transform.localScale.y;
			float sizeZ = testObject.GetComponent<MeshFilter> ().mesh.bounds.size.z * testObject.transform.localScale.z;

			Vector3 rightUp = m_mainCamera.WorldToScreenPoint (new Vector3 (testObject.transform.position.x + sizeX / 2, testObject.transform.position.y, testObject.transform.position.z + sizeY / 2));
			Vector3 leftBottom = m_mainCamera.WorldToScreenPoint (new Vector3 (testObject.transform.position.x - sizeX / 2, testObject.transform.position.y, testObject.transform.position.z - sizeY / 2));

			float screenWidth = Screen.width / (float)testObject.sharedMaterial.mainTexture.width;
			float screenHeight = Screen.height / (float)testObject.sharedMaterial.mainTexture.height;
			float temp = 1;
			// The axis with the smaller screen-to-texture ratio decides the fit. On a 1080×1920
			// screen with an 800×600 texture the ratios are 1.35 and 3.2, so the else branch
			// scales by Screen.height over the projected height.
			if (screenWidth > screenHeight) {
				temp = Screen.width / (rightUp.x - leftBottom.x);
				testObject.transform.localScale = new Vector3 (testObject.sharedMaterial.mainTexture.width / (float)testObject.sharedMaterial.mainTexture.height, 1, 1) * temp;

			} else {
				temp = Screen.height / (rightUp.y - leftBottom.y);
				testObject.transform.localScale = new Vector3 (testObject.sharedMaterial.mainTexture.width / (float)testObject.sharedMaterial.mainTexture.height, 1, 1) * temp;
			}

			dark_corner.transform.localScale = new Vector3 (temp +20, temp+20, 1);
	} 
		catch (IOException ex) {
		Debug.Log (ex.ToString () );
		}

	}
		public void GetAvatar(AvatarShape shape)
		{
		Texture2D texture = imageOne.RTImage(m_mainCamera, new Rect(0,0,Screen.width, Screen.height ) ); //摄像机对准的rect   
			switch(shape)
			{
				case AvatarShape.Circle:
				Debug.Log(edit_photo.GetComponent<EditAvatarView>().radius);
				imageOne.ToCircle(edit_photo.GetComponent<EditAvatarView>().radius, texture );
				break;
			}
		}
	
}

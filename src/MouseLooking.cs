using UnityEngine;
using UnityEngine.SceneManagement;

public class MouseLooking : MonoBehaviour 
{ 
	public float sensitivityX = 1F;
	public float sensitivityY = 1F;

	private float rotationX = 0F;
	private float rotationY = 0F;

	private float rotationXtemp = 0F;
	private float rotationYtemp = 0F;
	
	public float minimumX = -360F;
	public float maximumX = 360F;
	
	public float minimumY = -60F;
	public float maximumY = 60F;
	public float delayMouse = 1f;

	Quaternion originalRotation;
	private float stunY = 0;

	Vector2 controllerPositionTemp;
	Vector2 controllerPositionNext;

	public Texture2D tex;
	private Rect bounds;
	private int width;


	GamePlayController gpc;

	void Awake()
	{
		bounds = new Rect (0, 0, Screen.width / 6, Screen.height);
		
		if (!PlayerPrefs.HasKey("sens")) {
			
			PlayerPrefs.SetFloat("sens",0.4f);

		}
		Debug.Log ("Mouse looking called");

	}
	
	void Start ()
	{
		// Make the rigid body not change rotation
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;

		originalRotation = transform.localRotation;
		print ("Sensy" + PlayerPrefs.GetFloat("sens"));
		sensitivityX = PlayerPrefs.GetFloat("sens");
		sensitivityY = PlayerPrefs.GetFloat("sens");

		gpc = FindObjectOfType<GamePlayController> ();



	}

	void Update(){
		sensitivityY = sensitivityX;

		stunY += -stunY/20;



		for (int i = 0; i < Input.touchCount; i++) {
			if(Input.GetTouch(i).position.x < Screen.width *0.8f)
			{
				

				if(Input.GetTouch(i).phase == TouchPhase.Began) {
					controllerPositionNext = new Vector2(Input.GetTouch(i).position.x, Screen.height- Input.GetTouch(i).position.y);
					controllerPositionTemp = controllerPositionNext;
					
					break;
					
				}
				else{
					controllerPositionNext = new Vector2(Input.GetTouch(i).position.x, Screen.height- Input.GetTouch(i).position.y);
					Vector2 deltaTouchPosition = controllerPositionNext - controllerPositionTemp;
					rotationX = rotationXtemp + deltaTouchPosition.x * sensitivityX * Time.deltaTime;
					rotationY = rotationYtemp - deltaTouchPosition.y * sensitivityY * Time.deltaTime;
				
					controllerPositionTemp = Vector2.Lerp(controllerPositionTemp, controllerPositionNext, 0.5f);
					break;
			}
		}


	}

#if UNITY_EDITOR || UNITY_WEBGL	
    if (Input.GetKey(KeyCode.Mouse1))
        {
        // Read the mouse input axis
        rotationX = rotationXtemp + Input.GetAxis("Mouse X") * sensitivityX;
        rotationY = rotationYtemp - Input.GetAxis("Mouse Y") * sensitivityY; 
        }
#endif

		if (rotationX >= 360) {
			rotationX = 0;
			rotationXtemp = 0;
		}

		if (rotationX <= -360) {
			rotationX = 0;
			rotationXtemp = 0;
		}
		
		rotationX = ClampAngle (rotationX, minimumX, maximumX);
		rotationY = ClampAngle (rotationY, minimumY, maximumY);

		
		Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
		Quaternion yQuaternion = Quaternion.AngleAxis (rotationY + stunY, Vector3.left);

		transform.localRotation = originalRotation * xQuaternion * yQuaternion;

		rotationXtemp = rotationX;
		rotationYtemp = rotationY;
	}

	private void Stun(float val){
		stunY = val;

	
	}

	private static float ClampAngle (float angle, float min, float max)
	{

		if (angle < -360F)
		{
			angle += 360F;
		}
		if (angle > 360F)
		{
			angle -= 360F;
		}
		
		return Mathf.Clamp (angle, min, max);
	}
} 

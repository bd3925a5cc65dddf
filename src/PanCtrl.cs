/*
 * Turns a touch-dragged wheel. A touch that begins on the collider grabs the wheel by its finger
 * id. Each frame, the angle between the previous and current finger vectors, measured from the
 * wheel's screen centre, is added to a total clamped to ±360 degrees. The sprite is opaque while
 * held and drawn at 0.6 alpha otherwise. When that finger ends or is cancelled, the wheel eases
 * back toward 0 at backSpeed degrees per second.
 */
using UnityEngine;
    
    public class PanCtrl:MonoBehaviour {
	    /// <summary>
	    /// Public running total in degrees; positive means anticlockwise.
	    /// </summary>
	    public float angle = 0;
	    private float nowAngle = 0;
	    private Vector2 panCenter;
	    private Vector2 cPoint;

	    private Vector2 sPoint;
	    public Camera UIcamera;
	    private bool isTouch = false;
	
	    private int fId;
	    private Touch nowTouch;
	    private tk2dSprite sprite;
        public float backSpeed = 50.0f;

	    private int touchIndex = -1;
	    // Use this for initialization
	    void Start () {
		    Vector3 pos = UIcamera.WorldToScreenPoint(transform.position);
		    // The centre is taken once in Start, so later movement of the wheel or camera is not
		    // reflected in the vectors.
		    panCenter.Set(pos.x,pos.y);
		    Debug.Log(panCenter);
		    sprite = GetComponent<tk2dSprite> ();
		    sprite.color = new Color (1,1,1,0.6f); 
	    }
	
	    // Update is called once per frame
	    void Update () {
		    if(!isTouch)
		    {
                RaycastHit hit;
                Ray ray;
                bool isLook = false;
                Touch tempcontrol;
                for (int i=0; i<Input.touchCount; i++)
                {
                    tempcontrol = Input.GetTouch(i);
                    ray = UIcamera.ScreenPointToRay(tempcontrol.position);
                    isLook = GetComponent<Collider>().Raycast(ray, out hit, 100000000);
                    if (isLook && tempcontrol.phase == TouchPhase.Began)
			        {
				        isTouch = true;
				        sprite.color = new Color (1,1,1,1);
				        fId = tempcontrol.fingerId;
				        nowTouch = tempcontrol;
                        touchIndex = i;
                        cPoint.Set(nowTouch.position.x, nowTouch.position.y);
                        cPoint = cPoint - panCenter;
                        // Starting sPoint equal to cPoint means the grab frame adds no rotation.
                        sPoint = cPoint;
				        break;
			        }
		        }
		    }else{
                for (int i = 0; i < Input.touchCount; i++)
                {
                    Touch control = Input.GetTouch(i);
                    // The wheel is released only when that same finger ends or is cancelled.
                    if ((control.phase == TouchPhase.Ended || control.phase == TouchPhase.Canceled) && control.fingerId == fId)
                    {
                        isTouch = false;
                        sprite.color = new Color(1, 1, 1, 0.6f);
                        break;
                    }
                }
		    }
		
		    if(isTouch)
		    {
			    foreach(Touch t in Input.touches)
			    {
				    if(t.fingerId == fId)
				    {
					    cPoint = t.position;
				    }
			    }
			    cPoint = cPoint - panCenter;
			    int sign = 0;
                // Vector2.Angle is unsigned (0 to 180), so the cross product of the previous and
                // current vectors gives the direction: positive is anticlockwise, which adds. For
                // example, going from (1,0) to (1,1) gives 1, which adds +45 degrees.
			    if (sPoint.x * cPoint.y - sPoint.y * cPoint.x > 0) {
                    sign = 1;
			    }else{
				    sign =-1;
			    }	
			    nowAngle = sign * Vector2.Angle(cPoint,sPoint);
			    angle = angle + nowAngle;
			    nowAngle = 0;
			    sPoint = cPoint;
			    // The wheel can turn at most one full turn either way: 350 plus 20 stays at 360.
			    if(angle > 360)
			    {
				    angle = 360;
			    }
			    if(angle < -360)
			    {
				    angle = -360;
			    }
			    transform.rotation = Quaternion.Euler (new Vector3 (0,0,angle));
		    }else{
			    // At the default 50 degrees per second, a wheel at 90 takes 1.8 s to reach 0.
			    angle = Mathf.MoveTowards(angle, 0, backSpeed*Time.deltaTime);
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
		    }
	    }
    }

/*
 * Places the main camera at each of the controller's intro points in turn and turns it slowly for
 * spiningTime seconds. After the last point, or on a touch, LaunchGame sends StartSequence1 and
 * removes this component.
 */
using UnityEngine;
using System.Collections;

public class GameIntro : MonoBehaviour {
	
	public float spiningTime=10.0f;
	
	private Transform lookAt;
	private ArrayList pointList;
	private int currentIndex;
	private int totalPoint;
	private bool doSpining;
	private float timeLeft;
	
	void Start () {
		TouchToSkip touch = (TouchToSkip)gameObject.AddComponent("TouchToSkip");
	
		touch.targetListener = gameObject;
		touch.targetMessage = "LaunchGame"; 
		lookAt = GameController.GetInstance().transform;
		pointList =  GameController.GetInstance().IntroPointList;
		totalPoint = pointList.Count;

		SetNextPoint();
	}
	
	// Update is called once per frame
	void Update () {
		// this does the spinning if needed
		if ( doSpining )
		{
			timeLeft -= Time.deltaTime;
		
			// Rotate takes degrees, so the camera turns one degree per second, about 10 degrees
			// per point with the default.
			if ( timeLeft >= 0 )
				Camera.main.transform.Rotate(-Vector3.up * Time.deltaTime);
			else
			{
				doSpining=false;
				SendMessage("SetNextPoint");
			}
		}
	}
	
	void SetNextPoint()
	{
		timeLeft = spiningTime;
		Transform tempTransform=null;
		
		// An empty intro list launches the game on the first call.
		if ( currentIndex == totalPoint ) {
			LaunchGame();
			return;		
		}
		
		doSpining=true;
		
		tempTransform = (pointList[currentIndex] as GameObject).transform;
	
		Camera.main.transform.position = tempTransform.position;
		Camera.main.transform.rotation = tempTransform.rotation;
		
		currentIndex ++ ;
	}
	
	void LaunchGame()
	{
		GameController.GetInstance().SendMessage("StartSequence1");
		Destroy(this);
	}
}

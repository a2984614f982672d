/*
 * Makes an object wander around the first path point. After an optional StartMoveTime delay, it
 * picks a random point offset from PathList[0], walks there at RunSpeed, idles for a random time
 * and then picks again. The Animator "State" is 1 while walking and 0 while idle. Only PathList[0]
 * is used as the centre.
 */
using UnityEngine;
using System.Collections.Generic;

//怪物散步脚本，所有散步脚本统一为此脚本
public class MonsterStroll : MonoBehaviour {
	public List<Vector3> PathList=new List<Vector3>();
	public float AniSpeed=1;
	public float RunSpeed=1;
	public float StartMoveTime;
	public int minDistance=-100;
	public int maxDistance=100;
	public int minStopTime=1;
	public int maxStopTime=5;
	public bool isPingPong;
	string aniName="Run";
	int CurIndex;
	Transform _transform;
	Vector3 NextPoint;
	Vector3 StartPos;
	bool isBack;
	bool isRotation;
	Animator _ani;
	bool isRuning;
	void Awake()
	{
		_transform=this.transform;
		StartPos=_transform.position;
	}
	void Start () {
		_ani=GetComponent<Animator>();
		if(StartMoveTime>0)
		{
			if(_ani!=null){
				_ani.SetInteger("State",0);
				_ani.speed = AniSpeed;
			}
			Invoke("StartMove",StartMoveTime);
		}
		else
		{
			StartMove();
		}
	}

	void StartMove()
	{
		if(_ani!=null)
		{
			_ani.Play(aniName);
			_ani.speed = AniSpeed;
		}
		// An empty path disables the component, so Update and SetNextPoint never index an empty
		// list.
		if(PathList.Count==0)
		{
			this.enabled=false;
			return;
		}
		CurIndex=0;
		SetNextPoint();
	}
    
    void Update()
    {
		if(isRuning)
		{
        	// The step is capped at the remaining distance so it never overshoots: with RunSpeed 2
        	// and deltaTime 0.033, each frame moves 0.066 until less than that is left.
        	Vector3 forward= (NextPoint-_transform.position).normalized*Mathf.Min(RunSpeed * Time.deltaTime,(NextPoint-_transform.position).magnitude);
        	_transform.position += forward;
			if((_transform.position-NextPoint).magnitude<0.1f)
			{
				isRuning=false;
				if(_ani!=null)
				{
					_ani.SetInteger("State",0);
					_ani.speed = AniSpeed;
				}
				// The int Range excludes its max, so 1 and 5 give 1 to 4, scaled by 0.01 to
				// 0.01–0.04 seconds.
				float stopTime=Random.Range(minStopTime,maxStopTime)*0.01f;
           		Invoke("SetNextPoint",stopTime);
           	}
        }
    }
	
	void OnEnable()
	{
		CurIndex=0;
	}

	

	void SetNextPoint()
	{
		if(_ani!=null)
		{
			_ani.SetInteger("State",1);
			_ani.speed = AniSpeed;
		}
		isRuning=true;
		
		// Offsets are in hundredths: -100 to 99 becomes -1.0 to 0.99 units on x and z, and y is
		// kept from PathList[0].
		float disX=Random.Range(minDistance,maxDistance)*0.01f;
		float disZ=Random.Range(minDistance,maxDistance)*0.01f;
		NextPoint=new Vector3(PathList[0].x+disX,PathList[0].y,PathList[0].z+disZ);
		_transform.LookAt(NextPoint);
	}
	
	void OnDrawGizmosSelected()
	{
	}
}

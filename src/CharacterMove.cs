/*
 * Steers a unit through a list of waypoints and uses an RVO controller for local avoidance. The
 * list is read back to front: the last entry is the current waypoint and is dropped within 0.3
 * units while another entry remains, so the first entry, the destination, is never removed.
 * RestartMove, MoveToNext and StopMove set the path and unlock or lock the controller, while
 * onUpdate or onMoveToNextUpdate, called from outside each frame, turn the path into a velocity.
 * Wave geometry comes from FightScenePoint through the wave number set by SetFirstPoint.
 */
using XLua;
using System.Collections.Generic;
using UnityEngine;


[LuaCallCSharp(XLua.GenFlag.No)]
public class CharacterMove : MonoBehaviour
{
    /// <summary>
    /// Cast from SetLayer's int argument; only the two hero values set a forward direction.
    /// </summary>
    enum HeroType
    {
        None = 0,
        MineHero = 1,
        EnemyHero = 2,
        MineSoldier = 11,
        EnemySoldier = 12,
    }

	/// <summary>
	/// 移动到目标距离小于需要停止的距离
	/// </summary>
	public float m_fEndReachedDistance;

	public float m_fSpeed = 4;

    /// <summary>
    /// 是否瞬时移动
    /// </summary>
    public bool m_bMoveImmediate;

    [SerializeField]
    HeroType _heroType;

    // 对局移动管理
    [SerializeField]
    private Pathfinding.RVO.RVOController m_controller;

    [SerializeField]
    private UnityEngine.Transform _transform;

	// 目标跟随
	[SerializeField]
	Transform _Target;
	[SerializeField]
	float _fTimeCheckNotMove;

	public Seeker m_seeker;

    [SerializeField]
    List<Vector3> _vectorPath = new List<Vector3>();

    /// <summary>
    /// Reads the last entry, which is the current waypoint, so callers check that the list is
    /// non-empty first.
    /// </summary>
    [SerializeField]
    Vector3 _vecMovePos
    {
        get
        {
            int curnum = _vectorPath.Count;
            return _vectorPath[curnum - 1];
        }
    }
    [SerializeField]
    bool _bMove;
    [SerializeField]
    private Vector3 _endMovePos;
    [SerializeField]
    bool _firstMove;
    [SerializeField]
    bool _moveToNextPoint;

    /// <summary>
    /// RecalculatePath adds this offset to the destination to form an extra waypoint that is
    /// visited first.
    /// </summary>
    [SerializeField]
    Vector3 _firstPos = Vector3.zero;
    [SerializeField]
    int _curNum = 1;
    [SerializeField]
    Vector3 _forwardDir = Vector3.zero;

    void Awake ()
    {
        _transform = transform;
        // Both components are added here, so the object needs no controller or seeker beforehand.
        m_controller = gameObject.AddComponent<Pathfinding.RVO.RVOController>();
		m_seeker = gameObject.AddComponent<Seeker>();

        m_controller.center = new Vector3(0, 0.5f, 0);
        m_controller.agentTimeHorizon = 1;
        m_controller.neighbourDist = 2;
        m_controller.maxNeighbours = 3;
        m_controller.maxSpeed = 8;

        _bMove = false;
    }

    public void SetLayer(int layer,int collidesWith,int type)
    {
        m_controller.layer = (Pathfinding.RVO.RVOLayer)layer;
        m_controller.collidesWith = (Pathfinding.RVO.RVOLayer)collidesWith;
        _heroType = (HeroType)type;

        // Soldier types keep the previous _forwardDir, which is zero by default, and a zero
        // direction gives MoveTo a zero velocity.
        if (_heroType == HeroType.MineHero)
        {
            _forwardDir = Vector3.left;
        }
        else if (_heroType == HeroType.EnemyHero)
        {
            _forwardDir = Vector3.right;
        }
    }

    public void SetFirstPoint(int Num, float x, float y, float z)
    {
        _curNum = Num;
        _firstPos = new Vector3(x, y, z);
        _firstMove = true;
    }

    public void SetRadius(float r)
    {
        m_controller.radius = r;
        // A zero radius also stops movement and disables RVO through SetRVOState.
        if (r == 0)
        {
            SetRVOState(false);
        }
    }

	public void onUpdate ()
    {
		if (!_bMove)
            return;

		Vector3 velocity = Vector3.zero;
        Vector3 curPos = _transform.position;

        if (_vectorPath != null && _vectorPath.Count > 0)
        {
            Vector3 targetPos = _vecMovePos;
            targetPos.y = curPos.y;

            // 离目标很近时，速度减小
            float speed = m_fSpeed;
            // Speed is halved within 2 units of the destination; for example, 4 becomes 2.
            if ((_endMovePos - base.transform.position).magnitude < 2)
            {
                speed = speed / 2;
            }

            velocity = (targetPos - curPos).normalized * speed;

            // The current waypoint only advances while more than one is left, so the unit keeps
            // steering at the final point instead of emptying the list.
            if (_vectorPath != null && _vectorPath.Count > 1)
            {
                if ((targetPos - curPos).magnitude < 0.3f)
                {
                    _vectorPath.RemoveAt(_vectorPath.Count - 1);
                }
            }
        }
        

        // During the first move the transform is moved directly, without RVO avoidance; otherwise
        // the controller applies the velocity.
        if (_firstMove)
        {
            _transform.LookAt(velocity + base.transform.position);
            base.transform.position += velocity * Time.deltaTime;
        }
        else
        {
            m_controller.Move(velocity);
            _transform.LookAt(velocity + base.transform.position);
        }
    }


    public void onMoveToNextUpdate()
    {
        float speed = m_fSpeed;
        // This method slows at 0.5 units rather than the 2 used in onUpdate, and it does not
        // rotate the unit.
        if ((_endMovePos - base.transform.position).magnitude < 0.5f)
        {
            speed = speed / 2;
        }

        Vector3 velocity = Vector3.zero;
        Vector3 curPos = _transform.position;

        if (_vectorPath != null && _vectorPath.Count > 0)
        {
            Vector3 targetPos = _vecMovePos;
            targetPos.y = curPos.y;
            velocity = (targetPos - curPos).normalized * speed;

            if (_vectorPath != null && _vectorPath.Count > 1)
            {
                if ((targetPos - curPos).magnitude < 0.3f)
                {
                    _vectorPath.RemoveAt(_vectorPath.Count - 1);
                }
            }
        }
        else if ((_endMovePos - curPos).magnitude > 0.3f)
        {
            velocity = (_endMovePos - curPos).normalized * speed;
        }

        m_controller.Move(velocity);
    }


    void RecalculatePath()
    {
        if (_Target != null && _Target.gameObject.activeSelf)
        {
            _endMovePos = _Target.position;
            _endMovePos.y = 0;
            
            // The path starts as just the destination.
            _vectorPath.Clear();
            _vectorPath.Add(_endMovePos);
        }
        else
        {
            _vectorPath.Clear();
            _vectorPath.Add(_endMovePos);
        }

        // If the unit is more than 1 unit from the destination along the wave's x axis, the offset
        // point is appended and so becomes the current waypoint. For example, destination (5,0,0)
        // and _firstPos (-2,0,0) give the path [(5,0,0),(3,0,0)], so the unit heads to (3,0,0)
        // first. An out-of-range wave number makes the distance 0 and skips this.
        if (FightScenePoint.GetFightXdis(_curNum, _transform.position, _endMovePos) > 1)
        {
            Vector3 finalTarget = _endMovePos + _firstPos;
            _vectorPath.Add(finalTarget);
        }
    }

	public void SetRVOState(bool bRvoState)
	{
		// Movement is stopped before the controller is disabled.
		if (!bRvoState) {
			StopMove (false);
		}
		m_controller.enabled = bRvoState;
		this.enabled = bRvoState;
	}

	public void MoveToTrans(Transform trans)
	{
        // Ignored while a wave-to-wave move is under way; only StopMoveToNextPoint clears that
        // flag.
        if (_moveToNextPoint)
            return;

        RestartMove(trans, Vector3.zero);
    }

	public void MoveToVec(Vector3 vec)
	{
        if (_moveToNextPoint)
            return;

        RestartMove(null, vec);
    }

    // 移动之下一个波约定点
    public void MoveToNext(int CurNum, float x, float z)
    {
        _moveToNextPoint = true;
        Vector3 vec = new Vector3(x,0,z);
        _endMovePos = vec;

        _vectorPath.Clear();

        // The returned list replaces the path. Its last entry is nearest the current position,
        // which matches the back-to-front order the update methods use.
        _vectorPath = FightScenePoint.GetMoveToNextPointlist(CurNum, this.transform.position, vec);

        m_controller.locked = false;
        m_controller.lockWhenNotMoving = true;
        m_controller.AIStop = false;

        _bMove = true;
    }

    public void StopMoveToNextPoint()
    {
        _moveToNextPoint = false;

        // Narrows avoidance to 1 unit after the transition, down from the 2 set in Awake.
        m_controller.neighbourDist = 1;
        m_controller.maxNeighbours = 3;
    }

    void RestartMove(Transform targetTrans, Vector3 pos)
	{
        // An inactive target is treated like no target, and the position argument is used instead.
        if (targetTrans != null && targetTrans.gameObject.activeSelf)
        {
            _Target = targetTrans;
            _endMovePos = targetTrans.position;
            _endMovePos.y = 0;
        }
        else 
        {
            _Target = null;
            _endMovePos = pos;
        }

        // Units of type None skip the offset logic and head straight for the destination.
        if (_heroType != HeroType.None)
            RecalculatePath();
        else
        {
            _vectorPath.Clear();
            _vectorPath.Add(_endMovePos);
        }

        m_controller.locked = false;
        m_controller.lockWhenNotMoving = true;
        // Clears any AIStop set by StopMove(true).
        m_controller.AIStop = false;

        _bMove = true;
    }

    public void StopMove (bool bAIStop = false)
	{
        _firstMove = false;
        _vectorPath.Clear();
        
        m_controller.lockWhenNotMoving = false;
        // The controller is locked so it holds the unit in place until the next move.
        m_controller.locked = true;
        _bMove = false;

        if (bAIStop)
        {
            m_controller.AIStop = true;
        }
    }

    public void MoveTo(float x, float z, float speed, bool b)
    {
        Vector3 target = _transform.position;
        target.x = x;
        target.y = 0;
        target.z = z;

        float dis = FightScenePoint.GetFightXdis(_curNum, _transform.position, target);

        // The direction is the fixed forward direction turned into the wave's frame; x and z only
        // measure distance and do not steer.
        Vector3 dir = FightScenePoint.GetCurQuaternion(_curNum) * _forwardDir;

        // Speed is halved within 1.5 units along the wave's x axis.
        if (dis < 1.5)
        {
            m_controller.Move(dir.normalized * speed / 2.0f);
        }
        else
        {
            m_controller.Move(dir.normalized * speed);
        }
    }

	void OnDrawGizmos()
	{
		if (this.enabled == true && (this._heroType != HeroType.None) && _vectorPath.Count > 0)
        {
            Vector3 targetPos = _transform.position;
            // Draws in travel order, from the unit through the current waypoint to the
            // destination.
            for(int i = _vectorPath.Count-1; i >= 0; i--)
            {
                Vector3 pathPos = _vectorPath[i];

                Gizmos.color = Color.green;
                Gizmos.DrawLine(targetPos, pathPos);

                targetPos = pathPos;
            }
        }
	}
}

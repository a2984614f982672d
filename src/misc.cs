/*
 * Provides Lua-callable extension methods on Unity objects, animators and transforms, plus two
 * components. AnimationRect keeps four line objects framing a rectangle on the XZ plane. While
 * moving, it pushes the lines outward a little each frame and then snaps them back, with
 * AnimationRectData holding each line's endpoints, angle and material. AutoSpriteSizeByText_CityUI
 * resizes a sprite background to fit a TextMesh label and places flag sprites beside it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using XLua;

#region extention method 扩展

//---------UnityEngineObjectExtention成员方法扩展------可以申明最多8个参数extention method
[LuaCallCSharp(GenFlag.No)]
[ReflectionUse]
public static class UnityEngineObjectExtention
{
	//该扩展方法的作用是：给UnityEngine.Object类增加一个名为IsNull的方法
	public static bool IsNull(this UnityEngine.Object o)
	{
		// Uses Unity's overloaded ==, so an object that has been destroyed also reports true.
		return o == null;
	}
}


//---------UnityEngineAnimatorExtention成员方法扩展------可以申明最多8个参数extention method
[LuaCallCSharp(GenFlag.No)]
[ReflectionUse]
public static class UnityEngineAnimatorExtention
{
	//该扩展方法的作用是：给UnityEngine.Animator类增加一个名为bDoFirstSkill的方法
	public static bool bDoFirstSkill(this UnityEngine.Animator o )
	{
        // Checks only the current state of layer 0, by name.
        return o.GetCurrentAnimatorStateInfo(0).IsName("Skill01");
	}


    /// <summary>
    /// Indexed by FightPlayAni's index: 0 is Idle, 4 is Skill01, 8 is BeHit and 11 is Victory.
    /// </summary>
    static string[] aniNames = { "Idle", "Run", "Attack01", "Attack02", "Skill01", "Skill02", "Skill03", "Skill04", "BeHit", "Dizzy", "Dead", "Victory" };
	public static void FightPlayAni(this UnityEngine.Animator o, int index, bool firstFrame )
    {
        // An index outside 0–11 falls to default and throws when it indexes aniNames.
        switch(index )
        {
            case 0: // 待机不用重头播
            case 1: // 跑不用重头播,其实在外面已经播过了
            case 8: // hit如果重头播的话，取样子时取不到。
            default:
                o.Play(aniNames[index]);
                break;
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 9:
            case 10:
            case 11:
                // Layer 0 at normalized time 0 restarts the clip even if that state is already
                // playing.
                o.Play(aniNames[index], 0, 0.0f );
                break;
        }
	}

    /// <summary>
    /// Selectors for the three death states that FightSoldierPlayDead can play; any other index
    /// plays nothing.
    /// </summary>
    const int ERandIndex_00 = 0;
    const int ERandIndex_01 = 1;
    const int ERandIndex_02 = 2;

    public static void FightSoldierPlayDead(this UnityEngine.Animator o, int index )
    {
        switch(index )
        {
            case ERandIndex_00:
                o.Play("Dead", 0, 0.0f);
                // Update(0) makes the animator evaluate the new state at once, so its first pose
                // shows without waiting for the next animator update.
                o.Update(0.0f);
                break;
            case ERandIndex_01:
                o.Play("Dead01", 0, 0.0f);   //死亡会倒下
                o.Update(0.0f);
                break;
            case ERandIndex_02:
                o.Play("Dead02", 0, 0.0f);
                o.Update(0.0f);
                break;
        }
    }
}

//---------UnityEngineRectTransformExtention成员方法扩展------可以申明最多8个参数extention method
[LuaCallCSharp(GenFlag.No)]
[ReflectionUse]
public static class UnityEngineRectTransformExtention
{
	//增加x,y,z坐标
    public static void AddLocalPositionOffest(this UnityEngine.RectTransform o, float x, float y, float z )
	{
		// Reads, changes and writes back a copy, because localPosition returns a Vector3 by value.
		Vector3 pos = o.localPosition;
		pos.x += x;
		pos.y += y;
		pos.z += z;
		o.localPosition = pos;
	}

	//设置坐标
	public static void setPosition( this UnityEngine.RectTransform o, float x, float y, float z )
	{
		Vector3 pos = o.position;
		pos.x = x;
		pos.y = y;
		pos.z = z;
		o.position = pos;
	}
}


//---------UnityEngineTransformExtention成员方法扩展------可以申明最多8个参数extention method
[LuaCallCSharp(GenFlag.No)]
[ReflectionUse]
public static class UnityEngineTransformExtention
{

	/// <summary>
	/// Returns the world position as three ref floats instead of a Vector3.
	/// </summary>
	public static void getPosition( this UnityEngine.Transform o, ref float x, ref float y, ref float z )
	{
		x = o.position.x;
		y = o.position.y;
		z = o.position.z;
	}
	public static void AddPosition(this UnityEngine.Transform o, float x, float y, float z )
	{
		Vector3 pos = o.position;
		pos.x += x;
		pos.y += y;
		pos.z += z;
		o.position = pos;
	}
	public static void setPosition( this UnityEngine.Transform o, float x, float y, float z )
	{
		Vector3 pos = o.position;
		pos.x = x;
		pos.y = y;
		pos.z = z;
		o.position = pos;
	}
	public static void setLocalPosition( this UnityEngine.Transform o, float x, float y, float z )
	{
		Vector3 pos = o.localPosition;
		pos.x = x;
		pos.y = y;
		pos.z = z;
		o.localPosition = pos;
	}
	
    //增加x,y,z坐标
    public static void AddLocalPositionOffest(this UnityEngine.Transform o, float x, float y, float z )
	{
		Vector3 pos = o.localPosition;
		pos.x += x;
		pos.y += y;
		pos.z += z;
		o.localPosition = pos;
	}

	public static float[] getPositionArray( this UnityEngine.Transform o )
	{
		float[] parr = new float[3];
		parr[0] = o.position.x;
		parr[1] = o.position.y;
		parr[2] = o.position.z;
		
		return parr;
	}
	public static void LookAtPoint(this UnityEngine.Transform o, float x, float y, float z )
	{
		// Builds the world-space target point and turns the transform's forward axis toward it.
		Vector3 vec3 = Vector3.zero;
		
		vec3.x = x;
		vec3.y = y;
		vec3.z = z;
		
		o.LookAt(vec3);
		
	}
}
#endregion
//矩形闪动播放
[LuaCallCSharp(GenFlag.No)]
public class AnimationRect : MonoBehaviour {

	/// <summary>
	/// Must hold at least four transforms that have Renderers; entries 0–3 are the edges at low
	/// rect y, high x, high y and low x.
	/// </summary>
	public   List<Transform> lines = new List<Transform>();

	private List<AnimationRectData> datas = new List<AnimationRectData>();

	private Rect minRect;

	private Rect maxRect;

	private Texture texture;

	private bool isMoving = false;

	/// <summary>
	/// Growth of percent per frame; at 0.004 it takes 250 frames to go from 0 to 1, so the cycle
	/// length depends on frame rate.
	/// </summary>
	private float step = 0.004f;
	private float percent = 0;

	/// <summary>
	/// Largest outward offset of the lines, set in SetRect.
	/// </summary>
	private float radius = 0;

	void Start () {
	
	}

    void Awake()
    {
		for(int i = 0; i < lines.Count; i++)
        {
			datas.Add( new AnimationRectData());
			// Reading .material gives each renderer its own material instance, which OnDestroy
			// destroys.
			datas[i].material = lines[i].GetComponent<Renderer>().material;
		}
	}

	void Update () {
	
		if(isMoving)
		{
			percent += step ;
			if(percent > 1)
			{
				percent = 1;
			}

			// Example: radius 2 and percent 0.5 push every edge 1 unit outward, so the frame grows
			// evenly on all sides.
			float currentRadius = radius * percent;

			// Each edge is lengthened on both ends by the same offset so that the corners still
			// meet.
			datas[0].startPos = new Vector3 ( minRect.xMin - currentRadius ,0,  minRect.y - currentRadius );
			datas[0].endPos = new Vector3 ( minRect.xMax + currentRadius ,0,  minRect.y - currentRadius );
			SetLine(0, datas[0].startPos  ,datas[0].endPos,Vector2.zero);

		 
			datas[1].startPos = new Vector3( minRect.xMax + currentRadius ,0,  minRect.yMin - currentRadius );
			datas[1].endPos = new Vector3( minRect.xMax + currentRadius ,0,  minRect.yMax + currentRadius );
			SetLine(1, datas[1].startPos  ,datas[1].endPos,Vector2.zero);

		 
			datas[2].startPos = new Vector3( minRect.xMax + currentRadius ,0,  minRect.yMax + currentRadius );
			datas[2].endPos = new Vector3( minRect.xMin - currentRadius ,0,   minRect.yMax + currentRadius );
			SetLine(2, datas[2].startPos  ,datas[2].endPos,Vector2.zero);

			 
			datas[3].startPos = new Vector3( minRect.xMin - currentRadius ,0,   minRect.yMax + currentRadius );
			datas[3].endPos = new Vector3 ( minRect.xMin - currentRadius ,0,  minRect.y - currentRadius );
			SetLine(3, datas[3].startPos  ,datas[3].endPos,Vector2.zero);

			// After the fully expanded frame is drawn, the cycle restarts from the original
			// rectangle size.
			if(percent == 1)
			{
				percent = 0;
			}
		}
	}




	public void SetRect( Rect minRect, Rect maxRect, Texture texture ,bool move = true)
	{
		this.minRect = minRect;
		this.maxRect = maxRect;
		this.texture = texture;

		// Only the x gap is used: minRect.x 5 and maxRect.x 3 give a radius of 2. maxRect has no
		// other use.
		radius = this.minRect.x - this.maxRect.x ; 


		// Draws the four edges exactly on minRect and gives every line material the same texture;
		// datas must already be filled by Awake.
		datas[0].startPos = new Vector3 ( this.minRect.xMin,0, this.minRect.y);
		datas[0].endPos = new Vector3 ( this.minRect.xMax,0, this.minRect.y);
		datas[0].material.mainTexture = this.texture;
		SetLine(0, datas[0].startPos  ,datas[0].endPos,Vector2.zero);

		datas[1].startPos = new Vector3( this.minRect.xMax,0, this.minRect.yMin );
		datas[1].endPos = new Vector3( this.minRect.xMax,0, this. minRect.yMax );
		datas[1].material.mainTexture = this.texture;
		SetLine(1, datas[1].startPos  ,datas[1].endPos,Vector2.zero);


		datas[2].startPos = new Vector3(  this.minRect.xMax,0,  this.minRect.yMax ); 
		datas[2].endPos = new Vector3(  this.minRect.xMin ,0,   this.minRect.yMax );
		datas[2].material.mainTexture = this.texture;
		SetLine(2, datas[2].startPos  ,datas[2].endPos,Vector2.zero);

		datas[3].startPos = new Vector3( this.minRect.xMin, 0,   this.minRect.yMax ); 
		datas[3].endPos = new Vector3 ( this.minRect.xMin , 0,  this.minRect.y);
		datas[3].material.mainTexture = this.texture;
		SetLine(3, datas[3].startPos  ,datas[3].endPos,Vector2.zero);

		// Set after the SetLine calls, because each SetLine turns isMoving on; this order lets
		// move = false leave the frame still.
		this.isMoving = move;

		percent = 0;
	}

   /// <summary>
   /// Places one line as an object stretched along its local z between the two points.
   /// </summary>
   public void SetLine(int idx ,Vector3 startPos ,Vector3 endPos, Vector2 offset)
	{
       

        datas[idx].startPos = startPos;
		datas[idx].endPos = endPos;

		// Resets scale, position and rotation first, so the length scale and the angle below start
		// from a known state.
		lines[idx].transform.localScale =  Vector3.one * 0.05f; 

		lines[idx].transform.position = startPos;
		lines[idx].transform.eulerAngles = Vector3.zero;
		
		//水平
		Vector3 scal = lines[idx].transform.localScale;
		// The z scale becomes 0.05 × 2 × length, and the tiling repeats the texture twice per
		// unit: a length of 4 gives a z scale of 0.4 and 8 repeats.
		float num = CalLineLong(idx) * 2;
		scal.z *= num;
		lines[idx].transform.localScale = scal;

		//旋转角度
		datas[idx].rotation.y   = CalLineAngle(idx);
		lines[idx].transform.eulerAngles = datas[idx].rotation;

		//材质平铺
		datas[idx].material.mainTextureScale = new Vector2(1,num);

		//平移
		Vector3 center = (datas[idx].startPos + datas[idx].endPos)/2;
		lines[idx].transform.position =  center ;
		
		datas[idx].material.mainTextureOffset = offset;

		// Every call, including the ones Update makes, keeps the animation running.
		isMoving = true;
	}

	float CalLineLong(int idx)
	{
		// Length on the XZ plane; y is ignored.
		return  Mathf.Sqrt(Mathf.Pow((datas[idx].startPos.x-datas[idx].endPos.x),2) + Mathf.Pow((datas[idx].startPos.z-datas[idx].endPos.z),2));
 
	}

	float CalLineAngle(int idx)
	{
		float hypotenuse = Mathf.Sqrt(Mathf.Pow((datas[idx].startPos.x-datas[idx].endPos.x),2) + Mathf.Pow((datas[idx].startPos.z-datas[idx].endPos.z),2));
		
		
		// Angle between the line and the x axis, 0 to 90 degrees once converted below.
		float radian = Mathf.Asin(Mathf.Abs(datas[idx].startPos.z-datas[idx].endPos.z) / hypotenuse);
		// Mapped by quadrant to a yaw measured from +z: an end at +x gives 90, +z gives 0, −z
		// gives 180 and −x gives −90.
		float degree = (radian * 180.0f) / Mathf.PI;
		
		// 象限
		if (datas[idx].endPos.x - datas[idx].startPos.x >= 0 && datas[idx].endPos.z - datas[idx].startPos.z >= 0)
		{
			degree = -degree + 90;
		}
		else if (datas[idx].endPos.x - datas[idx].startPos.x <= 0 && datas[idx].endPos.z - datas[idx].startPos.z >= 0)
		{
			degree = degree - 90;
		}
		else if (datas[idx].endPos.x - datas[idx].startPos.x <= 0 && datas[idx].endPos.z - datas[idx].startPos.z <= 0)
		{
			degree = -degree + 270;
		}
		else if (datas[idx].endPos.x - datas[idx].startPos.x >= 0 && datas[idx].endPos.z - datas[idx].startPos.z <= 0)
		{
			degree = degree + 90;
		}
		return degree;
	}

	/// <summary>
	/// Setting false freezes the frame at its current expansion, until the next SetLine call sets
	/// it true again.
	/// </summary>
	public bool move
	{
		get{ 
			return this.isMoving;
		}
		set{ this.isMoving = value; }
	}

	
	void OnDestroy()
	{

		for(int i = 0 ;i < datas.Count; i++ )
		{
			// Destroys the per-renderer material instances created by reading .material in Awake.
			GameObject.Destroy( datas[i].material );
		}
	}
}

/// <summary>
/// Per-line state shared by SetLine and the angle and length helpers; only rotation.y is ever set.
/// </summary>
public class AnimationRectData
{
	public Material  material ;
	public Vector3 startPos = Vector3.one;
	public Vector3 endPos  = Vector3.one;
	public Vector3 rotation = Vector3.zero;
}
[LuaCallCSharp(GenFlag.No)]
public class AutoSpriteSizeByText_CityUI : MonoBehaviour
{

    SpriteRenderer imgBgRenderer;

    public Renderer nameTextMeshRender  ;  //tegoAni_rank_name

    public Transform nameTrans;
    public TextMesh nameTxt;

    public SpriteRenderer flagBgRenderer;

    public SpriteRenderer flagIconRenderer;

    /// <summary>
    /// The background sprite's border, cached in Awake; only its x is used in sizing.
    /// </summary>
    Vector4 spriteBorder;

    public float padding_x = 0.03f;  //图片边距（x）
    public float padding_y = 0.03f;  //图片边距（y）

    // Use this for initialization
    void Start()
    {

    }

    void Awake()
    {
        // This object needs a SpriteRenderer with a sprite assigned before SetText runs.
        imgBgRenderer = GetComponent<SpriteRenderer>();
        spriteBorder = imgBgRenderer.sprite.border;
    }

    public void SetText(string name, bool showFlag = true)
    {

        nameTxt.text = name;

        // Zeroes the world rotation before bounds are read, because Renderer.bounds is a
        // world-space axis-aligned box that a rotated label would enlarge.
        nameTrans.rotation = Quaternion.Euler(new Vector3(0, 0, 0));

        // Example: text 1.2 × 0.3, border.x 20 and the default paddings give 1.2 + 0.2 + 0.06 =
        // 1.46 wide and 0.3 + 0.06 = 0.36 high.
        imgBgRenderer.size = new Vector2(nameTextMeshRender.bounds.size.x, nameTextMeshRender.bounds.size.y) + new Vector2(spriteBorder.x * 0.01f + padding_x * 2, padding_y * 2);

        nameTrans.localEulerAngles = new Vector3(0, 0, 0);

        Vector3 _pos = transform.localPosition;

        // With a flag, the label shifts to local x 0.16 and both flag sprites sit 0.14 left of the
        // background's left edge, so a width of 1.46 puts them at x −0.87.
        if (showFlag)
        {
            _pos.x = 0.16f;
            transform.localPosition = _pos;

            flagBgRenderer.transform.localPosition = new Vector3(-imgBgRenderer.size.x * 0.5f - 0.14f, flagBgRenderer.transform.localPosition.y, flagBgRenderer.transform.localPosition.z);
            flagIconRenderer.transform.localPosition = new Vector3(-imgBgRenderer.size.x * 0.5f - 0.14f, flagIconRenderer.transform.localPosition.y, flagIconRenderer.transform.localPosition.z);
            if (!flagBgRenderer.gameObject.activeSelf)
            {
                flagBgRenderer.gameObject.SetActive(true);
            }
            if (!flagIconRenderer.gameObject.activeSelf)
            {
                flagIconRenderer.gameObject.SetActive(true);
            }
        }
        else
        {
            // Without a flag, the label returns to x 0 and both flag objects are hidden.
            _pos.x = 0;
            transform.localPosition = _pos;
            flagBgRenderer.gameObject.SetActive(false);
            flagIconRenderer.gameObject.SetActive(false);
        }


    }
}

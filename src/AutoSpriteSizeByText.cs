/*
 * Sizes the background sprite to fit a name TextMesh and places the name and level texts on it,
 * once in Awake and again every frame while move is set.
 */
using UnityEngine;

public class AutoSpriteSizeByText : MonoBehaviour {

    public float padding_x = 0.03f;
    public float padding_y = 0.03f;
    public bool move;

    SpriteRenderer imgBgRenderer;

    public Renderer nameTextMeshRender;
    public Transform nameTrans;
    public TextMesh nameTxt;

    public Transform lvTrans;
    public TextMesh lvTxt;

    private Vector4 spriteBorder;

	void Start () {
		
	}

    void Awake()
    {
        // Awake caches the sprite border before the first layout because SetText reads it.
        imgBgRenderer = GetComponent<SpriteRenderer>();
        spriteBorder = imgBgRenderer.sprite.border;

        SetText(nameTxt.text, lvTxt.text);
    }

    void Update()
    {
        if(move)
            SetText(nameTxt.text, lvTxt.text);
    }

    // 根据Text内容大小设置Image大小
    public void SetText(string name,string lv)                                                                         
	{
        nameTxt.text = name;
        lvTxt.text = lv;
        // The world rotation is reset first so the renderer's bounds, which are world-aligned,
        // measure the unrotated text.
        nameTrans.rotation = Quaternion.Euler(new Vector3(0,0,0));
        Vector2 sizeDetal = new Vector2(nameTextMeshRender.bounds.size.x, nameTextMeshRender.bounds.size.y);
        // Width adds the scaled left border plus padding on both sides; for example, border.x 20
        // with padding 0.03 adds 0.2 + 0.06 = 0.26.
        imgBgRenderer.size = sizeDetal + new Vector2(spriteBorder.x*0.01f + padding_x*2 ,padding_y*2);
        nameTrans.localPosition = new Vector3(spriteBorder.x*0.01f * 0.5f, nameTrans.localPosition.y, nameTrans.localPosition.z);
        // The level text sits 0.16 in from the background's left edge.
        lvTrans.localPosition = new Vector3(-imgBgRenderer.size.x*0.5f + 0.16f, nameTrans.localPosition.y, nameTrans.localPosition.z);
        nameTrans.localEulerAngles = new Vector3(0,0,0);
	}
}

/*
 * Drives an eight-piece crosshair. Start caches each child sprite and its starting world position,
 * and every frame Update rebuilds each sprite's position from that cached base, so the offset does
 * not build up on the arms. Callers steer it through SetColor(bool), SetSize and the public
 * cursorOffset. The colour is only stored when it is set and is pushed to the sprites later, in
 * Update. The four corner sprites appear only while focused with a nonzero offset.
 */
using UnityEngine;

public class CrossHairUI : MonoBehaviour
{
    UISprite up;
    UISprite down;
    UISprite left;
    UISprite right;
    UISprite leftUp;
    UISprite rightUp;
    UISprite leftDown;
    UISprite rightDown;
    Transform PTransform;

    //准星偏移大小，写死3个像素
    public float OffsetScaleStep = 3f;
    
    [HideInInspector]
    public float cursorOffset = 0.1f;

    //记录准星位置
    Vector3 oldUpPos;
    Vector3 oldDownPos;
    Vector3 oldLeftPos;
    Vector3 oldRightPos;
    Vector3 oldLeftUpPos;
    Vector3 oldRightUpPos;
    Vector3 oldLeftDownPos;
    Vector3 oldRightDownPos;

    //记录准星颜色
    Color col;
    Color oldCol;
    bool isFocus = false;

    void Start()
    {
        PTransform = transform;
        up = PTransform.FindChild("up").GetComponent<UISprite>();
        down = PTransform.FindChild("down").GetComponent<UISprite>();
        left = PTransform.FindChild("left").GetComponent<UISprite>();
        right = PTransform.FindChild("right").GetComponent<UISprite>();
        leftUp = PTransform.FindChild("leftUp").GetComponent<UISprite>();
        rightUp = PTransform.FindChild("rightUp").GetComponent<UISprite>();
        leftDown = PTransform.FindChild("leftDown").GetComponent<UISprite>();
        rightDown = PTransform.FindChild("rightDown").GetComponent<UISprite>();
        oldUpPos = up.transform.position;
        oldDownPos = down.transform.position;
        oldLeftPos = left.transform.position;
        oldRightPos = right.transform.position;
        oldLeftUpPos = leftUp.transform.position;
        oldRightUpPos = rightUp.transform.position;
        oldLeftDownPos = leftDown.transform.position;
        oldRightDownPos = rightDown.transform.position;
    }

    /// <summary>
    /// Only records the colour; Update compares it with oldCol and recolours the four arm sprites,
    /// never the corners, when it differs.
    /// </summary>
    private void SetColor(Color col)
    {
        this.col = col;
    }

    /// <summary>
    /// Focus also gates the corner sprites in Update: true gives red, false gives white.
    /// </summary>
    public void SetColor(bool isFocus)
    {
        this.isFocus = isFocus;

        SetColor(isFocus ? Color.red : Color.white);
    }

    public void SetSize(int w, int h)
    {
        left.width = w;
        right.width = w;
        up.height = h;
        down.height = h;
    }

    // Update is called once per frame
    void Update()
    {
        // Both colours start at their default value, so nothing is recoloured until SetColor
        // stores a different one.
        if (oldCol != this.col)
        {
            up.color = left.color = down.color = right.color = col;
            oldCol = this.col;
        }
        leftUp.gameObject.SetActive(isFocus && (cursorOffset != 0));
        rightUp.gameObject.SetActive(isFocus && (cursorOffset != 0));
        leftDown.gameObject.SetActive(isFocus && (cursorOffset != 0));
        rightDown.gameObject.SetActive(isFocus && (cursorOffset != 0));

        // Screen.height / 2 is integer division before the cast: at 1080 pixels it is 540, so with
        // the default step 3 and offset 0.1 each arm sits (3 + 0.1) / 540 ≈ 0.0057 units out from
        // its cached base.
        up.transform.position = oldUpPos + Vector3.up * (OffsetScaleStep + cursorOffset) / (float)(Screen.height / 2);
        down.transform.position = oldDownPos + Vector3.down * (OffsetScaleStep + cursorOffset) / (float)(Screen.height / 2);
        left.transform.position = oldLeftPos + Vector3.left * (OffsetScaleStep + cursorOffset) / (float)(Screen.height / 2);
        right.transform.position = oldRightPos + Vector3.right * (OffsetScaleStep + cursorOffset) / (float)(Screen.height / 2);
        // Corners move along the normalized direction from the world origin to their current
        // position, with the offset scaled by 2.5: at 1080 pixels and offset 0.1 that is (3 +
        // 0.25) / 540 ≈ 0.0060 units.
        leftUp.transform.position = oldLeftUpPos + leftUp.transform.position.normalized * (OffsetScaleStep + cursorOffset * 2.5f) / (float)(Screen.height / 2);
        rightUp.transform.position = oldRightUpPos + rightUp.transform.position.normalized * (OffsetScaleStep + cursorOffset * 2.5f) / (float)(Screen.height / 2);
        leftDown.transform.position = oldLeftDownPos + leftDown.transform.position.normalized * (OffsetScaleStep + cursorOffset * 2.5f) / (float)(Screen.height / 2);
        rightDown.transform.position = oldRightDownPos + rightDown.transform.position.normalized * (OffsetScaleStep + cursorOffset * 2.5f) / (float)(Screen.height / 2);
    }
}

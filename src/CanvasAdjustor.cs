/*
 * On screens wider than 16:9, this narrows the main camera's viewport to a centred 16:9 strip,
 * resizes two side mask panels to fill the leftover margins, and makes matching canvases scale by
 * height. Awake looks up the cameras and, when a camera is found, calls applySafeViewPort once;
 * nothing else in this class calls it again. The layout depends on fixed child names (MaskLayer,
 * Guide_Make_1/2, imgMaskFake_1/2) and on a canvas object named UILayer, which is rerouted to
 * maskCamera and the Mask layer.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasAdjustor : MonoBehaviour
{
    private RectTransform rectTransform;
    private Camera camera;
    private Camera maskCamera;
    /// <summary>
    /// Filled only when the wide-screen branch runs; it stays null otherwise.
    /// </summary>
    private CanvasScaler[] canvasScalerArray;

    /// <summary>
    /// 刘海屏机型适配
    /// </summary>
    public bool isApplySafeViewPort = false;

    /// <summary>
    /// Expects children named Camera and Camera_mask. If either is missing, Find returns null and
    /// the GetComponent call after it throws.
    /// </summary>
    void Awake()
    {
        camera = transform.Find("Camera").GetComponent<Camera>();
        maskCamera = transform.Find("Camera_mask").GetComponent<Camera>();
        camera = GetComponentInChildren<Camera>();
        // With no child camera found, the whole adaptation is skipped.
        if (camera != null)
            applySafeViewPort();
    }


    /// <summary>
    /// 安全区矩形
    /// </summary>
    void applySafeArea()
    {
        Rect safeArea = new Rect(0, 0, Screen.width, Screen.height);

        float safeAreaWidth = Screen.width;
        float xOffset = 132;
        float screenRatio = Screen.width / Screen.height;
        float maxScreenRatio = 1.0f;

        // 解决刘海屏问题
        Debug.Log("计算1:" + screenRatio);
        Debug.Log("计算2:" + maxScreenRatio);

        if (screenRatio > maxScreenRatio)
        {
            safeAreaWidth = Mathf.Floor(Screen.height / 9 * 16);   // 16:9规格的可视宽度
            xOffset = (Screen.width - safeAreaWidth) / 2.0f;
            float normalizeX = (safeAreaWidth * xOffset) / Screen.width;
            Vector2 offset = new Vector2(normalizeX, 0);
            Vector2 offset2 = new Vector2(normalizeX * 2, 0);
            safeArea.position += offset;
            safeArea.size -= offset2;
        }

        Vector2 anchorMin = safeArea.position;
        Vector2 anchorMax = safeArea.position + safeArea.size;

        anchorMin.x /= Screen.width;
        anchorMin.y /= Screen.height;
        anchorMax.x /= Screen.width;
        anchorMax.y /= Screen.height;

        rectTransform.anchorMin = anchorMin;
        rectTransform.anchorMax = anchorMax;
    }

    #region 刘海屏机型适配-viewport
    void applySafeViewPort()
    {
        float aspect = (float)Screen.width / Screen.height;
        // Both ratios are rounded to two decimals before they are compared. So 1280x720 (1.7778
        // rounds to 1.78, equal to the rounded 16:9 value of 1.78) is left alone, while 2436x1125
        // (2.17) takes the wide-screen branch.
        float staticRatio = float.Parse(aspect.ToString("f2"));      //保留两位小数
        float designratio = float.Parse((16f / 9).ToString("f2"));//保留两位小数

        // 匹配16:9以上的机型
        if(staticRatio > designratio)
        {
            isApplySafeViewPort = true;
        }
        else
        {
            isApplySafeViewPort = false;
        }

        if (isApplySafeViewPort)
        {
            if (camera != null)
            {
                // 16:9规格的可视宽度
                float safeAreaWidth = Mathf.Floor(Screen.height / 9f * 16);
                Debug.Log("safeAreaWidth:" + safeAreaWidth);
                float xOffset = (Screen.width - safeAreaWidth) / 2.0f;
                // Camera.rect is normalized to 0–1, so pixel values are divided by Screen.width.
                // For 2436x1125: safeAreaWidth = floor(1125 / 9 * 16) = 2000 and xOffset = (2436 -
                // 2000) / 2 = 218, giving a viewport that starts at x ≈ 0.089 with width ≈ 0.821
                // and full height.
                Rect viewportrect = new Rect(xOffset / Screen.width, 0, safeAreaWidth / Screen.width, 1);
                camera.rect = viewportrect;

                // 蒙皮适配
                RectTransform MaskRT = transform.Find("MaskLayer").GetComponent<RectTransform>();
                // MaskLayer and both of these children must exist or the lookups throw. Both get
                // the same width because xOffset is the margin on each side.
                RectTransform MaskRT1 = MaskRT.Find("Guide_Make_1").GetComponent<RectTransform>();
                RectTransform MaskRT2 = MaskRT.Find("Guide_Make_2").GetComponent<RectTransform>();

                //按宽度适配
                float safeWidth = xOffset * 1136 / Screen.width;
                // safeWidth turns the one-side pixel margin into units where the full screen width
                // is 1136; for 2436x1125 that is 218 * 1136 / 2436 ≈ 101.7. Only the width changes
                // here, and each panel keeps its current height.
                MaskRT1.sizeDelta = new Vector2(safeWidth, MaskRT1.sizeDelta.y);
                MaskRT2.sizeDelta = new Vector2(safeWidth, MaskRT2.sizeDelta.y);

                // MaskHeight is the screen height in the same 1136-wide units (1125 * 1136 / 2436
                // ≈ 524.6). shortenHeight takes 335/640 of that (≈ 274.6) and is applied to both
                // inner images, whose widths stay unchanged.
                float MaskHeight = Screen.height * 1136f / Screen.width;
                float shortenHeight = MaskHeight * 335 / 640;
                RectTransform Mask1 = MaskRT1.Find("imgMaskFake_1").GetComponent<RectTransform>();
                Mask1.sizeDelta = new Vector2(Mask1.sizeDelta.x, shortenHeight);

                RectTransform Mask2 = MaskRT2.Find("imgMaskFake_2").GetComponent<RectTransform>();
                Mask2.sizeDelta = new Vector2(Mask2.sizeDelta.x, shortenHeight);
            }

            // Disabled scalers are skipped. matchWidthOrHeight = 1 makes a scaler follow screen
            // height, so the UI keeps its vertical size on the wider screen.
            canvasScalerArray = GetComponentsInChildren<CanvasScaler>();
            for (int i = 0; i < canvasScalerArray.Length; i++)
            {
                CanvasScaler oneCanvasScaler = canvasScalerArray[i];
                if(oneCanvasScaler.enabled)
                {
                    GameObject canvasObject = oneCanvasScaler.gameObject;
                    // The canvas named UILayer is given maskCamera as its camera and moved to the
                    // Mask layer. It needs a Canvas component.
                    if(canvasObject.name == "UILayer")
                    {
                        Canvas canvasConponent = canvasObject.GetComponent<Canvas>();
                        canvasConponent.worldCamera = maskCamera;
                        canvasObject.layer = LayerMask.NameToLayer("Mask");

                        oneCanvasScaler.matchWidthOrHeight = 1;
                    }
                    else if(oneCanvasScaler.gameObject.GetComponent<Canvas>().worldCamera == camera)
                    {
                        // Any other canvas switches to height matching only if it renders through
                        // the main camera.
                        oneCanvasScaler.matchWidthOrHeight = 1;
                    }
                }
            }
        }
    }
    #endregion
}

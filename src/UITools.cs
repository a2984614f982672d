/*===============================================
 * Title:在Canvas下可用的高斯模糊图
 * Description:
 * 1.CaptureByRect方法可以指定对一个矩形范围进行高斯模糊，将会输出对应的纹理显示在Image上
 *===============================================*/
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using XLua;

[LuaCallCSharp(GenFlag.No)]
public class UITools : MonoBehaviour
{
    private Material CurMaterial;

    /// <summary>
    /// 关联的用于显示的Image
    /// </summary>
    public Image image;
    /// <summary>
    /// Must have children named Camera and Camera_mask, because CaptureByRect looks both up on each
    /// call.
    /// </summary>
    public Transform uiRootTrans;

    private RenderTexture renderBuffer;

    #region 一些参数
    [Tooltip("[降采样次数]向下采样的次数。此值越大,则采样间隔越大,需要处理的像素点越少,运行速度越快。")]
    [Range(0.0f, 6)]
    public int DownSampleNum = 1;

    [Tooltip("[模糊扩散度]进行高斯模糊时，相邻像素点的间隔。此值越大相邻像素间隔越远，图像越模糊。但过大的值会导致失真。")]
    [Range(0.0f, 20.0f)]
    public float BlurSpreadSize = 2;

    [Tooltip("[迭代次数]此值越大,则模糊操作的迭代次数越多，模糊效果越好，但消耗越大。")]
    [Range(0, 8)]
    public int BlurIterations;
    #endregion
    #region 各种变量
    public static int ChangeValue;
    public static float ChangeValue2;
    public static int ChangeValue3;
    #endregion

    /// <summary>
    /// Finds the shader by name once, and the DontSave flag keeps the created material from being
    /// saved with the scene.
    /// </summary>
    private Material material
    {
        get
        {
            if (CurMaterial == null)
            {
                Shader shader = Shader.Find("custom/ZBlur");
                CurMaterial = new Material(shader);
                CurMaterial.hideFlags = HideFlags.DontSave;
            }

            return CurMaterial;
        }
    }
    /// <summary>
    /// Renders the given cameras once into an offscreen texture the size of mRect, blurs a
    /// downsampled copy and sets it as the main texture of image's material. During the render,
    /// temporary copies stand in for the cameras. Afterwards the originals, their enabled flags and
    /// any canvases that pointed at them are restored. The result stays in renderBuffer until
    /// destroyTemporaryBuffer is called.
    /// </summary>
    public void CaptureByRect(Rect mRect, Camera[] cameras)
    {
        // An empty array returns before anything is created or changed.
        if (cameras.Length == 0)
        {
            return;
        }

        Camera uiCamera = uiRootTrans.Find("Camera").GetComponent<Camera>();
        Camera uiMaskCamera = uiRootTrans.Find("Camera_mask").GetComponent<Camera>();

        Camera copyUICamera = null;
        Camera copyUIMaskCamera = null;

        Camera[] copyCameras = new Camera[cameras.Length];
        bool[] preEnableState = new bool[cameras.Length];
        for (int i = 0; i < cameras.Length; i++)
        {
            Camera camera = cameras[i];
            preEnableState[i] = camera.enabled;
            // The originals stay disabled while their copies render, and their old enabled flags
            // are restored at the end.
            camera.enabled = false;
            GameObject g = new GameObject();
            g.name = "copyCamera";
            Camera cc = g.AddComponent<Camera>();
            cc.CopyFrom(camera);
            g.transform.SetParent(camera.transform.parent);
            copyCameras[i] = cc;

            if (camera == uiCamera)
            {
                copyUICamera = cc;
            }
            else if (camera == uiMaskCamera)
            {
                copyUIMaskCamera = cc;
            }
        }

        List<Canvas> reverseUICameras = new List<Canvas>();
        List<Canvas> reverseUIMaskCameras = new List<Canvas>();

        // Screen-space-camera canvases that use the UI or mask camera are pointed at that camera's
        // copy so the copy renders them. The changed canvases are remembered so they can be
        // pointed back afterwards.
        if (copyUICamera != null || copyUIMaskCamera != null)
        {
            Canvas[] canvases = uiRootTrans.GetComponentsInChildren<Canvas>();
            foreach (Canvas c in canvases)
            {
                if (c.renderMode == RenderMode.ScreenSpaceCamera)
                {
                    if (c.worldCamera == uiCamera && copyUICamera != null)
                    {
                        c.worldCamera = copyUICamera;
                        reverseUICameras.Add(c);
                    }
                    else if (c.worldCamera == uiMaskCamera && copyUIMaskCamera != null)
                    {
                        c.worldCamera = copyUIMaskCamera;
                        reverseUIMaskCameras.Add(c);
                    }

                }

            }
        }


        // Only the width and height of mRect are used; its position has no effect, and fractional
        // sizes are truncated.
        RenderTexture renderT = new RenderTexture((int)mRect.width, (int)mRect.height, 24);

        for (int i = 0; i < copyCameras.Length; i++)
        {
            // All copies render into the same texture in array order, each drawing on top of what
            // the earlier ones left, according to its own clear flags.
            copyCameras[i].targetTexture = renderT;
            copyCameras[i].Render();
        }

        // With DownSampleNum 1, widthMod is 1/2 = 0.5 and an 800x600 rect gives a 400x300 buffer.
        // With BlurSpreadSize 2, the value passed to the shader is then 1.0 on the first iteration
        // and 2.0 on the second.
        float widthMod = 1.0f / (1.0f * (1 << DownSampleNum));

        renderT.filterMode = FilterMode.Bilinear;

        int renderWidth = renderT.width >> DownSampleNum;
        int renderHeight = renderT.height >> DownSampleNum;

        renderBuffer = RenderTexture.GetTemporary(renderWidth, renderHeight, 0, renderT.format);
        renderBuffer.filterMode = FilterMode.Bilinear;

        Graphics.Blit(renderT, renderBuffer);

        // With BlurIterations 0, the image gets the downsampled copy without any blur pass.
        for (int i = 0; i < BlurIterations; i++)
        {
            float iterationOffs = (i * 1.0f);
            material.SetFloat("_DownSampleValue", BlurSpreadSize * widthMod + iterationOffs);

            RenderTexture renderBuffer2 = RenderTexture.GetTemporary(renderWidth, renderHeight, 0, renderT.format);
            // Each iteration runs material pass 1 and then pass 2, moving the result into a fresh
            // temporary buffer after each pass.
            Graphics.Blit(renderBuffer, renderBuffer2, material, 1);
            RenderTexture.ReleaseTemporary(renderBuffer);
            DestroyImmediate(renderBuffer);
            renderBuffer = renderBuffer2;

            renderBuffer2 = RenderTexture.GetTemporary(renderWidth, renderHeight, 0, renderT.format);
            Graphics.Blit(renderBuffer, renderBuffer2, material, 2);
            RenderTexture.ReleaseTemporary(renderBuffer);
            DestroyImmediate(renderBuffer);
            renderBuffer = renderBuffer2;
        }
        // renderBuffer is not released here; it stays assigned to the image until
        // destroyTemporaryBuffer is called.
        image.material.mainTexture = renderBuffer;

        for (int i = 0; i < copyCameras.Length; i++)
        {
            copyCameras[i].targetTexture = null;
        }

        RenderTexture.active = null;

        Destroy(renderT);

        if (copyUICamera != null)
        {
            for (int i = 0; i < reverseUICameras.Count; i++)
            {
                Canvas c = reverseUICameras[i];
                c.worldCamera = uiCamera;
            }
        }

        if (copyUIMaskCamera != null)
        {
            for (int i = 0; i < reverseUIMaskCameras.Count; i++)
            {
                Canvas c = reverseUIMaskCameras[i];
                c.worldCamera = uiMaskCamera;
            }
        }

        for (int i = 0; i < cameras.Length; i++)
        {
            cameras[i].enabled = preEnableState[i];
        }

        for (int i = 0; i < copyCameras.Length; i++)
        {
            Destroy(copyCameras[i].gameObject);
        }
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// Releases the blurred texture that the last CaptureByRect kept in renderBuffer, and does
    /// nothing if no capture was made.
    /// </summary>
    public void destroyTemporaryBuffer()
    {
        if (renderBuffer)
        {
            RenderTexture.ReleaseTemporary(renderBuffer);
            Destroy(renderBuffer);
        }
    }
}

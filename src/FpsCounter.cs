/*
 * Counts frames over each second of real time into fps. It also caps Application.targetFrameRate
 * at 30 on every frame while GameManager reports a saved screen setting or isfps is set.
 */
using UnityEngine;

public class FpsCounter : MonoBehaviour
{
    /* Frame counter */
    private int frame = 0; //每秒帧数
    private double frameStartTime;
    private float fps; //每秒帧数
    private bool bShow;
    private float fps01;
    private bool isfps;
    public int fontSize = 40;

    void Start()
    {

        frameStartTime = Time.realtimeSinceStartup;
        bShow = true;
    }

    void Update()
    {
        frame++;

        // realtimeSinceStartup ignores Time.timeScale, so the count holds during slow or frozen
        // play. For example, 58 frames in just over one second gives fps 58.
        if (Time.realtimeSinceStartup - frameStartTime > 1)
        {
            fps = frame;
            frame = 0;
            frameStartTime = Time.realtimeSinceStartup;
        }
        if (GameManager.Instance.isSaveLoad || isfps)
        {
            Application.targetFrameRate = 30;
        }
    }

    void OnGUI()
    {
    }
    public void SetScreen()
    {

    }
    private void SetMiIpadScreen()
    {
    }
    private void SetIpadScreen()
    {
    }
    private void SetPhoneScreen()
    {
    }
}

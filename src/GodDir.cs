/*
 * Places a UI arrow on the edge of the fight canvas, pointing from the player toward a world
 * target, with world X and Z treated as screen horizontal and vertical. Start fills shared static
 * measures once: the camera's visible half-extents, and a canvas based on 1080x1920 and widened by
 * the screen aspect. Each frame NewUpdate picks an edge, projects the target offset onto it, maps
 * the result to canvas units and clamps it inside a 35-unit margin. A target within the thresholds
 * gets the arrow at its screen point instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class GodDir : MonoBehaviour
{
    //目标
    public Transform target;

    private Transform self;

    public float direction;
    public Vector3 u;

    private float showWidth = 0;
    private float showHeight = 0;

    /// <summary>
    /// Shared by all arrows and filled by whichever instance starts first, guarded by isInit.
    /// </summary>
    public static float svHeight = 0;
    public static float svWidth = 0;

    public static float svHalfHeight = 0;
    public static float svHalfWidth = 0;

    private static float disValue = 0;
    private float devValue = 50f;
    private float devValueHeight = 50f;

    public static bool isInit = false;

    public static float uiWidth = 0;
    public static float uiHeight = 0;

    public static float uiHalfWidth = 0;

    public static float uiHalfHeight = 0;

    public static float uiHalfWidthOffsetLeft = 0;
    public static float uiHalfWidthOffsetRight = 0;
    public static float uiHalfHeightOffsetBottom = 0;
    public static float uiHalfHeightOffsetTop = 0;

    private Quaternion originRot;

    void Start()
    {
        //只进来一次
        if (!isInit)
        {
            // Orthographic size is half the visible world height, so this is the full height; the
            // width follows from the screen aspect.
            svHeight = Camera.main.orthographicSize * 2;
            svWidth = (float)Screen.width / Screen.height * svHeight;

            svHalfHeight = svHeight / 2;
            svHalfWidth = svWidth / 2;

            // This reduced half-height is used in the axis choice, in the edge thresholds (which
            // end up 4 units inside the visible edge) and in the canvas mapping.
            svHalfHeight = svHalfHeight - 2f;

            uiHeight = 1920;
            // 0.5625 is 9:16, so a 9:16 screen keeps width 1080 and wider screens scale it up; for
            // example 1080x1800 (aspect 0.6) gives 1152.
            float widthScale = ((float)Screen.width / Screen.height) / 0.5625f;
            uiWidth = 1080 * widthScale;

            uiHalfWidth = uiWidth / 2f;
            uiHalfHeight = uiHeight / 2f;

            // For a 1080-wide canvas the arrow's X is kept between -505 and 505.
            uiHalfWidthOffsetLeft = -uiHalfWidth + 35;
            uiHalfWidthOffsetRight = uiHalfWidth - 35;
            uiHalfHeightOffsetBottom = -uiHalfHeight + 35;
            uiHalfHeightOffsetTop = uiHalfHeight - 35;

            isInit = true;
        }
    }

    void Update()
    {
        NewUpdate();
    }

    public void NewUpdate()
    {
        //箭头的方向
        Vector3 arrowToTargetVector = target.position - TipsManager.Instance.PlayerTransform.position;
        //需要在ui画布中的目标位置
        Vector3 arrowPosInUI = Vector3.zero;
        //开始判断
        bool isxUse = Mathf.Abs(arrowToTargetVector.x / svHalfWidth) > Mathf.Abs(arrowToTargetVector.z / svHalfHeight);
        bool isTargetInView = true;

        // Side edges are used when the offset is relatively larger along X than along Z, each axis
        // measured against its own half-extent; otherwise the top or bottom edge is used. The
        // arrow stays in view placement unless an edge branch clears isTargetInView.
        if (isxUse)
        {
            //x轴方向有明显变化
            if (arrowToTargetVector.x < -(svHalfWidth - 2f))
            {
                //左移
                // Projects the target direction onto the side edge, then maps its Z to canvas Y;
                // with half-width 11.25, offset (-22.5, 0, 10) gives Z 5 on the edge.
                float edgeScale = -svHalfWidth / arrowToTargetVector.x;
                float edgeZ = edgeScale * arrowToTargetVector.z;
                arrowPosInUI.x = uiHalfWidthOffsetLeft;
                arrowPosInUI.y = (edgeZ / svHalfHeight) * uiHalfHeight;

                // Because this branch implies |z|/halfHeight < |x|/halfWidth, the projected Y is
                // already within ±uiHalfHeight; the clamp only pulls it into the 35-unit margin.
                if (arrowPosInUI.y < uiHalfHeightOffsetBottom)
                {
                    arrowPosInUI.y = uiHalfHeightOffsetBottom;
                }
                if (arrowPosInUI.y > uiHalfHeightOffsetTop)
                {
                    arrowPosInUI.y = uiHalfHeightOffsetTop;
                }
                transform.localPosition = arrowPosInUI;

                isTargetInView = false;
            }
            else if (arrowToTargetVector.x > (svHalfWidth - 2f))
            {
                //右移
                float edgeScale = svHalfWidth / arrowToTargetVector.x;
                // Mirror of the left case for targets to the right.
                float edgeZ = edgeScale * arrowToTargetVector.z;
                arrowPosInUI.x = uiHalfWidthOffsetRight;
                arrowPosInUI.y = (edgeZ / svHalfHeight) * uiHalfHeight;

                if (arrowPosInUI.y < uiHalfHeightOffsetBottom)
                {
                    arrowPosInUI.y = uiHalfHeightOffsetBottom;
                }
                if (arrowPosInUI.y > uiHalfHeightOffsetTop)
                {
                    arrowPosInUI.y = uiHalfHeightOffsetTop;
                }
                transform.localPosition = arrowPosInUI;

                isTargetInView = false;
            }
        }
        else
        {
            // An edge placement needs the offset to pass the half-extent minus 2; smaller offsets
            // fall through to the in-view placement.
            if (arrowToTargetVector.z < -(svHalfHeight - 2f))
            {
                //下移
                // Top/bottom case: projects onto the bottom edge and maps X to canvas X, clamped
                // within the side margins.
                float edgeScale = -svHalfHeight / arrowToTargetVector.z;
                float edgeX = edgeScale * arrowToTargetVector.x;
                arrowPosInUI.x = (edgeX / svHalfWidth) * uiHalfWidth;
                arrowPosInUI.y = uiHalfHeightOffsetBottom;

                // For the same reason as the sides, X is already within ±uiHalfWidth and the clamp
                // only enforces the margin.
                if (arrowPosInUI.x < uiHalfWidthOffsetLeft)
                {
                    arrowPosInUI.x = uiHalfWidthOffsetLeft;
                }
                if (arrowPosInUI.x > uiHalfWidthOffsetRight)
                {
                    arrowPosInUI.x = uiHalfWidthOffsetRight;
                }
                transform.localPosition = arrowPosInUI;

                isTargetInView = false;
            }
            else if (arrowToTargetVector.z > (svHalfHeight - 2f))
            {
                //上移
                float edgeScale = svHalfHeight / arrowToTargetVector.z;
                float edgeX = edgeScale * arrowToTargetVector.x;
                arrowPosInUI.x = (edgeX / svHalfWidth) * uiHalfWidth;
                arrowPosInUI.y = uiHalfHeightOffsetTop;

                if (arrowPosInUI.x < uiHalfWidthOffsetLeft)
                {
                    arrowPosInUI.x = uiHalfWidthOffsetLeft;
                }
                if (arrowPosInUI.x > uiHalfWidthOffsetRight)
                {
                    arrowPosInUI.x = uiHalfWidthOffsetRight;
                }
                transform.localPosition = arrowPosInUI;

                isTargetInView = false;
            }
        }
        // WorldToScreenPoint gives pixel coordinates, and they go to the world position rather
        // than to localPosition as in the edge cases.
        if (isTargetInView)
        {
            transform.position = Camera.main.WorldToScreenPoint(target.position);
        }
    }

    /// <summary>
    /// Must be set before NewUpdate runs, since it reads target without a null check.
    /// </summary>
    public void FollowGod(Transform god)
    {
        target = god;
    }

    public void SetDirActive(bool isShow)
    {
        gameObject.SetActive(isShow);
    }
}

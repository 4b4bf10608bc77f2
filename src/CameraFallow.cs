using UnityEngine;

public class CameraFallow : MonoBehaviour
{
    public Transform target;     //位置信息是上帝视角  Transform

    public Transform player;     //位置信息是上帝视角  Transform

    public float smoothing;   //平滑过滤

    //看范围边界
    //大地图大小 （35，11）     *常改
    public Vector2 minPosition;//最小范围
    public Vector2 maxPosition;//最大范围

    Transform obj;
    [HideInInspector]
    public bool newFallow;
    float fallowTime;
    float time;

    //摄像机跟随麦芽体方法
    // 移动要在LateUpdate方法中去实现 需要保证摄像机的目标已经都移动完毕
    void LateUpdate()
    {
        if (player != null && !newFallow && transform.position != player.position)
        {
            //上帝视角的赋值
            Vector3 point = player.position;
            //因为传递过来的目标位置信息 是和物体保持一致的 z是0 
            //我们希望被看的物体 永远在固定X轴的面片上
            point.z = -10;    //改面片位置

            // The clamp keeps the view inside the bounds set by SetCamPosLimit, even when the
            // target is outside them.
            point.x = Mathf.Clamp(point.x, minPosition.x, maxPosition.x);
            point.y = Mathf.Clamp(point.y, minPosition.y, maxPosition.y);
            //摄像头的移动
            transform.position = Vector3.Lerp(transform.position, point, smoothing);
        }

        if (newFallow)
        {
            fallowTime -= Time.deltaTime;
            // The frame that ends the timed follow still tracks obj. Player tracking resumes the
            // next frame.
            if (fallowTime <= 0)
                newFallow = false;
            // If obj is destroyed early, the camera stays still until the timer expires.
            if (obj == null)
                return;
            if (transform.position != obj.position)
            {
                //上帝视角的赋值
                Vector3 point = obj.position;
                //因为传递过来的目标位置信息 是和物体保持一致的 z是0 
                //我们希望被看的物体 永远在固定X轴的面片上
                point.z = -10;    //改面片位置
                point.x = Mathf.Clamp(point.x, minPosition.x, maxPosition.x);
                point.y = Mathf.Clamp(point.y, minPosition.y, maxPosition.y);
                //摄像头的移动
                transform.position = Vector3.Lerp(transform.position, point, smoothing);
            }
        }
    }

    /// <summary>
    /// 找到玩家
    /// </summary>
    public void FindPlayer(GameObject playertra)
    {

        player = playertra.transform;

    }
    /// <summary>
    /// 新摄像机跟随
    /// </summary>
    /// <param name="g"></param>
    /// <param name="t"></param>
    public void NewFallow(Transform g, float t)
    {
        newFallow = true;
        obj = g;
        time = t;
        fallowTime = time;
    }

    /// <summary>
    /// 设置看的范围
    /// </summary>
    /// <param name="minpos"></param>
    /// <param name="maxpos"></param>
    public void SetCamPosLimit(Vector2 minpos, Vector2 maxpos)
    {
        minPosition = minpos;
        maxPosition = maxpos;
    }

}

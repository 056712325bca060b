/*
 * Previews a track in the editor and in play mode by moving this object from where it stands to
 * the target's position over EAS.AniTime seconds, shaped by the TrackInfo curves. Pressing Space
 * or calling Play starts the _Move coroutine, and isRun allows only one run at a time. Each frame
 * RunUpdate advances the path, and when time runs out the object snaps back to the position it had
 * when that run began.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class TrackEditorPanel : MonoBehaviour
{

    public TrackInfo EAS;
    public Transform target;

    private Transform tf;
    private Vector3 startPos;
    private Vector3 currentTargetPos;
    private float currentTime;
    private float currentSpeed;
    private float currentTimeIndex = 0.0f;
    

    private void Init()
    {
        tf = transform;
        startPos = tf.position;
        // Refreshed on every Init, so the snap back after a run returns to where that same run
        // started.
        lastStartPos = startPos;
        if (target != null)
        {
            currentTargetPos = target.position;
        }
        currentTime = 0.0f;
    }

    private void RunUpdate()
    {
        currentTime += Time.deltaTime;
        // A 0–1 progress value; for example, AniTime 2 and 0.5 s elapsed give 0.25.
        currentTimeIndex = currentTime / EAS.AniTime;

        // SpeedCurve turns progress into the lerp factor, and the X/Y/Z offset curves are read at
        // that factor, not at raw progress.
        currentSpeed = EAS.SpeedCurve.Evaluate(currentTimeIndex);
        
        //锁定最后的最后的位置
        lastPos = tf.position;
        tf.position = Vector3.Lerp(startPos, currentTargetPos, currentSpeed);
        tf.position += new Vector3(EAS.XMoveCurve.Evaluate(currentSpeed), EAS.YMoveCurve.Evaluate(currentSpeed), EAS.ZMoveCurve.Evaluate(currentSpeed));
        // The heading changes only on frames with movement, because a zero vector gives no
        // direction to face.
        if (tf.position - lastPos != Vector3.zero)
        {
            switch (EAS.NodeDirection)
            {
                case TrackInfo.DirectionType.None:
                    break;
                case TrackInfo.DirectionType.Motion:
                    tf.forward = tf.position - lastPos;
                    break;
            }
            
        }
    }
    
    private void InputControl()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Play();
        }
    }

    public void Play()
    {
        if (EAS != null && !isRun)
        {
            StartCoroutine(_Move());
        }
    }

    private bool isRun = false;
    IEnumerator _Move()
    {
        isRun = true;
        Init();
        // Because the loop compares with <=, the frame where the time first passes AniTime is not
        // applied before the reset.
        while (currentTime <= EAS.AniTime)
        {
            RunUpdate();
            yield return new WaitForEndOfFrame(); 
        }
        transform.position = lastStartPos;
        isRun = false;
    }

    void Start()
    {
        Init();
        lastStartPos = transform.position;
    }

    private Vector3 lastStartPos;

    private Vector3 lastPos;
    void Update()
    {
        InputControl();
    }
}

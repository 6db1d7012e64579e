/*
 * Drives a spline mover and animator bool parameters from CustomStateMachine states. Awake gathers
 * an audio source, an animator and one spline mover from this object, its parent or its children.
 * Entered then sets a timer and a target speed from the state. Update eases the mover's speed
 * toward that target, and when the timer runs out it sets CUR_ANI to a random next state, which
 * switches the animator's bool parameters.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomStateMachineUpdater : MonoBehaviour
{
    private float   basic_speed=1f;
    private float   target_speed=1f;

    private float   end_time=0f;

    private float   start_speed=0f;
    private float   blend_time=0f;
    private float   remain_blend = 0f;
    private AudioSource audio_src=null;

    private SWS.splineMove mover = null;
    private Animator animator = null;
    private CustomStateMachine machine = null;

    // 現在のアニメ名
    public string _curAni = string.Empty;
    /// <summary>
    /// Setting clears the old bool parameter and sets the new one only when the name changes; the
    /// name is stored even without an animator.
    /// </summary>
    public string CUR_ANI
    {
        get { return _curAni; }
        set
        { 
            if (animator != null)
            {
                if (string.Compare(_curAni, value) != 0)
                {
                    if (!string.IsNullOrEmpty(_curAni))
                    {
                        animator.SetBool(_curAni, false);
                    }

                    if (!string.IsNullOrEmpty(value))
                    {
                        animator.SetBool(value, true);
                    }
                }
            }

            _curAni = value;
        }
    }

	private void Awake()
    {
        audio_src = gameObject.GetComponent<AudioSource>();
        if (audio_src == null && transform.parent != null)
            audio_src = transform.parent.GetComponent<AudioSource>();

        animator = gameObject.GetComponent<Animator>();
        if (animator == null)
            animator = gameObject.GetComponentInChildren<Animator>();


        //SWS取得
        SWS.splineMove[] movers = gameObject.GetComponents<SWS.splineMove>();
        if (movers == null || movers.Length <= 0)
        {
            if (transform.parent != null)
                movers = transform.parent.GetComponents<SWS.splineMove>();
        }

        if (movers == null || movers.Length <= 0)
            return;

        // SWS初期化
        for (int i = 0; i < movers.Length; i++)
        {
            // コンテナ付きを
            if (movers[i].pathContainer != null)
                mover = movers[i];
        }


        // The last mover found with a path container is kept, started and has its speed recorded;
        // the loop below destroys every other mover so only one drives the object.
        if (mover != null)
        {
            mover.StartMove();
            mover.onStart = false;
            basic_speed = mover.speed;
        }

        // 余分なコンポ―ネントは削除する
        for (int i = movers.Length - 1; i >= 0; i--)
        {
            if (movers[i] != mover)
                Destroy(movers[i]);
        }
    }

    private void Start()
    {
    }


    public void Entered(CustomStateMachine cur)
    {
        // Audio is enabled only when both the sound option and the state's flag are on.
        machine = cur;

        PlayAni(cur.start_state);

        // 音再生フラグ
        if (audio_src != null)
            audio_src.enabled = AudioOptionPlayer.SOUND && cur.play_audio;
    }

    public void Leaved(CustomStateMachine cur)
    {
    }

    private void PlayAni(ANI_STATE state)
    {
        if (animator == null)
            return;

        // Duration is the state's time plus a random extra of up to time_rand.
        float time = state.time + Random.Range(0f, state.time_rand);

        // アニメの時間
		end_time = Time.time + time;

        // start_speed
        start_speed = target_speed;
        // The blend starts from the previous target, not from the mover's actual speed; equal
        // speeds skip blending, so the next Update applies the target at once.
        target_speed = state.speed;

        // ブレンドタイム
        blend_time= remain_blend= (start_speed==target_speed?0f: state.speed_blend_time);
    }

    // 終わったらランダムで引く
    private void EndAni()
    {
        if (machine == null)
            return;

        CUR_ANI = machine.GetNext();
    }

    private void Update()
    {
        // The value -100 marks the timer as stopped until the next Entered.
        if (end_time != -100)
        {
            if (end_time < Time.time)
            {
                // With no current animation the pick is retried after 5 seconds; otherwise the
                // timer stops after this pick.
                if (string.IsNullOrEmpty (CUR_ANI))
                    end_time = Time.time + 5f;
                else
                    end_time = -100;

                EndAni();
            }
        }

        // スピード関連
        if (mover != null && remain_blend >= 0)
        {
            // 時間を減らす
            remain_blend -= Time.deltaTime;

            // 余りが0以下
            if (remain_blend <= 0)
            {
                // At the end the exact target is applied, and remain_blend is set to -1 so
                // blending stops.
                mover.ChangeSpeed(target_speed);
                remain_blend = -1f;
            }
            else if (blend_time > 0)
            {
                // Squared easing: with blend_time 2 and 1 second left, per is 0.5 and its square
                // 0.25, so a blend from speed 1 to 3 gives 1.5.
                float per =(blend_time-remain_blend)/blend_time;
                mover.ChangeSpeed(Mathf.Lerp(start_speed, target_speed, Mathf.Pow(per, 2)));
            }
        }
    }
}

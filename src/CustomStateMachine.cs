/*
 * Animator state behaviour that, on entering its state, hands itself to a
 * CustomStateMachineUpdater on the animator's object. That updater applies the state's timing and
 * speed settings and later calls GetNext for a follow-up animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomStateMachine : StateMachineBehaviour
{
    public ANI_STATE start_state;
    public bool play_audio = false;

    // 構成
    public List<string> next_states = new List<string>();
    // 更新クラス
    [HideInInspector]
    public Animator anim;

    // パラメーターのアップデータ
    [HideInInspector]
    public CustomStateMachineUpdater updater;
    /// <summary>
    /// Finds the updater on the animator's object and adds one if absent; returns null until
    /// OnStateEnter has set anim.
    /// </summary>
    public CustomStateMachineUpdater UPDATER
    {
        get
        {
            if (updater == null)
            {
                if (anim == null)
                    return null;

                if (updater == null)
                {
                    updater=anim.transform.GetComponent<CustomStateMachineUpdater>();

                    if (updater == null)
                        updater = anim.gameObject.AddComponent<CustomStateMachineUpdater>();
                }
            }

            return updater;
        }
    }

    // ステートが始まった時
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);

        // anim must be set before UPDATER is read, or UPDATER would return null.
        anim = animator;
        UPDATER.Entered(this);
    }

    // ステートが終わった時
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateExit(animator, stateInfo, layerIndex);
        UPDATER.Leaved(this);
    }


    // 遷移先を引く
    public string GetNext()
    {
        // An empty list yields an empty string; otherwise the int form of Random.Range excludes
        // the upper bound, so each listed state has equal odds.
        if (next_states.Count <= 0)
            return string.Empty;

        return next_states[Random.Range (0, next_states.Count)];
    }
}

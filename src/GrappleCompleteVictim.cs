/*
 * Drives the victim's side of a grapple animation state. On entry it splits the grapple target's
 * sp1Damage evenly across the hit times in SM_PFXTime. On each update it fires at most one hit
 * once normalized time reaches that hit's threshold, which shakes the camera, plays a sound,
 * applies damage and spawns a punch particle at the Spine child. Hits are taken in array order, so
 * a threshold waits for every earlier one. On exit it clears the grapple animator flags.
 */
using UnityEngine;
using Privador;
using Privador.GameConsts.Enums;

public class GrappleCompleteVictim : StateMachineBehaviour {

    public float[] SM_PFXTime;
    private bool[] SM_PFXdone;

    int _hitIndex;

    Player _player;
    int _damageVal;

    // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        SM_PFXdone = new bool[SM_PFXTime.Length];
        for (int i = 0; i < SM_PFXTime.Length; i++)
        {
            SM_PFXdone[i] = false;
        }

        _hitIndex = 0;

        _player = animator.gameObject.GetComponent<Player>();
        // Integer division: a sp1Damage of 100 over 3 hit times gives 33 per hit, so 1 point is
        // never applied.
        _damageVal = _player.Combat.target.GetComponent<Player>().properties.sp1Damage / SM_PFXTime.Length;
    }

    // OnStateUpdate is called before OnStateUpdate is called on any state inside this state machine
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (_hitIndex < SM_PFXTime.Length)
        {
            if (stateInfo.normalizedTime >= SM_PFXTime[_hitIndex]  && ! SM_PFXdone[_hitIndex])
            {
                // The final hit gets the stronger shake and a punch sound, while earlier hits get
                // a lighter shake and a kick sound.
                if (_hitIndex + 1 == SM_PFXTime.Length)
                {
                    Camera.main.transform.GetOrAddComponent<CameraShake>().Shake(0.1f, 0.1f);
                    SingleTon<AudioManager>.Instance.Play(SingleTon<LevelAudioHolder>.Instance.GetPunchSFX(), animator.transform, true);
                }
                else
                {
                    Camera.main.transform.GetOrAddComponent<CameraShake>().Shake(0.03f, 0.05f);
                    SingleTon<AudioManager>.Instance.Play(SingleTon<LevelAudioHolder>.Instance.GetKickSFX(), animator.transform, true);
                }
                _player.Health.DoDamageSpecialAttack(_damageVal);
                GameObject spine = animator.transform.FindChildGameObject("Spine", true);
                if (spine == null)
                {
                    Debug.Log("PFX spawn point is null");
                }
                else
                {
                    Instantiate(Resources.Load("Particles/Punch3_fx") as GameObject, spine.transform.position, Quaternion.identity);
                }
                // Marking the hit done and advancing the index makes each threshold fire once per
                // state entry.
                SM_PFXdone[_hitIndex] = true;
                _hitIndex++;
            }
        }

        Player player = animator.GetComponent<Player>();
        // Once past the halfway point, this runs on every update for Player2, not just once.
        if(stateInfo.normalizedTime > 0.5f && player && player.playerType == PlayerType.Player2)
             QuestManager.Instance.DoneQuestEvent(QuestEventType.PerformSpecialMove);
    }

    // OnStateExit is called before OnStateExit is called on any state inside this state machine
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("Grapple", false);
        animator.SetBool("IsVictim", false);
    }
}

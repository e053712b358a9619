using UnityEngine;
using Privador;
using Privador.GameConsts.Enums;

public class GrappleLift : StateMachineBehaviour {

    Transform _otherPlayer;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Looks up Player1's transform again on each entry instead of keeping a stale reference.
        _otherPlayer = GameManager.Instance.GetPlayerGO(PlayerType.Player1).transform;
    }


    // OnStateUpdate is called before OnStateUpdate is called on any state inside this state machine
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Transform t = animator.GetComponentInParent<Transform>();
    }
}

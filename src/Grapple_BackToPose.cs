/*
 * When an animator state exits, a Player1 character gets one special-move count and an achievement
 * check. The Grapple bool is then cleared for any animator.
 */
using UnityEngine;
using Privador;


public class Grapple_BackToPose : StateMachineBehaviour {
	bool _exitCalled = false;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
		// Re-arms the one-count guard, so each entry into the state can add at most one count.
		_exitCalled = false;
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
        
        Player player = animator.GetComponent<Player>();
        if(player != null) {
            if((player.playerType == Privador.GameConsts.Enums.PlayerType.Player1) && !_exitCalled){
                Debug.Log("Special Move exit....");
                SingleTon<FightManager>.Instance.IncrementSpecialMoveCounter();
                SingleTon<AchievementTracker>.Instance.TrackAchievement("Rager", false);
				_exitCalled = true;
            }
        }
        // This runs even when no Player component is found.
        animator.SetBool("Grapple", false);
    }

	 
}

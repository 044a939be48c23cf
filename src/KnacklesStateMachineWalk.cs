/*
 * Each time the animator leaves the state carrying this behaviour, it asks the object's
 * KnacklesMotions for a new random movement and gesture, so each exit starts differently.
 */
using UnityEngine;

public class KnacklesStateMachineWalk : StateMachineBehaviour
{
    Animator KnuclesAnim;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    //When the squence is exited randomize all moves
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<KnacklesMotions>().RandomAnimMovement();
         animator.GetComponent<KnacklesMotions>().RandomAnimGestures();
    }

}

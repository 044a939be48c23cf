/*
 * Each time the animator enters the state carrying this behaviour, it asks the object's
 * KnacklesMotions for a fresh random movement and gesture, so loops vary.
 */
using UnityEngine;

public class KnacklesStateMachine : StateMachineBehaviour
{
    Animator KnuclesAnim;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    //When the squence is entered randomize all moves
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<KnacklesMotions>().RandomAnimMovement();
        animator.GetComponent<KnacklesMotions>().RandomAnimGestures();
    }

}

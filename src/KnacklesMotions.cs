/*
 * Drives the Animator on this object with random parameters: the left mouse button picks a
 * movement, the right one a gesture. The state machine behaviours call the same two public methods
 * when a state is entered or exited, so the character keeps changing without input.
 */
using UnityEngine;

public class KnacklesMotions : MonoBehaviour
{
    Animator KnuclesAnim;
    // Start is called before the first frame update
    void Start()
    {
        // Requires an Animator on the same object; without one, every later Set call throws.
        KnuclesAnim = this.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        //Random Movements with LMB

        if (Input.GetMouseButtonDown(0))
        {

            RandomAnimMovement();
        }

        //Random Gestures with RMB
        if (Input.GetMouseButtonDown(1))
        {

            RandomAnimGestures();

        }

    }

    //Randomize all movements on 100% 
    public void RandomAnimMovement()
    {
        // The int overload excludes 4, so values run 0 to 3. Cases 2 and 3 both pick RotCasual,
        // giving it a 2 in 4 chance against 1 in 4 each for Walk and RotRandom. Exactly one flag
        // is left at 1.
        switch (Random.Range(0, 4))
        {
            case 0:
                KnuclesAnim.SetInteger("Walk", 1);
                KnuclesAnim.SetInteger("RotRandom", 0);
                KnuclesAnim.SetInteger("RotCasual", 0);
                break;
            case 1:

                KnuclesAnim.SetInteger("Walk", 0);
                KnuclesAnim.SetInteger("RotRandom", 1);
                KnuclesAnim.SetInteger("RotCasual", 0);

                break;
            case 2:
                KnuclesAnim.SetInteger("Walk", 0);
                KnuclesAnim.SetInteger("RotRandom", 0);
                KnuclesAnim.SetInteger("RotCasual", 1);
                break;
            case 3:
                KnuclesAnim.SetInteger("Walk", 0);
                KnuclesAnim.SetInteger("RotRandom", 0);
                KnuclesAnim.SetInteger("RotCasual", 1);
                break;

        }
    }

    public void RandomAnimGestures()
    {
        // HeadRot and JawMov keep their last value until another gesture rewrites them, while Jump
        // is a trigger.
        switch (Random.Range(0, 5))
        {
            case 0:
                KnuclesAnim.SetTrigger("Jump");
                break;
            case 1:
                //Look Right
                KnuclesAnim.SetInteger("HeadRot", 1);
                break;
            case 2:
                //Look Left
                KnuclesAnim.SetInteger("HeadRot", 0);
                break;
            case 3:
                //Open Mouth
                KnuclesAnim.SetInteger("JawMov", 1);
                break;
            case 4:
                //Close Mouth
                KnuclesAnim.SetInteger("JawMov", 0);
                break;
        }
    }
}

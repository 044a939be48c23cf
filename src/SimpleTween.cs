/*
 * Starts an endless tween at launch that moves the cube to (9,4,0) and turns its material green,
 * taking 4 seconds each way, ping-ponging.
 */
using UnityEngine;


public class SimpleTween : BaseDemoGUI
{
    public Transform cube;
    
    void Start()
    {
        // lets tween the transform position and the _Color of the material
        _tween = Go.to( cube, 4f, new GoTweenConfig()
                        .position( new Vector3( 9, 4, 0 ) )
                        .materialColor( Color.green, "_Color" )
                        .setIterations( -1, GoLoopType.PingPong ) );  // loop forever, ping-ponging
    }
}

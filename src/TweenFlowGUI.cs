/*
 * Places tweens at absolute start times in a flow, so each cube animates twice and neighbouring
 * cubes overlap, and the whole flow repeats twice.
 */
using UnityEngine;


public class TweenFlowGUI : BaseDemoGUI
{
    public Transform[] cubes;
    

    void Start()
    {
        var config = new GoTweenConfig()
            .setEaseType( GoEaseType.QuadIn )
            .materialColor( Color.magenta, "_Color" )
            .eulerAngles( new Vector3( 0, 360, 0 ) )
            .position( new Vector3( 2, 8, 0 ), true )
            .setIterations( 2, GoLoopType.PingPong );
        
        // we will use a config object so we can pass in our looping iterations.
        var flowConfig = new GoTweenCollectionConfig();
        flowConfig.setIterations( 2 );
        var flow = new GoTweenFlow( flowConfig );

        flow.setOnCompleteHandler( c => Debug.Log( "flow complete" ) );
        
        
        // Each cube gets tweens at timeOffset and timeOffset+1, and the next cube starts 1.25 s
        // later, so 3 cubes start at 0 and 1, 1.25 and 2.25, 2.5 and 3.5. Each tween runs 1 s (0.5
        // s times two iterations), so a cube's two tweens run back to back while the next cube
        // starts at 1.25 s.
        float timeOffset = 0;
        foreach( var cube in cubes )
        {
            var tween = new GoTween( cube, 0.5f, config );
            flow.insert( timeOffset, tween );

            // A second tween that starts one second after the first one.
            timeOffset++;
            var tween2 = new GoTween( cube, 0.5f, config );
            flow.insert( timeOffset, tween2 );

            timeOffset += 0.25f;

        }

		_tween = flow;

    }
}

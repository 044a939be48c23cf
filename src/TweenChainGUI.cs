/*
 * Builds a looping chain in which every cube is animated one after another with the same tween
 * config, then stores the chain in _tween.
 */
using UnityEngine;


public class TweenChainGUI : BaseDemoGUI
{
    public Transform[] cubes;

    void Start()
    {
        // Position is relative (true), so each cube moves by (2,8,0) from where it stands, and two
        // PingPong iterations take it out and back again.
        var config = new GoTweenConfig()
            .setEaseType( GoEaseType.QuadIn )
            .materialColor( Color.magenta, "_Color" )
            .eulerAngles( new Vector3( 0, 360, 0 ) )
            .position( new Vector3( 2, 8, 0 ), true )
            .setIterations( 2, GoLoopType.PingPong );
        
        // we use a config object so we can pass in our looping iterations.
        var chainConfig = new GoTweenCollectionConfig();
        chainConfig.setIterations( 2 ); // loop the entire chain 2 times
        var chain = new GoTweenChain( chainConfig );
        chain.setOnCompleteHandler( c => Debug.Log( "chain complete" ) );
        
        // for each cube we append a new Tween to the chain. The tweens will be run sequentially
        foreach( var cube in cubes )
        {
            // Each tween lasts 0.5 s per iteration, so 1 s per cube; with 3 cubes one pass of the
            // chain takes 3 s, and its two iterations take 6 s.
            var tween = new GoTween( cube, 0.5f, config );
            chain.append( tween );
        }
        
        _tween = chain;
    }
}

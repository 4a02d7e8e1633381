using UnityEngine;
using DG.Tweening;

public class CarScript : RoadObjectScript {
    protected override void Start() {
        base.Start();
        
        // A left spawn side shows the "front" sprite; the right side shows "back".
        FlipSprite(SpawnSide == Side.Left ? "front" : "back");

        SetSpeed();

        DestroyWhenInvisible();
	}
}

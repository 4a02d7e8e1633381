using UnityEngine;
using DG.Tweening;

public class CarScript : RoadObjectScript {
    protected override void Start() {
        base.Start();
        
        // Spawn side 0 shows the "front" sprite; any other side shows "back".
        FlipSprite((int)SpawnSide == 0 ? "front" : "back");

        SetSpeed();

        DestroyWhenInvisible();
	}
}

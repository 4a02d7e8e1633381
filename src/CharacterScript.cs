/*
 * Drives the player character. Touches in the lower part of the screen hop it one road step
 * forward with a half-second tween. Trigger contacts with road parts snap it into place and report
 * to the road manager, while enemies, water or an idle timer end the run. The _isDead flag stops
 * later hops, timer ticks and deaths once one death path has fired. _isJumping blocks new hops
 * until the current tween completes.
 */
using System;
using UnityEngine;
using DG.Tweening; 

public class CharacterScript : MonoBehaviour {

    private const float BirdReleaseTime = 8f;

    public UnityEngine.Object SplashPrefab;
    public UnityEngine.Object BirdPrefab;

    public MSound JumpSound;
    public MSound SquashSound;
    public MSound WaterSound;
    public MSound BirdSound;

    private Transform _trans;
    private Transform _cam;
    private RoadPartScript _currentRoad;
    private Transform _roadTrans;
    private Animator _anim;

    private GameObject _child;

    private bool _isJumping;
    private bool _isInited;

    private bool _isDead;

    private bool _isOnLog;

    private float _birdTimer;

	void Start () {
        _trans = transform;
        _cam = Camera.main.transform;
        _anim = transform.GetChild(0).GetComponent<Animator>();
        _child = _trans.GetChild(0).gameObject;
        _birdTimer = BirdReleaseTime;

        // The character index is offset by one, so index 0 loads art/pers1.
        _child.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("art/pers" + (1 + MApplication.instance.profile.openedCharacter));
	}
	
	/// <summary>
	/// Touch input is polled before the guard. The bird timer only counts down while the character
	/// is idle, alive and unpaused.
	/// </summary>
	void Update () {
        TouchControl();
        if (_isJumping || _isDead || MApplication.instance.pause)
            return;

        _birdTimer -= Time.deltaTime;
        if (_birdTimer <= 0)
            ReleaseBird();
	}

    /// <summary>
    /// _currentRoad must already be set by a road contact, since the bird spawns 15 units along
    /// that road's up axis. Setting _isDead first halts input and the timer; the bird itself later
    /// calls EndGame.
    /// </summary>
    void ReleaseBird() {
        _isDead = true;
        BirdSound.play();
        GameObject bird = Instantiate(BirdPrefab) as GameObject;
        bird.transform.position = transform.position + _currentRoad.transform.up *15;
        bird.transform.localScale = new Vector3(2f, 2f, 1f);
        BirdScript birdScript = bird.GetComponent<BirdScript>();
        birdScript.Player = gameObject;
    }


    void TouchControl() {
        foreach (Touch touch in Input.touches)
        {
            // Any touch that is not just beginning, lies in the top fifth of the screen, or
            // arrives during pause ends the whole scan, not only that touch.
            if (touch.phase != TouchPhase.Began || MApplication.instance.pause || touch.position.y > Screen.height * 8f / 10f)
                return;
            Move();
        }
    }



    void OnTriggerEnter2D(Collider2D coll){
        if (_isDead)
            return;

        RoadPartScript road = coll.GetComponent<RoadPartScript>();
        if (road) {
            _currentRoad = road;
            _roadTrans = _currentRoad.transform;

            // The character snaps 13.4 units along the road's right axis and half a step along its
            // up axis, so a StepLenght of 4 puts it 2 units up from the road origin.
            Vector3 newPos = _roadTrans.position +_roadTrans.right * 13.4f + _roadTrans.up * _currentRoad.StepLenght /2;
            _trans.position = newPos;
            _child.renderer.sortingOrder = 99;
            RoadManagerScript.Instance.CheckParts(road);

            // The camera is snapped here only on the first road contact; after that Move drives
            // it.
            if (_isInited)
                return;

            MoveCam(new Vector2(newPos.x, newPos.y));

            _isInited = true;
        }
        else if (coll.tag == "Enemy") {
            Die();
        }
        else if (coll.tag == "Log") {
            JumpOnLog(coll.gameObject);
        }
        else if (coll.tag == "Water") {
            // Water is ignored while standing on a log.
            if (_isOnLog)
                return;
            FeedTheFishes();
        }
    }

    void Move() {
        if (_isJumping || _isDead)
            return;

        _isJumping = true;
        JumpSound.play();

        Vector3 pos = _trans.position;
        // Move relies on _roadTrans, so no hop works before the first road contact.
        pos += _roadTrans.up * _currentRoad.StepLenght;

        // The score is added only if no death happened during the hop, and finishing a hop
        // restarts the eight-second bird countdown.
        _trans.DOMove(pos, 0.5f).OnComplete(() => {
            _isJumping = false;
            ResetTimer();
            if(!_isDead)
                LevelManagerScript.Instance.AddScore();
        });
        _anim.SetTrigger("Jump");
        // Each hop lowers the draw order by 5; the next road contact restores it to 99.
        _child.renderer.sortingOrder -= 5;
        // Leaving a log clears the flag, so the next water contact drowns the character.
        CheckLog();

        MoveCam(pos);
    }

    void ResetTimer() {
        _birdTimer = BirdReleaseTime;
    }

    /// <summary>
    /// The log stops, and its road is told not to spawn more.
    /// </summary>
    void JumpOnLog(GameObject log) {
        _isOnLog = true;
        LogScript ls = log.GetComponent<LogScript>();
        ls.Speed = 0;
        ls.Road.GetComponent<SpawnerScript>().CantSpawn = true;
    }

    void CheckLog() {
        if (!_isOnLog)
            return;
        
        _isOnLog = false;
    }

    void FeedTheFishes() {
        if (_isDead)
            return;
        _isDead = true;
        WaterSound.play();
        _child.SetActive(false);
        GameObject go = Instantiate(SplashPrefab) as GameObject;
        go.renderer.sortingLayerName = "Main";
        go.renderer.sortingOrder = 400;
        go.transform.position = transform.position;
        LevelManagerScript.Instance.EndGame();
    }

    void Die() {
        if (_isDead)
            return;

        _isDead = true;
        SquashSound.play();
        SpriteRenderer sr = _child.GetComponent<SpriteRenderer>();
        // The dead sprite name is built from the current one, so pers1 becomes art/pers1_2_dead.
        sr.sprite = Resources.Load<Sprite>("art/" + sr.sprite.name + "_2_dead");
        LevelManagerScript.Instance.EndGame();
    }

    void MoveCam(Vector2 pos) {
        // The camera tween lasts as long as the hop, so the view follows in step.
        _cam.DOMove(pos, 0.5f);
    }
}

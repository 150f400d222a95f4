/*
 * Runs a boss fight as a self-restarting coroutine loop. The BigBossEntry event leads through
 * Donut_Entry to FinishEntry, which sets EntryFinished. Until then, each loop call only yields a
 * frame and restarts itself. After that, each round waits out any pause, shows three splash
 * effects and plays one of three random attacks, each gated on AnimationFinished. It then stuns
 * the boss and exposes its weak point until eight seconds pass or DonutKingHurt is called.
 * DonutKingHurt counts hits, feeds the fill bar in Update and completes the level when hits reach
 * totalPowers.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using DragonBones;

public class BTDonutKing : MonoBehaviour {

  public UnityArmatureComponent _animator;
  public Animator _EntryAnimator;
  public CircleCollider2D Enemycollider;
  public GameObject SplashEffect;
  public GameObject[] AngryPoints;
  public bool EntryFinished;
  public bool DonutIsTired;
  public GameObject[] SpawnPoints;
  public GameObject HalmetDonut;
  public GameObject EndKillEffect;

  private float speedAniamtor;
  private bool finishAnimation;
  

  public GameObject KillingPoints;
  public CircleCollider2D HitCollider;

  CameraManager cam;



  //Total HealthPoints Of Boss
  public float totalPowers = 10;

  /// <summary>
  /// Hits taken so far; Update divides it by totalPowers (float division), so 4 hits of 10 fill the
  /// bar toward 0.4.
  /// </summary>
  int totalHits;
  /// <summary>
  /// Live helmet donuts spawned by the boss, clamped to 0..2; it is decremented by every
  /// EnemyKilled event, whichever enemy raised it.
  /// </summary>
  int TotalHalmetEnemies;
  /// <summary>
  /// Alternates the spawn side: false spawns at SpawnPoints[1], true at SpawnPoints[0].
  /// </summary>
  bool HalmetDonutLeft = false;

  /// <summary>
  /// Holds the loop in the stun phase while true; cleared by Startagain after 8 s or by the first
  /// hit in DonutKingHurt.
  /// </summary>
  bool stop = false;

  bool IsPaused = false;
  public GameObject Power;
  public UISprite fillBar;
  GameObject leftHalmetEnemy;
  GameObject rightHalmetEnemy;
  void OnEnable() {
    Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Level, "LevelPaused", OnGamePaused);
    Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Level, "LevelResume", OnGameResume);
    Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Enemy, "BigBossEntry", OnBossEntry);
    Singleton<GameManager>.Instance.EventsController.Subscribe(EnumUtil.EventTye.Enemy, "EnemyKilled", OnEnemyKilled);

    cam = FindObjectOfType<CameraManager>();
  }
  void OnDisable() {
    Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Level, "LevelPaused", OnGamePaused);
    Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Level, "LevelResume", OnGameResume);
    Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Enemy, "BigBossEntry", OnBossEntry);
    Singleton<GameManager>.Instance.EventsController.UnSubscribe(EnumUtil.EventTye.Enemy, "EnemyKilled", OnEnemyKilled);
  }
  public IEnumerator DonutKingControl() {
    // Before the entry finishes, the method yields one frame and falls through to
    // StartBossSequences, so it polls once per frame.
    if (EntryFinished == true) {
      while (IsPaused == true)  {
        yield return null;
      }
      yield return new WaitForSeconds(1.5f);
      StartCoroutine(AngryEffects());
      yield return new WaitForSeconds(3.5f);

      // Int Random.Range excludes the max, so move is 1..7: moves 1–3 spawn a helmet (3 in 7), 4–5
      // play SpecialMove2, 6–7 play SpecialMove1.
      int move = UnityEngine.Random.Range(1, 8);
      // With two helmets out, r is 1 or 2, mapping to move 4 or 7, so no third helmet is spawned.
      if (TotalHalmetEnemies == 2) {
        int r = UnityEngine.Random.Range(1,3);
        if(r == 1) { 
          move = 4;
        } else {
          move = 7;
        }
      }
      if (move == 4 || move == 5) {
        _EntryAnimator.SetTrigger("SpecialMove2");
        // Blocks until AnimationFinished sets finishAnimation; the flag is reset afterwards so the
        // next attack waits again.
        yield return new WaitUntil(() => finishAnimation == true);
        yield return new WaitForSeconds(1f);
        finishAnimation = false;
      } else if (move == 1 || move == 2 || move == 3) {
        Jump(1);
        _EntryAnimator.SetTrigger("SpecialMove3");
        yield return new WaitUntil(() => finishAnimation == true);
        if (HalmetDonutLeft) {
          leftHalmetEnemy = Instantiate(HalmetDonut, SpawnPoints[0].transform.position, Quaternion.identity);
        } else {
          rightHalmetEnemy = Instantiate(HalmetDonut, SpawnPoints[1].transform.position, Quaternion.identity);
        }
        HalmetDonutLeft = !HalmetDonutLeft;
        yield return new WaitForSeconds(1f);
        finishAnimation = false;
        TotalHalmetEnemies = Mathf.Clamp(TotalHalmetEnemies + 1, 0, 2);
      } else {
        _EntryAnimator.SetTrigger("SpecialMove1");
        yield return new WaitUntil(() => finishAnimation == true);
        yield return new WaitForSeconds(1f);
        finishAnimation = false;
      } 
      stop = true;
      Tired();
      EnableDisableHitPoint(true);
      Power.SetActive(true);
      // Stun ends after 8 s unless a hit clears stop sooner.
      Invoke("Startagain", 8f);
      // Pause is checked here only once the stun has begun.
      while (IsPaused == true) {
        yield return null;
      }
      yield return new WaitWhile(() => stop == true);
      Stand_Loop();
      yield return new WaitForSeconds(1f);
      EnableDisableHitPoint(false);
      Power.SetActive(false);
    } else {
      yield return null;
    }
    // Each round is a new coroutine started at the end of the previous one, so one call keeps the
    // fight going until StopAllCoroutines.
    StartBossSequences();
  }
   void Startagain() {
    stop = false;
  }
  public void StartBossSequences() {
    StartCoroutine(DonutKingControl());
  }
 
  /// <summary>
  /// Needs at least three AngryPoints; effects land at 0.5, 1.5 and 2.5 s, all inside the loop's
  /// 3.5 s wait.
  /// </summary>
  IEnumerator AngryEffects() {
    yield return new WaitForSeconds(0.5f);
    Instantiate(SplashEffect, AngryPoints[0].transform.position, Quaternion.identity);
    yield return new WaitForSeconds(1f);
    Instantiate(SplashEffect, AngryPoints[1].transform.position, Quaternion.identity);
    yield return new WaitForSeconds(1f);
    Instantiate(SplashEffect, AngryPoints[2].transform.position, Quaternion.identity);
  }
  
  /// <summary>
  /// Spawns three effects every 3 s and restarts itself, so it runs until StopAllCoroutines or the
  /// object is disabled.
  /// </summary>
  IEnumerator EndingKillEffect() {
    yield return new WaitForSeconds(0.5f);
    Instantiate(EndKillEffect, AngryPoints[0].transform.position, Quaternion.identity);
    yield return new WaitForSeconds(1f);
    Instantiate(EndKillEffect, AngryPoints[1].transform.position, Quaternion.identity);
    yield return new WaitForSeconds(1f);
    Instantiate(EndKillEffect, AngryPoints[2].transform.position, Quaternion.identity);
    yield return new WaitForSeconds(0.5f);
    StartCoroutine(EndingKillEffect());
  }

  public float Stand_Loop() {
    // Snaps back to the fixed arena spot, then returns the Stand clip's length.
    transform.localPosition = new Vector3(20f, 3.67f, 0);
    return _animator.animation.Play("Stand").totalTime;
  }
  public float Jump(int playBack) {
    float clipDuration = _animator.animation.Play("Jump", playBack).totalTime;
    // Shakes the camera 0.3 s before the jump clip ends.
    Invoke("CameraShake", clipDuration - 0.3f);
    return clipDuration;
  }
  public float Tired() {
    transform.localPosition = new Vector3(20f, 3.67f, 0);
    return _animator.animation.Play("Stun").totalTime;
  }
  IEnumerator StopAfterTime(float time, string animationName) {
    yield return new WaitForSeconds(time);
    _animator.animation.Stop(animationName);
  }
  
  public void CameraShake() {
    cam.ShakeCamera();
  }
  public void Donut_Entry() {
    _EntryAnimator.enabled = true;
    float time = Jump(1);
    speedAniamtor = _EntryAnimator.speed;
    // FinishEntry runs when the entry jump's clip length has elapsed.
    Invoke("FinishEntry", time);
  }
  public void FinishEntry() {
    EntryFinished = true;
    _animator.animation.Play("Stand");
    _EntryAnimator.SetTrigger("Stand");
    transform.localPosition = new Vector3(20f, 3.67f, 0);
  }
  void OnBossEntry() {
    // Entry starts 4 s after the BigBossEntry event.
    Invoke("Donut_Entry", 4f);
  }
  void OnGamePaused() { 
    _animator.animation.Stop();
    speedAniamtor = _EntryAnimator.speed;
    _EntryAnimator.speed = 0;
    IsPaused = true;
  }
  void OnGameResume() {
    _animator.animation.Play(null,-1);
    _EntryAnimator.speed = 1;
    IsPaused = false;
  }
  public void AnimationFinished() {
    finishAnimation = true;
    Debug.Log("Animation Is Finished");
  }

  /// <summary>
  /// Inverse switch: true turns HitCollider off and shows KillingPoints; false does the opposite.
  /// </summary>
  void EnableDisableHitPoint(bool enabled) {
    HitCollider.enabled = !enabled;
    KillingPoints.SetActive(enabled);
  }
  void OnEnemyKilled() {
    TotalHalmetEnemies = Mathf.Clamp(TotalHalmetEnemies - 1, 0, 2);
  }
  private void Update() {
    // Eases the bar toward the hit ratio; at 60 fps it closes about 5% of the gap each frame.
    fillBar.fillAmount = Mathf.Lerp(fillBar.fillAmount, totalHits / totalPowers, 3 * Time.deltaTime);
  }
  /// <summary>
  /// Each hit closes the weak point and releases the stun wait, so the loop moves on to the next
  /// round.
  /// </summary>
  public void DonutKingHurt() {
    totalHits++;
    EnableDisableHitPoint(false);
    stop = false;
    // Exact equality, so only the hit that makes totalHits equal totalPowers ends the fight; with
    // 10, it is the tenth.
    if (totalHits == totalPowers) {
      // Stops the loop and effect coroutines; the boss stays stunned and its spawned helmets are
      // removed.
      StopAllCoroutines();
      Tired();
      Enemycollider.enabled = false;
      Power.SetActive(false);
      if(leftHalmetEnemy != null) {
        Destroy(leftHalmetEnemy);
      }
      if(rightHalmetEnemy != null) {
        Destroy(rightHalmetEnemy);
      }
      Singleton<SocialManager>.Instance.CompleteAcheivment("ACHIEVEMENT_ID_PLACEHOLDER", delegate (bool result) { });
      Singleton<GameManager>.Instance.EventsController.Trigger(EnumUtil.EventTye.Level, "LevelComplete");
    }
  }
   
}
